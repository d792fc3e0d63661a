using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class SkillTests : RunningClient, System.IDisposable
    {
        // The player these tests changed is left to no other test: the next one starts a new player.
        public new void Dispose()
        {
            base.Dispose();
            entered = -1;
        }

        EodUISkill window;
        EodUISkillSlotItem slot;
        EodUISkillInfoPoint points;
        CharacterInfo character;

        // A new player (each skill job starts from the new character's points) opens the lobby's skill window on its active tab.
        void OpenTheSkillWindowAsANewPlayer()
        {
            entered = -1;
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickSkillInventory();
            window = Unit<EodUISkill>("Skill");
            window.OnClickActiveSkillTab(); // the active tab, on from the start
            slot = window.activeSkillWindow.slotItemList.Single();
            points = window.skillInfoWindow.skillPointProcessor;
            character = EodDataManager.Get.GetCharacterInfo();
        }

        // The skill's slot pressed (its toggle, as its prefab wires it): the skill selected.
        void SelectTheSkill()
        {
            var toggle = slot.GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, slot.OnClickSlotItem);
            toggle.value = true;
        }

        // The selected skill enhanced one level in the enhancement pop-up.
        int Enhance()
        {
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
            return level;
        }

        // The skills the server holds for the character.
        PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[] ServersSkills()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return Ask(Ev<GetSkillsEvent>(eProtocolCode.GetSkills), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = character.CharacterID; }).skills;
        }

        // The new character's active skill selected and enhanced one level in the enhancement pop-up: the server raises it for the
        // skill point the tables give level 1, and the client shows the new level and no point left.
        [Fact]
        public void TheNewCharactersActiveSkillIsEnhancedFromTheLobbysSkillWindow()
        {
            OpenTheSkillWindowAsANewPlayer();
            Assert.Equal("[1/7]", slot.labelSkillLevel.text);
            Assert.Equal("1 / 1", points.labelTotalSkillPoint.text);
            SelectTheSkill();

            Assert.Equal(2, Enhance());
            Assert.Equal("[2/7]", slot.labelSkillLevel.text);
            Assert.Equal("0 / 1", points.labelTotalSkillPoint.text);

            window.OnClickGoToBack(); // the window's back button: the lobby again
            Assert.True(RunUntil(() => Unit<EodUISkill>("Skill") == null));
        }

        // The skill enhanced (its point spent), then the point reset button and the question's OK: the server puts the skill back to
        // its free first level, and the window shows the point back.
        [Fact]
        public void TheSpentSkillPointIsResetFromTheSkillWindow()
        {
            OpenTheSkillWindowAsANewPlayer();
            SelectTheSkill();
            Enhance();
            Assert.Equal("0 / 1", points.labelTotalSkillPoint.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            points.OnClickPointInit();
            Assert.Equal("스킬 포인트를 초기화하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            var reset = EodNetworkManager.Get.GetEventHandlerTest<ResetCharacterSkillEvent>(eProtocolCode.ResetCharacterSkill);
            EodUISystemMessage.Get.OnOK(); // the question's OK: the reset is sent
            int remaining = -1;
            var shown = reset.OnComplete;
            reset.OnComplete = (result, response) => { Assert.Equal(0, result); remaining = response.remainDefaultSkillPoint; shown(result, response); };
            Assert.True(RunUntil(() => remaining >= 0));

            Assert.Equal(1, remaining);
            Assert.Equal("1 / 1", points.labelTotalSkillPoint.text);
            Assert.Equal(1, (int)character.FindActiveSkillByCode(100110001).SkillUpgradeLv);
            Assert.Equal(1, ServersSkills().Single().level);
        }

        // With no point spent, the reset button shows that there is nothing to reset, and nothing is sent.
        [Fact]
        public void AResetWithNoPointSpentShowsThatThereIsNothingToReset()
        {
            OpenTheSkillWindowAsANewPlayer();
            points.OnClickPointInit();

            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Equal("초기화할 스킬 포인트가 없습니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        // The buy button opens the skill point pop-up, its slider at one point; its buy button and the price's confirmation (300 gems):
        // the server takes the gems and adds the bought point, the window counts it.
        [Fact]
        public void ASkillPointIsBoughtForGems()
        {
            OpenTheSkillWindowAsANewPlayer();
            int gems = EodDataManager.Get.GameCashMoney;
            points.OnClickBuySkillPoint();
            var popup = points.buySkillPointPopup;
            Assert.Equal(new[] { "1", "300" }, new[] { popup.labelCurrentSkillPointCount.text, popup.labelBuyButtonRuneCost.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickBuySkillPointButton();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the purchase is sent
            Assert.True(RunUntil(() => character.MaxBuySkillPoint == 1));

            Assert.Equal(gems - 300, EodDataManager.Get.GameCashMoney);
            Assert.Equal("2 / 2", points.labelTotalSkillPoint.text);
            Assert.Equal("1", points.labelBuySkillPoint.text.Split(':').Last());
        }

        // The skill selected, the equip window's first slot of the active lane pressed: the server puts the skill there, and the
        // client marks it equipped in that slot.
        [Fact]
        public void TheSkillIsPutIntoTheFirstEquipSlot()
        {
            OpenTheSkillWindowAsANewPlayer();
            SelectTheSkill();
            var skill = character.FindActiveSkillByCode(100110001);
            window.equipSkillWindow.EquipSlotList[0].OnClickEquipSlot();
            Assert.True(RunUntil(() => skill.SkillLaneIndex == 0));

            Assert.True(skill.IsEquip);
            Assert.Equal(1, (int)skill.SkillEquipeLane); // the active lane
            Assert.Same(skill, character.FindEquipSkillInfo(0, 1));
            var held = ServersSkills().Single();
            Assert.Equal(new[] { 0, 1 }, new[] { (int)held.slotIndex, (int)held.skillLane });
        }

        // An equip slot pressed with no skill selected asks for one, and nothing is sent.
        [Fact]
        public void AnEquipSlotPressedWithoutASkillAsksForOne()
        {
            OpenTheSkillWindowAsANewPlayer();
            window.equipSkillWindow.EquipSlotList[0].OnClickEquipSlot();

            Assert.Equal("장착할 액티브 스킬을 선택해 주세요.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Equal(-1, (int)ServersSkills().Single().slotIndex);
        }
    }
}
