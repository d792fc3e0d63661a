using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class DevToolTests : RunningClient
    {
        // The lobby's cheat window (Host option "cheat", on in the tests' client) opened, and one of its panels.
        T Panel<T>() where T : Component
        {
            IntoTheLobby();
            var window = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            window.OnClickCheatWindow();
            return window.GetComponentInChildren<T>(true);
        }

        static PelveBex.EvilOfDarkness.Data.CharacterInfo Character { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }

        // What the server holds of the player's characters, asked through a login of the player's account.
        GetPlayerData.Response ServerData()
        {
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber));
        }

        // The character panel's level slider moved to 30 and applied: the character and the server hold level 30.
        [Fact]
        public void TheCharacterPanelSetsTheCharactersLevel()
        {
            var panel = Panel<EodUICheatCharacter>();
            panel.characterLevelSlider.value = 29f / 49f;
            panel.OnSliderCharacterLevel();
            Assert.Equal("30", panel.labelCharacterLevelValue.text);
            panel.OnClickCharacterLevelApply();
            Assert.True(RunUntil(() => Character.Level == 30));
            Assert.Equal(30, ServerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID).basicInfo.level);
        }

        // A level at or above 50 is the slider's top: the panel sends nothing and the server keeps the level.
        [Fact]
        public void TheCharacterPanelSendsNothingAtTheTopLevel()
        {
            var panel = Panel<EodUICheatCharacter>();
            int level = ServerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID).basicInfo.level;
            Character.Level = 50;
            panel.characterLevelSlider.value = 0f;
            panel.OnSliderCharacterLevel();
            panel.OnClickCharacterLevelApply();
            RunUntil(() => false, 30);
            Assert.Equal(level, ServerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID).basicInfo.level);
            Character.Level = level;
        }

        // The dungeon panel's normal act and stage picked (the lists' labels) and applied: the character and the server
        // have played that far.
        [Fact]
        public void TheDungeonPanelSetsHowFarTheNormalStagesArePlayed()
        {
            var panel = Panel<EodUICheatDungeon>();
            RunUntil(() => false, 2);
            Assert.Equal(new[] { "1" }, panel.popupListNormalAct.items);
            panel.labelNormalAct.text = "1";
            panel.labelNormalStageInAct.text = "3";
            panel.OnClickNormalDungeonCheat();
            Assert.True(RunUntil(() => Character.StageNormalInfoData.farPlayedStageNumberInActNormal == 3));
            var record = ServerData().playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID).stageRecord;
            Assert.Equal(new[] { 1, 3 }, new int[] { record.farPlayedActNormal, record.farPlayedStageNumberInActNormal });
        }

        // After a gold purchase the goods shop panel's reset: the server counts no purchase, the client no premium package.
        [Fact]
        public void TheGoodsShopPanelResetsThePurchaseCounts()
        {
            var panel = Panel<EodUICheatGoodsShop>();
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            ulong auth = ulong.Parse(account.strAutoLoginNumber);
            Ask(Ev<BuyGoldEvent>(BuyGold.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = Character.CharacterID; r.productGTC = 210401001; });
            Assert.NotEmpty(Ask(Ev<GetShopBuyCountsEvent>(GetShopBuyCounts.ProtocolCode), r => r.authenticationNumber = auth).shopBuyCounts);
            EodDataManager.Get.CurrentBoughtPremiumPackage = 1;
            panel.OnClickReset();
            Assert.True(RunUntil(() => EodDataManager.Get.CurrentBoughtPremiumPackage == 0));
            Assert.Empty(Ask(Ev<GetShopBuyCountsEvent>(GetShopBuyCounts.ProtocolCode), r => r.authenticationNumber = auth).shopBuyCounts);
        }

        // The achievement panel's slot picked, "succeeded" toggled and its record slid to the end, applied: the server holds
        // the character's level achievement as succeeded.
        [Fact]
        public void TheAchievementPanelSetsAnAchievementSucceeded()
        {
            var panel = Panel<EodUICheatAchievement>();
            var slot = Assert.Single(panel.tableAchievements.GetComponentsInChildren<EodUICheatItemSlot>());
            slot.OnClickAchievementSlot();
            panel.toggleSuccess.value = true;
            panel.OnToggleState(panel.toggleSuccess);
            panel.sliderRecord.value = 1f;
            panel.OnSliderRecord();
            var setup = Ev<CheatSetupAchievementEvent>(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement.ProtocolCode);
            int result = -1;
            setup.OnComplete = null;
            panel.OnClickCheatProgress();
            var shown = setup.OnComplete;
            setup.OnComplete = (r, response) => { result = r; shown(r, response); };
            Assert.True(RunUntil(() => result == 0));
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            var enabled = Ask(Ev<GetEnabledAchievementsEvent>(GetEnabledAchievements.ProtocolCode), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = Character.CharacterID; });
            Assert.Equal((sbyte)eAchievementState.Succeeded, enabled.characterAchievements.Single(a => a.typeCode == 1001001).state);
        }

        // The time scale panel makes its controller once; the controller's up button doubles the game's speed.
        [Fact]
        public void TheTimeScalePanelsControllerSpeedsTheGameUp()
        {
            Panel<EodUICheatTimeScale>().OnClickCreateController();
            var controller = EodUIManager.Get.mainUIs.GetComponentInChildren<EodUICheatTimeScaleController>();
            controller.OnClickUp();
            Assert.Equal(2f, Time.timeScale);
            Assert.Equal("2x", controller.labelCurrentTimeScale.text);
            controller.OnClickInit();
            Assert.Equal(1f, Time.timeScale);
        }

        // A quest completed, then the quest panel's reset: the server holds no quest done, and the client's quests start over.
        [Fact]
        public void TheQuestPanelResetsTheQuests()
        {
            var panel = Panel<EodUICheatQuest>();
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            ulong auth = ulong.Parse(account.strAutoLoginNumber);
            Ask(Ev<CompleteQuestEvent>(CompleteQuest.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = Character.CharacterID; r.groupId = 1; r.generalTypeCode = 1; });
            var reset = Ev<CheatResetQuestEvent>(PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.ProtocolCode);
            int result = -1;
            panel.OnClickReset();
            var shown = reset.OnComplete;
            reset.OnComplete = (r, response) => { result = r; shown(r, response); };
            Assert.True(RunUntil(() => result == 0));
            Assert.Null(Ask(Ev<GetLastCompletedQuestEvent>(GetLastCompletedQuest.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = Character.CharacterID; }).quest);
        }

        // The bundle panel's hack check starts the speed detection.
        [Fact]
        public void TheBundlePanelStartsTheHackCheck()
        {
            Panel<EodUICheatBundleEdit>().OnClickStartHackCheck();
            Assert.NotNull(GameObject.Find("EodSpeedDetectorCustom"));
        }
    }
}
