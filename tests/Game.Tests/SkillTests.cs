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

        // A new player (each skill job starts from the new character's points; a character of the first class or of the class whose
        // slot is given) opens the lobby's skill window on its active tab.
        void OpenTheSkillWindowAsANewPlayer(int slot = -1)
        {
            entered = -1;
            IntoTheLobby(slot);
            OpenTheSkillWindow();
        }

        void OpenTheSkillWindow()
        {
            character = EodDataManager.Get.GetCharacterInfo();
            Unit<EodUILobby>("Lobby").OnClickSkillInventory();
            window = Unit<EodUISkill>("Skill");
            slot = window.activeSkillWindow.slotItemList.Single();
            Assert.True(RunUntil(() => slot.labelSkillName.text.Length > 0)); // the active tab, on as the window starts, lists its skill
            points = window.skillInfoWindow.skillPointProcessor;
        }

        // The skill's slot pressed (its toggle, which its prefab wires to the slot): the skill selected.
        void SelectTheSkill()
        {
            slot.GetComponent<UIToggle>().value = true;
        }

        // The selected skill enhanced one level in the enhancement pop-up.
        int Enhance(int to = 2)
        {
            points.OnClickSkillEnhance();
            var popup = Unit<EodUISkillEnhancePopup>("SkillEnhancePopup");
            popup.OnSliderSkillLevelControll(); // the slider's change
            Assert.Equal(to.ToString(), popup.labelDestEnhanceLevel.text);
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

        // A new DemonHunter's active skill selected and enhanced one level in the enhancement pop-up (its SkillLevelUseData and SkillLevelup
        // rows): the server raises it for the skill point the tables give level 1, and the client shows the new level and no point left.
        [Fact]
        public void TheNewCharactersActiveSkillIsEnhancedFromTheLobbysSkillWindow()
        {
            OpenTheSkillWindowAsANewPlayer(1);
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
            Assert.Equal(1, skill.SkillEquipeLane); // the active lane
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
            Assert.Equal(-1, ServersSkills().Single().slotIndex);
        }
    

        // The developer's path to guardian levels (they start at character level 50): the lobby's cheat window, its character panel's
        // level slider at its top, 50, applied, which shows the guardian level slider; guardian level 2 applied, then the window closed.
        void ToGuardianLevelTwo()
        {
            var cheat = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            cheat.OnClickCheatWindow();
            var panel = cheat.GetComponentInChildren<EodUICheatCharacter>(true);
            panel.characterLevelSlider.value = 1f;
            panel.OnSliderCharacterLevel();
            panel.OnClickCharacterLevelApply();
            Assert.True(RunUntil(() => character.Level == 50 && panel.guardianLevelSlider.gameObject.activeSelf));
            panel.guardianLevelSlider.value = 1f / 1999f;
            panel.OnSliderGuardianLevel();
            Assert.Equal("2", panel.labelGuardianLevelValue.text);
            panel.OnClickGuardianLevelApply();
            Assert.True(RunUntil(() => character.GuardianLevel == 2));
            cheat.OnClickClose();
        }

        // The guardian tab pressed (its toggle) and its skill's slot selected.
        EodUISkillSlotItem SelectTheGuardianSkill()
        {
            window.guardianToggle.value = true;
            slot = window.guardianSkillWindow.slotItemList.Single();
            SelectTheSkill();
            return slot;
        }

        // At guardian level 2 (the CharacterGuardianLevel rows give its one point) the guardian tab lists the guardian skill; it is
        // enhanced one level in the pop-up for that point; the point reset's question answered OK puts it back to level 0 and the
        // point back.
        [Fact]
        public void AGuardianSkillIsEnhancedAndResetAtTheGuardianLevels()
        {
            entered = -1;
            IntoTheLobby();
            character = EodDataManager.Get.GetCharacterInfo();
            ToGuardianLevelTwo();
            OpenTheSkillWindow();
            SelectTheGuardianSkill();
            Assert.Equal(new[] { "수호자", "수호자의 분노", "[0/10]", "1/1" }, new[] { window.labelGuardianPassiveTab.text, slot.labelSkillName.text, slot.labelSkillLevel.text, points.labelTotalSkillPoint.text });
            Assert.False(slot.spriteLock.gameObject.activeSelf);

            Assert.Equal(1, Enhance(1));
            Assert.Equal(new[] { "[1/10]", "0/1" }, new[] { slot.labelSkillLevel.text, points.labelTotalSkillPoint.text });
            Assert.Equal(1, PlayerData().playerCharacters.Single().basicInfo.guardianPassiveSkills.Single().level);

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            points.OnClickPointInit();
            Assert.Equal("수호자 스킬 포인트를 초기화하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => character.FindGuardianSkillByCode(300010001).SkillUpgradeLv == 0 && points.labelTotalSkillPoint.text == "1/1"));
            Assert.Equal(0, PlayerData().playerCharacters.Single().basicInfo.guardianPassiveSkills.Single().level);
        }

        // Below character level 50 the guardian skill is locked: its enhancement says it is not open yet, and nothing is sent.
        [Fact]
        public void AGuardianSkillBelowItsOpenLevelIsNotEnhanced()
        {
            OpenTheSkillWindowAsANewPlayer();
            SelectTheGuardianSkill();
            Assert.True(slot.spriteLock.gameObject.activeSelf);
            points.OnClickSkillEnhance();

            Assert.Equal("아직 배울 수 없는 스킬입니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(Unit<EodUISkillEnhancePopup>("SkillEnhancePopup"));
        }
    }
}
