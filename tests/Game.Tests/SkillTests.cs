using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class SkillTests : RunningClient
    {
        // The lobby's skill window, the new character's active skill selected and enhanced one level in the enhancement pop-up:
        // the server raises it for the skill point the tables give level 1, and the client shows the new level and no point left.
        [Fact]
        public void TheNewCharactersActiveSkillIsEnhancedFromTheLobbysSkillWindow()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickSkillInventory();
            var window = Unit<EodUISkill>("Skill");
            window.OnClickActiveSkillTab(); // the active tab, on from the start
            var slot = window.activeSkillWindow.slotItemList.Single();
            Assert.Equal("[1/7]", slot.labelSkillLevel.text);
            var points = window.skillInfoWindow.skillPointProcessor;
            Assert.Equal("1 / 1", points.labelTotalSkillPoint.text);

            var toggle = slot.GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, slot.OnClickSlotItem); // the slot's toggle, as its prefab wires it
            toggle.value = true;
            points.OnClickSkillEnhance();
            var popup = Unit<EodUISkillEnhancePopup>("SkillEnhancePopup");
            popup.OnSliderSkillLevelControll(); // the slider's change
            Assert.Equal("2", popup.labelDestEnhanceLevel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay)); // the player's press comes after the pop-up's opening

            var enhance = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(eProtocolCode.EnhanceSkill);
            int level = -1;
            popup.OnClickSkillEnhance();
            var shown = enhance.OnComplete;
            enhance.OnComplete = (result, response) => { Assert.Equal(0, result); level = response.enhanceLevel; shown(result, response); };
            Assert.True(RunUntil(() => level >= 0));

            Assert.Equal(2, level);
            Assert.Equal("[2/7]", slot.labelSkillLevel.text);
            Assert.Equal("0 / 1", points.labelTotalSkillPoint.text);

            window.OnClickGoToBack(); // the window's back button: the lobby again
            Assert.True(RunUntil(() => Unit<EodUISkill>("Skill") == null));
        }
    }
}
