using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class SpecialStageTests : RunningClient, System.IDisposable
    {
        // The player these tests raised or changed is left to no other test: the next one starts a new player.
        public new void Dispose()
        {
            base.Dispose();
            entered = -1;
        }

        // A new player of the level a special stage asks for: the developer's level cheat (the server's
        // SetupCharacterLevel) raises its character, and the lobby is entered again from the character window, which reads it.
        void ANewPlayerOfLevel(short level)
        {
            entered = -1;
            IntoTheLobby();
            Ask(Ev<CheatSetupCharacterLevelEvent>(eProtocolCode.CheatSetupCharacterLevel), r => { Mine(r); r.characterLevel = level; });
            BackKeyAndOk<EodSceneCharacterSelect>();
            Unit<EodUICharacterSelect>("SelectCharacter").OnStartGamePlay();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
            Assert.Equal(level, (int)EodDataManager.Get.SelectedCharacter.Level);
            Assert.True(RunUntil(() => EodSceneManager.Get.GetEntryCostCount() > 0)); // the lobby's playing-state check answered: the admissions
        }

        // A request of the selected character, filled as the windows fill theirs.
        static void Mine(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest r)
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
            r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
        }

        // The elite records of the first act that the server holds.
        GetStageEliteAccomplishmentsInAct.Response ServersElite()
        {
            return Ask(Ev<GetStageEliteAccomplishmentsInActEvent>(eProtocolCode.GetStageEliteAccomplishmentsInAct), r => { Mine(r); r.actNumber = 1; });
        }

        // The game-play scene of the mode entered, once its game has started.
        EodSceneGamePlay TheStageStarts()
        {
            EodSceneGamePlay play = null;
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting(), 6000));
            return play;
        }

        // Goods made on the developer's path (the lobby's item panel, its goods tab): the item by its name, the count typed.
        void MadeGoods(string name, int count)
        {
            var panel = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            panel.OnClickCheatWindow();
            var toggle = panel.transform.Find("TabOthers").GetComponent<UIToggle>();
            toggle.value = true;
            panel.OnToggleOthers(toggle);
            panel.uiTable.GetComponentsInChildren<EodUICheatItemSlot>().First(s => s.labelItemName.text == name).OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            panel.inputItemCount.value = count.ToString();
            panel.OnInputItemCount();
            var type = EodGameDatascriptManager.Get.ItemTable.GetData(int.Parse(panel.inputReadOnlyTypeCode.value)).equipType;
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(type) == count)); // gems: the cash balance
            panel.OnClickClose();
        }

        // The stage information pop-up of the stage picked, its start button.
        void StartFromThePopup()
        {
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.True(popup.Visible);
            new EventDelegate(popup, "OnClickStart").Execute();
        }

        // The town map's dungeon button walks the hero to the dungeon's waypoint: the normal stage select; its elite button the
        // elite window.
        EodUIEliteStageSelect TheEliteWindow()
        {
            IntoTheLobby();
            ThroughTheTownMap<EodUIStageSelect>(map => map.OnClickDungeon(), "StageSelect").OnClickEliteMode();
            EodUIEliteStageSelect elite = null;
            Assert.True(RunUntil(() => (elite = Unit<EodUIEliteStageSelect>("EliteStageSelect")) != null && elite.Visible));
            Assert.Equal(eStatePosition.EliteStageWindow, EodStateManager.Get.GetNowState());
            return elite;
        }

        // The elite window's first stage and its information pop-up.
        EodUIStageInformationPopup TheFirstElitesPopup()
        {
            var elite = TheEliteWindow();
            elite.OnClickStageItem(elite.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            return Unit<EodUIStageInformationPopup>("StageInformationPopup");
        }

        EodSceneGamePlay IntoTheFirstEliteStage()
        {
            TheFirstElitesPopup();
            StartFromThePopup();
            return TheStageStarts();
        }

        // The player stands in the map's trigger: it fires and its monster appears.
        void IntoTheTrigger(EodSceneGamePlay play)
        {
            EodTriggerChecker checker = null;
            Assert.True(RunUntil(() => (checker = Object.FindObjectOfType<EodTriggerChecker>()) != null)); // turned on after the start
            play.GetMyEntity().Position = checker.transform.position + Vector3.left * 3f;
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null, 10));
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 1, 100));
        }

        // The essences (Item 150000101) among the rewards the result window shows: the stage's reward row.
        static int Essences(EodUIStageClearResult window) { return window.m_RewardItemList.Single(i => i.GeneralTypeCode == 150000101).Count; }

        // The player in the map's trigger and the attack button held until its monsters are dead; the clear sends the mode's result,
        // and the clear effect and then the result window show what the server gave.
        EodUIStageClearResult ClearTheTrigger(EodSceneGamePlay play)
        {
            FightTheTrigger(play);
            return TheResultWindow();
        }

        void FightTheTrigger(EodSceneGamePlay play)
        {
            IntoTheTrigger(play);
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            buttons.OnPressedBaseAttackButton();
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 0));
            buttons.OnReleaseBaseAttackButton();
        }

        EodUIStageClearResult TheResultWindow()
        {
            EodUIStageClearResult window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIStageClearResult>("StageClearResult")) != null && window.Visible));
            return window;
        }

        // The result window's confirm button, once its count-up is done: back to the lobby.
        void ConfirmTheResult(EodUIStageClearResult window)
        {
            Assert.True(RunUntil(() => window.m_BtnGotoTown.GetComponent<BoxCollider>().enabled));
            window.OnClickConfirm();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")
                && EodStateManager.Get.GetNowState() == eStatePosition.Lobby));
        }

        // The pause button's give-up and its confirmation: back to the lobby, no result sent.
        void GiveUp()
        {
            var pause = Unit<EodUIGamePause>("GamePause");
            pause.OnGiveUp();
            pause.OnConfirm();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
        }

        // A new DemonHunter: the elite window's first stage, its information pop-up and its start: the server takes a play of the day and
        // the stage's entry cost, and the game-play scene runs the elite stage. Fought to its clear (the class's base attack), the result
        // brings back the entry's number, the server grades it (three stars within a minute) and gives the row's 20 experience and 200
        // gold and its EliteStageReward row's 2 essences, which the result window shows; back to the lobby.
        [Fact]
        public void ThePlayerClearsTheFirstEliteStage()
        {
            entered = -1;
            IntoTheLobby(1);
            var play = IntoTheFirstEliteStage();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eEliteStage, EodSceneManager.Get.m_eInGameMode);
            Assert.IsType<PelveBex.EvilOfDarkness.Client.StageStoryElite>(play.GetStage());
            Assert.Equal(2, ServersElite().accomplishments.Single().remainPlayCount); // 3 a day (DefaultValue 1007001)
            Assert.Equal(18, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.Ticket)); // the row's entry cost of 2
            var window = ClearTheTrigger(play);
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
            Assert.Equal(20, window.m_stageExp);
            Assert.Equal(200, window.m_stageGold);
            Assert.Equal(2, Essences(window));
            Assert.Equal(3, window.m_starGrade);
            ConfirmTheResult(window);
            var record = ServersElite();
            Assert.Equal(3, record.accomplishments.Single().clearGrade);
            Assert.Equal(1, record.actRecordElite.repeatCount);
        }

        // The first elite stage cleared with three stars, its sweep: two sweep tickets (made on the developer's path), the information
        // pop-up's one-time sweep twice; each takes a ticket, a play and the entry cost and gives the row's experience and gold (its
        // reward pop-up). The act's three wins then claim its repetition reward, the first time the ActRewardInfo row's 100 gems.
        [Fact]
        public void ThePlayerSweepsTheClearedEliteStageAndClaimsTheActsReward()
        {
            entered = -1;
            IntoTheLobby();
            MadeGoods("소탕권", 2);
            ConfirmTheResult(ClearTheTrigger(IntoTheFirstEliteStage()));
            var popup = TheFirstElitesPopup();
            int gold = EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.Gold);
            for (int i = 0; i < 2; i++)
            {
                popup.OnClickImmediatelyClearX1();
                EodUIImmediatelyClearRewardPopup reward = null;
                Assert.True(RunUntil(() => (reward = Unit<EodUIImmediatelyClearRewardPopup>("ImmediatelyClearRewardPopup")) != null && !EodStateManager.Get.OutStateStop)); // its count-up done
                reward.OnClickClose();
                Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.EliteBaseStageInfoPopupState));
            }
            Assert.Equal(gold + 400, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket));
            Assert.Equal(0, ServersElite().accomplishments.Single().remainPlayCount);
            Assert.Equal(3, EodDataManager.Get.SelectedCharacter.StageActRewardInfo.RefeatCount);

            int gems = EodDataManager.Get.GameCashMoney;
            popup.OnClickStageActRepetitionReward();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.StageActRewardInfo.ReceivedFirstReward));
            Assert.Equal("보상을 받았습니다.", EodUISystemMessage.Get.messageLabel.text);
            var act = ServersElite().actRecordElite;
            Assert.Equal(0, act.repeatCount);
            Assert.True(act.receivedFirstReward);
            Assert.Equal(gems + 100, Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => Mine(r)).player.moneyGameCash);
        }

        // The day's three plays of the first elite stage spent (entered and given up), a fourth start is refused; the information
        // pop-up's reset button and its confirmation: the server gives the day's plays back for 50 gems (DefaultValue 1000011 for
        // the first reset), and the stage starts again.
        [Fact]
        public void ThePlayerResetsTheEliteStagesPlaysOfTheDay()
        {
            entered = -1;
            for (int i = 0; i < 3; i++)
            {
                IntoTheFirstEliteStage();
                GiveUp();
            }
            var popup = TheFirstElitesPopup();
            Assert.Equal(0, EodDataManager.Get.SelectedCharacter.FindEliteStage(1, 1).remainPlayCount);
            StartFromThePopup();
            Assert.Equal("입장 횟수가 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState();
            popup.OnClickEliteStageInitButton();
            popup.m_eliteStageInitLimitCountPopup.OnClickInitEntranceCountOk();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.FindEliteStage(1, 1).remainPlayCount == 3));
            var record = ServersElite().accomplishments.Single();
            Assert.Equal(3, record.remainPlayCount);
            Assert.Equal(1, record.resetCount);
            Assert.Equal(950, EodDataManager.Get.GameCashMoney);
            StartFromThePopup();
            TheStageStarts();
        }

        // A reset of the first elite stage's plays while plays are left: the pop-up says so.
        [Fact]
        public void TheEliteResetSaysPlaysAreLeft()
        {
            entered = -1;
            TheFirstElitesPopup().OnClickEliteStageInitButton();
            Assert.Equal("남은 도전 횟수가 있어 초기화할 수 없습니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        EodUIWeeklyStageSelect TheWeeklyWindow()
        {
            return ThroughTheTownMap<EodUIWeeklyStageSelect>(map => map.OnClickDailyDungeon(), "WeeklyStageSelect");
        }

        // The weekly waypoint's entrance opens the window of the day's weekly stage (its plays of the day asked of the server); its
        // grade's information pop-up starts it: the server takes a play, and the game-play scene runs the day's stage. Fought to its
        // clear, the server grades it and gives the row's 30 experience and 300 gold and its WeeklyStageReward row's 3 essences, which
        // the result window shows; back to the lobby, the weekly window counts the play.
        [Fact]
        public void ThePlayerClearsTheDaysWeeklyStage()
        {
            ANewPlayerOfLevel(25);
            var weekly = TheWeeklyWindow();
            Assert.Equal("0 /", weekly.labelWeeklyEntranceCount.text);
            Assert.Equal("7", weekly.labelWeeklyEntranceMaxCount.text); // DefaultValue 1007002
            weekly.OnClickSelectStage(weekly.m_WeeklyStageList[0].gameObject);
            StartFromThePopup();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eWeeklyStage, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(401 + (int)System.DateTime.Now.DayOfWeek, play.GetStage().GetGeneralTypeCode());
            Assert.Equal(6, (int)EodDataManager.Get.SelectedCharacter.WeeklyRemainPlayCount);
            var window = ClearTheTrigger(play);
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
            Assert.Equal(30, window.m_stageExp);
            Assert.Equal(300, window.m_stageGold);
            Assert.Equal(3, Essences(window));
            ConfirmTheResult(window);
            Assert.Equal("1 /", TheWeeklyWindow().labelWeeklyEntranceCount.text);
        }

        // The weekly stage's seven plays of the day spent (entered and given up): an eighth start is refused, and the window says
        // so (result 2061, text 232); the window's reset button and its confirmation give them back for 50 gems (DefaultValue 1000009).
        [Fact]
        public void ThePlayerResetsTheWeeklyPlaysOfTheDay()
        {
            ANewPlayerOfLevel(25);
            for (int i = 0; i < 7; i++)
            {
                var days = TheWeeklyWindow();
                days.OnClickSelectStage(days.m_WeeklyStageList[0].gameObject);
                StartFromThePopup();
                TheStageStarts();
                GiveUp();
            }
            var weekly = TheWeeklyWindow();
            Assert.Equal("7 /", weekly.labelWeeklyEntranceCount.text);
            weekly.OnClickSelectStage(weekly.m_WeeklyStageList[0].gameObject);
            StartFromThePopup();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232), EodUISystemMessage.Get.messageLabel.text);
            Answer();
            weekly.OnClickInitializeEntranceCount();
            weekly.OnClickEntranceGountInitOK();
            Assert.True(RunUntil(() => weekly.labelWeeklyEntranceCount.text == "0 /"));
            Assert.Equal(1, (int)EodDataManager.Get.SelectedCharacter.WeeklyResetCount);
            Assert.Equal(950, EodDataManager.Get.GameCashMoney);
        }

        // A new character (level 1) presses the town map's weekly button: below its level the map says the weekly stage opens at
        // level 10 (its rows' recommended level, as the map checks it), and the hero stays.
        [Fact]
        public void TheWeeklyEntranceSaysTheStageAsksForALevel()
        {
            entered = -1;
            IntoTheLobby();
            ThroughTheTownMap<EodUIBase>(map => map.OnClickDailyDungeon());
            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Equal("주간 던전은 10레벨부터 입장할 수 있습니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        EodUIRiftStageSelect TheRiftWindow()
        {
            return ThroughTheTownMap<EodUIRiftStageSelect>(map => map.OnClickRandomDungeon(), "RiftDungeon");
        }

        // The rift waypoint's entrance opens the rift window at the grade of the character's level (its plays of the day asked of
        // the server); its start: the server takes a play and the entry cost and hands out the wave's number, and the game-play
        // scene runs the rift. Fought through its five waves: the player steps into the trigger, each wave's twenty monsters come
        // and fall under the held attack button, the server hands out the next wave's number, the trigger is armed again; after
        // the last the result brings the fifth wave back, and the result window shows the wave's row's experience and gold and its
        // RiftStageReward row's 4 essences.
        [Fact]
        public void ThePlayerFightsTheRiftsFiveWavesToItsResult()
        {
            ANewPlayerOfLevel(25);
            var rift = TheRiftWindow();
            Assert.Equal(501, rift.SelectStageCode); // wave level 1: (1 + (25 - 19) * 50) / 2000 * 5 rounded up, DefaultValue 1000001 and 1000002
            rift.OnClickStartStage();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eRiftStage, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(2, (int)EodDataManager.Get.SelectedCharacter.RiftRemainPlayCount); // 3 a day (DefaultValue 1007003)
            Assert.NotEqual(0u, EodDataManager.Get.m_nowRiftDungeonWaveAuthNumber);
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            for (int wave = 1; wave <= 5; wave++)
            {
                EodTriggerChecker checker = null;
                Assert.True(RunUntil(() => (checker = Object.FindObjectOfType<EodTriggerChecker>()) != null, 8000));
                play.GetMyEntity().Position = checker.transform.position + Vector3.left * 3f;
                Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) > 0, 200));
                buttons.OnPressedBaseAttackButton();
                Assert.True(RunUntil(() => play.GetAddWave() == wave, 20000));
                buttons.OnReleaseBaseAttackButton();
            }
            EodUIStageClearResult window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIStageClearResult>("StageClearResult")) != null && window.Visible, 8000));
            Assert.Equal(40, window.m_stageExp);
            Assert.Equal(400, window.m_stageGold);
            Assert.Equal(4, Essences(window));
        }

        // The rift's three plays of the day spent (entered and given up): the window's reset button and its confirmation give them
        // back for 50 gems (DefaultValue 1000010) and the reset's 5 rift stones (1014010 for each 1014009 resets).
        [Fact]
        public void ThePlayerResetsTheRiftsPlaysOfTheDay()
        {
            ANewPlayerOfLevel(25);
            for (int i = 0; i < 3; i++)
            {
                TheRiftWindow().OnClickStartStage();
                TheStageStarts();
                GiveUp();
            }
            var rift = TheRiftWindow();
            Assert.Equal(0, (int)EodDataManager.Get.SelectedCharacter.RiftRemainPlayCount);
            rift.OnClickInitialize();
            rift.OnClickInitEntranceCountOk();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.RiftRemainPlayCount == 3));
            Assert.Equal(950, EodDataManager.Get.GameCashMoney);
            Assert.Equal(5, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone));
        }

        // The rift at each band of levels from 25 to 50, the level set on the lobby's developer panel (its level slider applied): the
        // rift window picks the first wave of the band's grade (guardian level 1), levels 25-26 the first grade (waves 1-5, RiftStage
        // 501-505), 27-34 the second (506-510), 35-42 the third, 43-50 the fourth; at level 50 the rift starts at the fourth grade's
        // first wave, 16.
        [Fact]
        public void TheRiftOpensTheGradeOfEachLevelBand()
        {
            ANewPlayerOfLevel(25);
            foreach (var band in new[] { new[] { 26, 501 }, new[] { 27, 506 }, new[] { 34, 506 }, new[] { 35, 511 }, new[] { 43, 516 }, new[] { 50, 516 } })
            {
                IntoTheLobby();
                var cheat = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
                cheat.OnClickCheatWindow();
                var panel = cheat.GetComponentInChildren<EodUICheatCharacter>(true);
                panel.characterLevelSlider.value = (band[0] - 0.5f) / 49f;
                panel.OnSliderCharacterLevel();
                panel.OnClickCharacterLevelApply();
                Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.Level == band[0]));
                cheat.OnClickClose();
                Assert.Equal(band[1], TheRiftWindow().SelectStageCode);
            }
            TheRiftWindow().OnClickStartStage();
            var stage = TheStageStarts().GetStage();
            Assert.Equal(new[] { 516, 4, 16 }, new[] { stage.GetGeneralTypeCode(), stage.GetActNumber(), stage.GetStageNumberInAct() });
        }

        // A new character (level 1) presses the town map's rift button: the rift asks for level 25, and the map says so.
        [Fact]
        public void TheRiftEntranceSaysTheRiftAsksForALevel()
        {
            entered = -1;
            IntoTheLobby();
            ThroughTheTownMap<EodUIBase>(map => map.OnClickRandomDungeon());
            Assert.Equal("균열 던전은 25레벨부터 입장할 수 있습니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        // The transcendence window at the transcendence waypoint, walked to from the town map.
        EodUITranscendentStageSelect TheTranscendenceWindow()
        {
            return ThroughTheTownMap<EodUITranscendentStageSelect>(map => map.OnClickTranscendentDungeon(), "TranscendentDungeon");
        }

        // The transcendence waypoint's entrance opens the transcendence window (its record asked of the server), its grades listed
        // from the table; playing alone takes the grade's rift stone (made on the developer's path), and the game-play scene runs
        // the transcendence. Fought to its result: the trigger's monster killed fills the monster gauge (the row's
        // bossSpawnHpAmount), the boss comes (BossAppear), its life bar tops the screen while it is hit, and it falls; the first
        // clear gives the row's first reward, a guardian stone (its reward pop-up), and the upgrade pop-up upgrades it at the
        // GDStoneUpgrade row's rate (EnhanceGuardianStone); then the result window shows the row's 50 experience and 500 gold and
        // its TranscendentStageReward row's 5 essences.
        [Fact]
        public void ThePlayerFightsTheTranscendencesBossGetsAGuardianStoneAndUpgradesIt()
        {
            ANewPlayerOfLevel(25);
            MadeGoods("균열의 돌", 1);
            var transcendence = TheTranscendenceWindow();
            Assert.Single(transcendence.m_TranscendentStageGradeManager.m_TranscendentStageSlotList);
            transcendence.OnClickStartStage();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendence, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone));
            FightTheTrigger(play);
            var bar = Unit<EodUIBossMonsterMainInfo>("BossMonsterMainInfo"); // shown as the boss was hit, its life followed down to 0
            Assert.Equal(0f, bar.m_SliderBossGage.value);
            Assert.False(bar.Visible); // gone with the boss
            Assert.Null(bar.Owner);
            Assert.Equal(100f, play.MonsterGage); // the gauge filled: the boss came
            EodUIGuardianStoneUpgradePopup upgrade = null;
            Assert.True(RunUntil(() => (upgrade = Unit<EodUIGuardianStoneUpgradePopup>("GuardianStoneUpgradePopup")) != null && upgrade.Visible, 8000));
            var stone = EodDataManager.Get.SelectedCharacter.FindGuardianStone(170101001);
            Assert.Equal(0, (int)stone.EnhanceLevel);
            upgrade.m_guardianStoneUpgradeSlot.Single().OnClickGuardianStone();
            upgrade.OnClickGuardianStoneUpgrade();
            Assert.True(RunUntil(() => stone.EnhanceLevel == 1));
            upgrade.ClosePopup();
            var window = TheResultWindow();
            Assert.Equal(50, window.m_stageExp);
            Assert.Equal(500, window.m_stageGold);
            Assert.Equal(5, Essences(window));
        }

        // A guardian stone at the upgrade's last step: made on the developer's panel (its level slider) at level 5, five above what the
        // transcendence's grade 1 upgrades (the GDStoneUpgrade row of the difference -5 and beyond, 0%), it is offered after the
        // transcendence's clear; its upgrade is answered, and the stone stays at its level.
        [Fact]
        public void AGuardianStoneAtTheLastUpgradeStepKeepsItsLevel()
        {
            ANewPlayerOfLevel(25);
            MadeGoods("균열의 돌", 1);
            var panel = TheDevelopersPanelOn("수호석");
            panel.itemEnhanceSlider.value = 5 / 200f;
            panel.OnClickEnhaceSlider();
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.FindGuardianStone(170101001) != null));
            panel.OnClickClose();
            var stone = EodDataManager.Get.SelectedCharacter.FindGuardianStone(170101001);
            Assert.Equal(5, (int)stone.EnhanceLevel);
            TheTranscendenceWindow().OnClickStartStage();
            FightTheTrigger(TheStageStarts());
            EodUIGuardianStoneUpgradePopup upgrade = null;
            Assert.True(RunUntil(() => (upgrade = Unit<EodUIGuardianStoneUpgradePopup>("GuardianStoneUpgradePopup")) != null && upgrade.Visible, 8000));
            upgrade.m_guardianStoneUpgradeSlot.Single().OnClickGuardianStone();
            Assert.Equal(0f, upgrade.GetGuardianStoneUpgradeRateValue((int)stone.EnhanceLevel, upgrade.m_nowPalyStageGrade));
            upgrade.OnClickGuardianStoneUpgrade();
            Assert.True(RunUntil(() => upgrade.m_nowGuardianStoneUpgradeCount == 1));
            Assert.Equal(5, (int)stone.EnhanceLevel);
        }

        // The transcendence played alone, its boss felled past the row's 300 s (the player waiting outside the trigger, the player
        // loop at a frame a game second): the clear counts as a loss, the server gives no reward, and the result window says so
        // (text 376).
        [Fact]
        public void ATranscendenceClearedPastItsTimeGivesNoReward()
        {
            ANewPlayerOfLevel(25);
            MadeGoods("균열의 돌", 1);
            TheTranscendenceWindow().OnClickStartStage();
            EodUIStageClearResult window;
            Time.captureFramerate = 10; // the load's, the fight's and the result's frames
            try
            {
                var play = TheStageStarts();
                Time.captureFramerate = 1;
                Assert.True(RunUntil(() => play.GamePlayTime >= 300f, 400));
                Time.captureFramerate = 10;
                FightTheTrigger(play);
                window = TheResultWindow();
            }
            finally { Time.captureFramerate = 0; }
            Assert.Equal("제한 시간이 지나 보상을 받지 못했습니다.", window.m_labelResultRewardFail.text);
            Assert.Equal(new[] { 0, 0 }, new[] { window.m_stageExp, window.m_RewardItemList.Count });
        }

        // Playing the transcendence alone without a rift stone: the window says the stones are too few.
        [Fact]
        public void TheTranscendenceSaysRiftStonesAreTooFew()
        {
            ANewPlayerOfLevel(25);
            var transcendence = TheTranscendenceWindow();
            transcendence.OnClickStartStage();
            Assert.Equal("균열의 돌이 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        // The transcendence played alone, fallen twice under the trigger's monster (the player's life set low each time, the player
        // loop at ten frames a game second): the mini info's revive wait starts at 0 s, so the first fall revives free at once, and
        // the second waits 5 s with the paid revive open (its price DefaultValue 1014004, 1080 gems).
        EodUICharMiniInfo FallenTwiceInTheTranscendence(out EodEntity me)
        {
            MadeGoods("균열의 돌", 1);
            TheTranscendenceWindow().OnClickStartStage();
            var play = TheStageStarts();
            IntoTheTrigger(play);
            var mini = Unit<EodUICharMiniInfo>("CharacterMiniInfo");
            var fallen = me = play.GetMyEntity();
            Time.captureFramerate = 10;
            try
            {
                fallen.GetCombateAblility().Life = 1;
                Assert.True(RunUntil(() => fallen.IsDead));
                Assert.True(RunUntil(() => !fallen.IsDead, 30)); // the free revive once the wait of 0 s has run out
                fallen.GetCombateAblility().Life = 1;
                Assert.True(RunUntil(() => fallen.IsDead && mini.m_Revive.activeSelf));
            }
            finally { Time.captureFramerate = 0; }
            Assert.Equal("부활 횟수 2", mini.label_ReviveCount.text);
            Assert.False(mini.m_ReviveBlock.activeSelf);
            Assert.Equal("1080", mini.m_labelImmedialtlyRevivePrice.text);
            return mini;
        }

        // The player with 2000 gems (made on the developer's path) falls twice in the transcendence; the mini info's paid revive
        // asks the server (ReviveInStageTranscendence), which takes the 1080 gems and counts the revive: the player stands again.
        [Fact]
        public void TheTranscendencesFallenPlayerRevivesForGems()
        {
            ANewPlayerOfLevel(25);
            MadeGoods("보석", 2000);
            var mini = FallenTwiceInTheTranscendence(out var me);
            mini.OnClickImmediatlyRevive();
            Assert.True(RunUntil(() => !me.IsDead));
            Assert.True(mini.slider_Revive.value > 0f); // before the wait ran out
            Assert.Equal(me.GetCombateAblility().LifeMax, me.GetCombateAblility().Life);
            Assert.Equal(920, EodDataManager.Get.GameCashMoney);
            Assert.Equal(920, Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => Mine(r)).player.moneyGameCash);
            Assert.Equal(1, Ask(Ev<GetStageTranscendenceAccomplishmentEvent>(GetStageTranscendenceAccomplishment.ProtocolCode), r => { Mine(r); r.stageGrade = 1; })
                .accomplishment.reviveInstantlyCount);
        }

        // A new player's 1000 gems fall short of the paid revive: its button sends nothing, and the player revives free when the
        // wait has run out.
        [Fact]
        public void TheTranscendencesPaidReviveWantsMoreGems()
        {
            ANewPlayerOfLevel(25);
            var mini = FallenTwiceInTheTranscendence(out var me);
            var revive = Ev<ReviveInStageTranscendenceEvent>(ReviveInStageTranscendence.ProtocolCode);
            revive.OnComplete = null;
            mini.OnClickImmediatlyRevive();
            Assert.Null(revive.OnComplete);
            Assert.True(me.IsDead);
            Assert.True(RunUntil(() => !me.IsDead));
            Assert.Equal(1000, EodDataManager.Get.GameCashMoney);
        }

        // Another player of level 30 (made, raised by the level cheat) who asks the player to be friends; the player accepts.
        string AFriendOfLevel30()
        {
            var other = AnotherPlayer();
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = other.authenticationNumber);
            Ask(Ev<CheatSetupCharacterLevelEvent>(eProtocolCode.CheatSetupCharacterLevel), r => { r.authenticationNumber = other.authenticationNumber;
                r.characterId = data.playerCharacters[0].basicInfo.characterId; r.characterLevel = 30; });
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other.authenticationNumber; r.nickname = EodDataManager.Get.Nickname; });
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { Mine(r); r.friendUserId = data.player.userId; });
            return other.nickname;
        }

        // The guardian raid window at the raid waypoint, walked to from the town map.
        EodUIGuardianRaidStageSelect TheRaidWindow()
        {
            return ThroughTheTownMap<EodUIGuardianRaidStageSelect>(map => map.OnClickRaidDungeon(), "GuardianRaidStageSelect");
        }

        // The raid waypoint's entrance opens the guardian raid window at its first grade (the day's plays asked of the server); its
        // team button lists the player's friends (the party squad), the friend is picked and the start takes the day's play: the
        // game-play scene runs the raid with the friend beside the player and the raid's boss, fought to the result.
        [Fact]
        public void ThePlayerClearsTheGuardianRaidWithAFriend()
        {
            ANewPlayerOfLevel(30);
            string friend = AFriendOfLevel30();
            var raid = TheRaidWindow();
            Assert.Equal(701, raid.GeneralTypeCode);
            raid.OnClickTeamSelect();
            var team = Unit<EodUIGuardianRaidTeamSelectPopup>("GuardianRaidTeamSelectPopup");
            Assert.True(RunUntil(() => team.m_listGuardianRaidTeam.Count == 1));
            Assert.Equal(friend, team.m_listGuardianRaidTeam[0].m_userData.player.nickname);
            team.m_listGuardianRaidTeam[0].OnClickUserSelect();
            team.OnClickGameStart();
            var play = TheStageStarts();
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuardianRaid, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(0, (int)EodDataManager.Get.SelectedCharacter.GuardianRaidRemainPlayCount); // 1 a day (DefaultValue 1007004)
            Assert.Equal(2, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Blue, EClassKind.Player));
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 1, 300)); // the boss

            // The raid's boss, played from its start, falls under the held attack button: the result gives the row's experience and
            // gold and its GuardianRaidReward row's 6 essences, which the result window shows.
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            buttons.OnPressedBaseAttackButton();
            var window = TheResultWindow();
            buttons.OnReleaseBaseAttackButton();
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
            Assert.Equal(60, window.m_stageExp);
            Assert.Equal(600, window.m_stageGold);
            Assert.Equal(6, Essences(window));
        }

        // The raid's one play of the day spent (alone, given up): the team pop-up's start says no play is left; the raid window's
        // reset button and its confirmation give it back for 50 gems (DefaultValue 1000015).
        [Fact]
        public void ThePlayerResetsTheGuardianRaidsPlayOfTheDay()
        {
            ANewPlayerOfLevel(30);
            TheRaidWindow().OnClickTeamSelect();
            Unit<EodUIGuardianRaidTeamSelectPopup>("GuardianRaidTeamSelectPopup").OnClickGameStart();
            TheStageStarts();
            GiveUp();
            var raid = TheRaidWindow();
            raid.OnClickTeamSelect();
            Unit<EodUIGuardianRaidTeamSelectPopup>("GuardianRaidTeamSelectPopup").OnClickGameStart();
            Assert.Equal("오늘 입장할 수 있는 횟수를 모두 사용했습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState();
            EodStateManager.Get.OutState();
            raid.OnClickInitEntranceCount();
            raid.OnClickInitEntranceCountOk();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.GuardianRaidRemainPlayCount == 1));
            Assert.Equal(950, EodDataManager.Get.GameCashMoney);
        }

        // A friend below the raid's level 30 picked in the team pop-up: the slot says the raid asks for that level.
        [Fact]
        public void TheRaidsTeamSaysAFriendIsBelowItsLevel()
        {
            ANewPlayerOfLevel(30);
            var other = AnotherPlayer();
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other.authenticationNumber; r.nickname = EodDataManager.Get.Nickname; });
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { Mine(r); r.friendUserId = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), q => q.authenticationNumber = other.authenticationNumber).player.userId; });
            TheRaidWindow().OnClickTeamSelect();
            var team = Unit<EodUIGuardianRaidTeamSelectPopup>("GuardianRaidTeamSelectPopup");
            Assert.True(RunUntil(() => team.m_listGuardianRaidTeam.Count == 1));
            team.m_listGuardianRaidTeam[0].OnClickUserSelect();
            Assert.Equal("30레벨 이상의 친구만 함께할 수 있습니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Empty(team.m_listSelectPartyMemberData);
        }

        // The raid started alone (a friend beside the player fights the boss down first) and played by hand (the auto-play button
        // cycled back to the hand) until the boss stands; the player, its life lowered to 1 as a setup, is bitten by the boss and
        // falls: the revive window opens.
        EodUIStageRevival FallInTheRaid()
        {
            TheRaidWindow().OnClickTeamSelect();
            Unit<EodUIGuardianRaidTeamSelectPopup>("GuardianRaidTeamSelectPopup").OnClickGameStart();
            var me = TheStageStarts().GetMyEntity();
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            buttons.OnClickBtnHandAttack();
            buttons.OnClickBtnAutoAttack();
            buttons.OnClickBtnAutoSkill();
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 1, 300)); // the boss
            me.GetCombateAblility().Life = 1;
            EodUIStageRevival revival = null;
            Assert.True(RunUntil(() => (revival = Unit<EodUIStageRevival>("StageRevival")) != null && revival.Visible));
            Assert.True(me.IsDead);
            return revival;
        }

        // Fallen in the raid with 2080 gems (the developer's goods panel), the revive window asks the raid's 1080 (DefaultValue
        // 1014005); paid (ReviveInStageGuardianRaid, the server takes them and counts the revive), the player stands again with
        // full life.
        [Fact]
        public void TheFallenPlayerRevivesInTheRaidForGems()
        {
            ANewPlayerOfLevel(30);
            MadeGoods("보석", 2080);
            var revival = FallInTheRaid();
            Assert.Equal("1080", revival.labelRevivalCost.text);
            Assert.Equal("2,080", revival.labelPossessGemAmount.text);
            revival.OnClickRevival();
            var me = EodEntityManager.Get.MyEntity;
            Assert.True(RunUntil(() => !revival.Visible && !me.IsDead));
            Assert.Equal(me.GetCombateAblility().LifeMax, me.GetCombateAblility().Life);
            Assert.Equal(1000, EodDataManager.Get.GameCashMoney);
            Assert.Equal(1000, PlayerData().player.moneyGameCash);
        }

        // Fallen in the raid, a new player's 1000 gems are fewer than the revive's 1080: the window says so and sends nothing.
        [Fact]
        public void TheRaidsReviveSaysGemsAreTooFew()
        {
            ANewPlayerOfLevel(30);
            FallInTheRaid().OnClickRevival();
            Assert.Equal("보석이(가) 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.True(EodEntityManager.Get.MyEntity.IsDead);
        }

        // The transcendence window's continuous battle: its pop-up offers the stored or the worn guardian stones for the runs' upgrades;
        // worn ones, with none worn, are refused with its message and the stored ones stay chosen. Its start takes the grade's rift
        // stone and runs the transcendence with the run counter over it; the counter's stop button, agreed, ends the runs.
        [Fact]
        public void TheTranscendencesContinuousBattleStartsAndStops()
        {
            ANewPlayerOfLevel(25);
            MadeGoods("균열의 돌", 1);
            TheTranscendenceWindow().OnClickContinuousBattle();
            var popup = Unit<EodUITranscendenceContinuousBattle>("TranscendenceContinuousBattle");
            Assert.True(popup.Visible);
            Assert.Equal(eStatePosition.TranscendenceContinuousBattle, EodStateManager.Get.GetNowState());
            Assert.True(popup.toggleHoldGuardianStone.value);
            popup.toggleEquippedGuardianStone.value = true; // the toggle pressed
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(394), EodUISystemMessage.Get.messageLabel.text);
            Answer();
            Assert.True(popup.toggleHoldGuardianStone.value);
            Assert.False(popup.toggleEquippedGuardianStone.value);

            popup.OnClickGameStart();
            TheStageStarts();
            EodUIContinuousBattle counter = null;
            Assert.True(RunUntil(() => (counter = Unit<EodUIContinuousBattle>("ContinuousBattle")) != null && counter.Visible));
            Assert.Equal("1회 진행중", counter.labelBattleCount.text);
            Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendence, EodSceneManager.Get.m_eInGameMode);
            Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState));
            counter.OnClickBattlePause();
            Answer();
            Answer(); // the run under way goes on by hand
            Assert.False(EodContinuousBattleManager.Get.IsContinuousBattle);
            Assert.Null(Unit<EodUIContinuousBattle>("ContinuousBattle"));
        }
    }
}
