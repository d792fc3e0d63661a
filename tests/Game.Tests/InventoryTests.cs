using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class InventoryTests : RunningClient
    {
        // The lobby's inventory, the new character's starting weapon selected, its enhancement pop-up confirmed: the server
        // raises the weapon one level for the price of the tables, and the client shows the new level and the goods left.
        [Fact]
        public void TheStartingWeaponIsEnhancedFromTheLobbysInventory()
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
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            Assert.Equal("10,000", popup.m_LabelHoldGoldValue.text);
            Assert.Equal("LV.1", popup.m_LabelDestItemUpgradeLevel.text);

            var enhance = EodNetworkManager.Get.GetEventHandlerTest<EnhanceItemEvent>(eProtocolCode.ItemEnhance);
            int paid = -1;
            popup.OnClickItemUpgrade();
            var shown = enhance.OnComplete;
            enhance.OnComplete = (result, response) => { Assert.Equal(0, result); paid = response.paidMoneyGamePlay; shown(result, response); };
            Assert.True(RunUntil(() => paid >= 0 && inventory.m_InvenWorkResultPopup != null));

            // Level 1 of a grade-1 item of value 100: 10 (upgrade cost) x (int)(1^1.25 x 125) gold and 5 essence.
            Assert.Equal(1250, paid);
            Assert.Equal(1, (int)info.m_itemInfo.EnhanceLevel);
            Assert.Equal(gold - 1250, character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal("1", inventory.m_InvenItemSlotList.Single().m_LabelLevel.text);
            Assert.Equal((gold - 1250).ToString(), Unit<EodUILobby>("Lobby").labelGamePlayMoney.GetComponent<UILabel>().text);
        }
    }
}
