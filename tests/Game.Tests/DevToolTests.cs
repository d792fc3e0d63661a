using System.IO;
using System.Linq;
using System.Threading;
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

        // The dungeon panel lists the normal acts; an act and stage picked (the lists' labels) and applied: the character and the server
        // have played that far.
        [Fact]
        public void TheDungeonPanelSetsHowFarTheNormalStagesArePlayed()
        {
            var panel = Panel<EodUICheatDungeon>();
            RunUntil(() => false, 2);
            Assert.Equal(new[] { "1", "2" }, panel.popupListNormalAct.items);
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
            entered = -1; // a new player: not one who claimed the achievement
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

        // The quest panel's second main quest picked: the server holds the first as done and the panel says the game goes on
        // from the second; its reset: the server holds no quest done.
        [Fact]
        public void TheQuestPanelStartsFromAChosenQuestAndResetsTheQuests()
        {
            var panel = Panel<EodUICheatQuest>();
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            ulong auth = ulong.Parse(account.strAutoLoginNumber);
            var slots = panel.tableQuests.GetComponentsInChildren<EodUICheatQuestSlot>();
            Assert.Equal(3, slots.Length);
            slots[1].OnClickQuestSelect();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
            string title = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(slots[1].mainQuestData.textQuestTitleCode);
            Assert.Equal("'" + title + "' 퀘스트부터 시작!", EodUISystemMessage.Get.messageLabel.text);
            var quest = Ask(Ev<GetLastCompletedQuestEvent>(GetLastCompletedQuest.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = Character.CharacterID; }).quest;
            Assert.Equal(new[] { 1, 1 }, new[] { quest.groupId, quest.generalTypeCode });
            EodUISystemMessage.Get.OnOK();

            var reset = Ev<CheatResetQuestEvent>(PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.ProtocolCode);
            int result = -1;
            panel.OnClickReset();
            var shown = reset.OnComplete;
            reset.OnComplete = (r, response) => { result = r; shown(r, response); };
            Assert.True(RunUntil(() => result == 0));
            Assert.Null(Ask(Ev<GetLastCompletedQuestEvent>(GetLastCompletedQuest.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = Character.CharacterID; }).quest);
        }

        // The mission panel's weekly mission picked, "succeeded" toggled and its record slid to the end, applied: the server
        // holds the mission succeeded with that record.
        [Fact]
        public void TheMissionPanelSetsAMissionSucceeded()
        {
            var panel = Panel<EodUICheatMission>();
            var slot = panel.tableMissions.GetComponentsInChildren<EodUICheatItemSlot>().Single(s => s.labelItemName.text == EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5101002));
            slot.OnClickMissionSlot();
            panel.toggleSuccess.value = true;
            panel.OnToggleState(panel.toggleSuccess);
            panel.sliderRecord.value = 1f;
            panel.OnSliderRecord();
            Assert.Equal("5", panel.labelRecordValue.text);
            var setup = Ev<CheatSetupMissionEvent>(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.ProtocolCode);
            int result = -1;
            panel.OnClickCheatProgress();
            var shown = setup.OnComplete;
            setup.OnComplete = (r, response) => { result = r; shown(r, response); };
            Assert.True(RunUntil(() => result == 0));
            var account = new CAutoLoginAccount();
            EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account);
            var mission = Ask(Ev<GetEnabledMissionsEvent>(GetEnabledMissions.ProtocolCode), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = Character.CharacterID; })
                .missions.Single(m => m.typeCode == 1201001);
            Assert.Equal(new long[] { (sbyte)eMissionState.Succeeded, 5 }, new long[] { mission.state, mission.record });
        }

        // The bundle panel's hack check starts the speed detection.
        [Fact]
        public void TheBundlePanelStartsTheHackCheck()
        {
            Panel<EodUICheatBundleEdit>().OnClickStartHackCheck();
            Assert.NotNull(GameObject.Find("EodSpeedDetectorCustom"));
        }

        // The bundle tool's scene on a folder of this machine holding one bundle, from the Host's option.
        static UpdateToolMain BundleTool(out string platform)
        {
            TakeDownTheWorld();
            entered = -1;
            string folder = Path.Combine(Path.GetTempPath(), "DevToolTests");
            platform = Path.Combine(folder, "bundledata", "android");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(Path.Combine(platform, "basedata", "gamedata", "ui"));
            File.WriteAllText(Path.Combine(platform, "basedata", "gamedata", "ui", "icons.mobile"), "icons");
            return TestScenes.UpdateTool(folder);
        }

        // The pop-up's OK after a button of the tool.
        void Ok(UpdateToolMain tool) { tool.m_SystemPopUp.Click_OkBtn(); RunUntil(() => false, 2); }

        // The bundle tool lists the folder's bundle (made the first list, version 0), takes access version 1, lists the bundle
        // again at that version and saves the list and its hashes, then copies that version's bundles and list apart.
        [Fact]
        public void TheBundleToolMakesTheListAndTheUpdateInformationAndCopiesANewVersion()
        {
            string platform;
            var tool = BundleTool(out platform);
            tool.Click_ShowBundleListInfo();
            Ok(tool);
            var row = tool.m_BundleInfoInfoPopUp.m_UIGrid.GetComponentInChildren<EditorFileListItem>();
            Assert.Equal(new[] { "ui", "icons", "      0" }, new[] { row.m_BundlePathLabel.text, row.m_BundleNameLabel.text, row.m_BundleVersionLabel.text });

            tool.Click_ShowBundleUpdateInfo();
            Ok(tool);
            var box = tool.m_BundleInfoInfoPopUp.m_UpdateInfoBox;
            box.m_UpdateInfoInput.value = "1";
            Assert.StartsWith("Access Version : Success", box.m_MessageLabel.text);
            box.Click_SaveFileBtn();
            Ok(tool);
            tool.Click_ShowBundleListInfo();
            Ok(tool);
            tool.m_BundleInfoInfoPopUp.Click_SaveUpdateInfo();
            Ok(tool);
            box.Click_NewVersionFileMoveBtn();
            Ok(tool);

            Assert.Contains("\"AccessVersion\":1", File.ReadAllText(Path.Combine(platform, "bundleupdateinfo", "BundleUpdateInfo.txt")));
            Assert.Equal("ui\ticons\t1", File.ReadAllText(Path.Combine(platform, "basedata", "bundlelistinfo", "BuldleListInfo.txt")).Trim());
            Assert.StartsWith("ui/icons\t", File.ReadAllText(Path.Combine(platform, "BundleHashList.txt")));
            Assert.Equal("icons", File.ReadAllText(Path.Combine(platform, "versiondata", "1", "gamedata", "ui", "icons.mobile")));
            Assert.True(File.Exists(Path.Combine(platform, "versiondata", "1", "bundlelistinfo", "BuldleListInfo.txt")));
        }

        // A bundle's row of the list opens its box: a version typed and changed shows on the row; the folder list opens that
        // folder's rows; the box's delete takes the bundle out of the list.
        [Fact]
        public void TheBundleToolsRowBoxChangesABundlesVersionAndDeletesIt()
        {
            string platform;
            var tool = BundleTool(out platform);
            File.WriteAllText(Path.Combine(platform, "basedata", "gamedata", "ui", "frames.mobile"), "frames");
            tool.Click_ShowBundleListInfo();
            Ok(tool);
            var list = tool.m_BundleInfoInfoPopUp;
            var row = list.m_UIGrid.GetComponentsInChildren<EditorFileListItem>().Single(r => r.m_BundleNameLabel.text == "icons");
            EventDelegate.Execute(row.GetComponent<UIButton>().onClick);
            var box = list.m_FileInfoBox;
            box.m_UIInput.value = "3";
            Assert.Equal("Success", box.m_MessageLabel.text);
            box.Click_ChangeBtn();
            Ok(tool);
            Assert.Equal("      3", row.m_BundleVersionLabel.text);

            tool.Click_BundleFolderMain();
            var folder = Assert.Single(tool.m_BundleFolderMain.m_UIGrid.GetComponentsInChildren<EditorBundleFolderListItem>());
            Assert.Equal("ui", folder.m_FolderNameLabel.text);
            EventDelegate.Execute(folder.GetComponent<UIButton>().onClick);
            RunUntil(() => false, 2);
            row = list.m_UIGrid.GetComponentsInChildren<EditorFileListItem>().Single(r => r.m_BundleNameLabel.text == "icons");
            Assert.Equal("      3", row.m_BundleVersionLabel.text);
            EventDelegate.Execute(row.GetComponent<UIButton>().onClick);
            box.Click_DeleteBtn();
            Ok(tool);
            Assert.Equal("frames", Assert.Single(list.m_UIGrid.GetComponentsInChildren<EditorFileListItem>()).m_BundleNameLabel.text);
        }

        // An access version not above the saved one: the update box says so.
        [Fact]
        public void TheBundleToolsUpdateBoxSaysWhenTheVersionIsNotAboveTheSavedOne()
        {
            string platform;
            var tool = BundleTool(out platform);
            tool.Click_ShowBundleListInfo();
            Ok(tool);
            tool.Click_ShowBundleUpdateInfo();
            Ok(tool);
            var box = tool.m_BundleInfoInfoPopUp.m_UpdateInfoBox;
            box.m_UpdateInfoInput.value = "1";
            box.m_UpdateInfoInput.value = "0";
            Assert.StartsWith("Access Version : The Version values are the equal !!", box.m_MessageLabel.text);
        }

        // The bundle download tester after the store build's start (its cache cleaned): its buttons one after another read the
        // update information and the bundle list from the CDN, then download the tables' bundle anew and register it.
        [Fact]
        public void TheBundleDownloadTesterDownloadsTheBundleStepByStep()
        {
            TakeDownTheWorld();
            entered = -1;
            PlayerLoop.QuitRequested = false;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "DevToolTests.Download");
            PlayerPrefs.Reload();
            new Thread(() => GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
            Program.Start(true);
            var tester = TestScenes.BundleDownload();
            var bundles = tester.BundleDownloadManager;
            Assert.True(RunUntil(() => tester.gameObject.activeSelf));
            Assert.False(bundles.Load_RegistryBundleListFile() && bundles.Find_RegistryBundleListInfo("gamedatascript", "gamedatascript_bundledata") != null);

            tester.Click_BundleUpdateInfoLoad();
            Assert.True(RunUntil(() => tester.m_BundleListInfoBtn.activeSelf));
            tester.Click_BundleListInfoLoad();
            Assert.True(RunUntil(() => tester.m_BundleFilesBtn.activeSelf));
            Assert.Equal(1, bundles.DownLoadBundleFileCount);
            tester.Click_BundleFilesLoad();
            Assert.True(RunUntil(() => bundles.Load_RegistryBundleListFile() && bundles.Find_RegistryBundleListInfo("gamedatascript", "gamedatascript_bundledata") != null));
            Assert.True(File.Exists(bundles.GetBundleFileSavePath("gamedatascript", "gamedatascript_bundledata")));
        }

        // The atlas viewer's load lays out one corner per atlas of Resources/Atlas, named and labelled by it; its clear empties the table.
        [Fact]
        public void TheAtlasViewerShowsEachAtlas()
        {
            TakeDownTheWorld();
            entered = -1;
            var viewer = TestScenes.AtlasViewer();
            RunUntil(() => false, 2);
            viewer.AtlasLoad();
            var corner = Assert.Single(viewer.table.GetComponentsInChildren<EodTestAtlasCorner>());
            Assert.Equal(new[] { "UIGuildAtlas", "UIGuildAtlas" }, new[] { corner.name, corner.label.text });
            viewer.AtlasClear();
            Assert.Equal(0, viewer.table.transform.childCount);
        }
    }
}
