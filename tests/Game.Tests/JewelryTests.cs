using System.Linq;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class JewelryTests : RunningClient
    {
        // The lobby's jewelry box on its guardian stone tab: the GuardianStone row's stone is listed, not held (its slot dimmed);
        // selected, the info window names it, and its registry slot pressed tells the player the stone is not held.
        [Fact]
        public void TheJewelryBoxListsTheGuardianStonesAndRefusesOneNotHeld()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickJewelryBox();
            var box = Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow");
            box.m_tolgleGuardianStoneTab.value = true; // the tab pressed
            var slot = Unit<EodUIGuardianStoneItemListPopup>("GuardianStoneItemListPopup").m_guardianStoneItemSlot.Single();
            Assert.Equal("수호석", slot.m_labelItemName.text);
            Assert.True(slot.m_hideIcon.activeSelf);
            Assert.False(box.GetComponent<EodUIJewelryBoxWindowNoticeStates>().noticeMarks[0].spriteMark.activeSelf);

            slot.OnClickItemSlot();
            var info = Unit<EodUISelectGuardianStoneInfoPopup>("SelectGuardianStoneInfoPopup");
            Assert.Equal("수호석", info.m_labelMainTitle.text);
            info.m_guardianStoneRegistrySlotList[0].OnClickGuardianStoneRegistrySlot();
            Assert.Equal("보유하지 않은 수호석입니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal(eStatePosition.JewelryBox, EodStateManager.Get.GetNowState());
        }
    }
}
