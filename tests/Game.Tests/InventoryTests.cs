using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class InventoryTests : RunningClient
    {
        // The lobby's inventory, the new character's starting weapon selected, its enhancement pop-up set one step up (level 2)
        // and confirmed: the server raises the weapon two levels for the tables' price, and the client shows the new level and
        // the goods left.
        [Fact]
        public void TheStartingWeaponIsEnhancedTwoLevelsFromTheLobbysInventory()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            inventory.m_WeaponTab.value = true;
            inventory.OnToggleWeaponTab();
            var slot = inventory.m_InvenItemSlotList.Single();
            slot.OnClickItem();
            var info = inventory.m_InvenSelectItemInfo;
            Assert.Equal(151101001, (int)info.m_itemInfo.GeneralTypeCode);
            info.OnClickEnchant();
            var popup = info.m_InvenItemUpgradePopup;
            popup.OnClickStepPlus();
            popup.SetSlideControll(); // the slider's change
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            Assert.Equal(new[] { "10,000", "100", "LV.2", "3,750", "11" }, new[] { popup.m_LabelHoldGoldValue.text, popup.m_LabelHoldEssenceValue.text,
                popup.m_LabelDestItemUpgradeLevel.text, popup.m_LabelNeedGoldValue.text, popup.m_LabelNeedEssenceValue.text });

            var enhance = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ItemEnhance);
            int paid = -1;
            popup.OnClickItemUpgrade();
            var shown = enhance.OnComplete;
            enhance.OnComplete = (result, response) => { Assert.Equal(0, result); paid = response.paidMoneyGamePlay; shown(result, response); };
            Assert.True(RunUntil(() => paid >= 0 && inventory.m_InvenWorkResultPopup != null));

            // Levels 1 and 2 of a grade-1 item of value 100: (10 + 20) (upgrade costs) x (int)(1^1.25 x 100 x 1.25) gold and
            // 5 + 6 essence, as the pop-up showed.
            Assert.Equal(3750, paid);
            Assert.Equal(2, (int)info.m_itemInfo.EnhanceLevel);
            Assert.Equal(gold - 3750, character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(100 - 11, character.Worthes.Single(w => w.GeneralTypeCode == 150000101).Count);
            Assert.Equal("2", inventory.m_InvenItemSlotList.Single().m_LabelLevel.text);
            Assert.Equal((gold - 3750).ToString(), Unit<EodUILobby>("Lobby").labelGamePlayMoney.GetComponent<UILabel>().text);
        }
    }
}
