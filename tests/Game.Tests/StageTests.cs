using System.Linq;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class StageTests : RunningClient
    {
        // The town map's dungeon button walks the hero to the dungeon's waypoint, which opens the normal stage select (the act's
        // records asked of the server); the first stage's information window.
        EodUIStageInformationPopup TheFirstStagesInformation()
        {
            IntoTheLobby();
            var select = ThroughTheTownMap<EodUIStageSelect>(map => map.OnClickDungeon(), "StageSelect");
            Assert.Equal(eStatePosition.NormalStageWindow, EodStateManager.Get.GetNowState());

            select.OnClickStageItem(select.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.True(popup.Visible);
            return popup;
        }

        // The first stage's information window starts it, and the game-play scene runs until the game starts.
        EodSceneGamePlay IntoTheFirstStage(out EnterStageNormal.Response answer)
        {
            var popup = TheFirstStagesInformation();
            new EventDelegate(popup, "OnClickStart").Execute();
            var enter = EodNetworkManager.Get.GetEventHandlerTest<EnterStageNormalEvent>(eProtocolCode.EnterStageNormal);
            EnterStageNormal.Response entered = null;
            var selects = enter.OnComplete;
            enter.OnComplete = (result, response) => { Assert.Equal(0, result); entered = response; selects(result, response); };

            EodSceneGamePlay play = null;
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
            answer = entered;
            return play;
        }

        // The player's hand: the joystick pushed up (the mouse held above its centre, pressed on its space) walks the player ahead
        // into the map's trigger, whose monster appears.
        void WalkIntoTheTrigger(EodSceneGamePlay play)
        {
            Assert.True(RunUntil(() => Object.FindObjectOfType<EodTriggerChecker>() != null)); // turned on after the start
            var joystick = Unit<EodUIInputVirtualJoystick>("JoyStick").guiVirtualJoystick;
            var centre = joystick.transform.localPosition / EodUIManager.Get.ScreenResolutionRatio + new Vector3(Screen.width / 2, Screen.height / 2);
            Input.HoldMouseButton(0, centre + Vector3.up * 40);
            joystick.OnEventTouchOnJoystickSpace();
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null));
            Input.ReleaseMouseButton();
            Assert.Equal(1, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red));
        }

        // The attack button held until the trigger's monster, which fights back, is dead.
        void Fight()
        {
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            buttons.OnPressedBaseAttackButton();
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 0));
            buttons.OnReleaseBaseAttackButton();
        }

        // The player stands in the monster's reach until fallen (the player loop at ten frames a game second, so that its fifty
        // hits come soon); the revive window opens.
        EodUIStageRevival Fall(EodEntity me)
        {
            Time.captureFramerate = 10;
            EodUIStageRevival revival = null;
            try { Assert.True(RunUntil(() => (revival = Unit<EodUIStageRevival>("StageRevival")) != null && revival.Visible)); }
            finally { Time.captureFramerate = 0; }
            Assert.True(me.IsDead);
            return revival;
        }

        // A guardian stone made on the developer's panel (level 0) and worn from the lobby's jewelry box: its row's slot on the
        // guardian stone tab selected, the info window's registry slot pressed.
        void WearAGuardianStone(string name, int code, int row, int slot)
        {
            var panel = TheDevelopersPanelOn(name);
            panel.itemEnhanceSlider.value = 0;
            panel.OnClickEnhaceSlider();
            panel.OnClickItemCreate();
            var character = EodDataManager.Get.SelectedCharacter;
            Assert.True(RunUntil(() => character.FindGuardianStone(code) != null));
            panel.OnClickClose();
            Unit<EodUILobby>("Lobby").OnClickJewelryBox();
            Unit<EodUIJewelryBoxWindow>("JewelryBoxWindow").m_tolgleGuardianStoneTab.value = true; // the tab pressed
            Unit<EodUIGuardianStoneItemListPopup>("GuardianStoneItemListPopup").m_guardianStoneItemSlot[row].OnClickItemSlot();
            Unit<EodUISelectGuardianStoneInfoPopup>("SelectGuardianStoneInfoPopup").m_guardianStoneRegistrySlotList[slot].OnClickGuardianStoneRegistrySlot();
            Assert.True(RunUntil(() => character.FindGuardianStone(code).SlotIndex == slot));
        }

        // A new player wears two guardian stones and plays the first stage: the shield stone (GuardianStone row 170101001, Suspend)
        // gives a shield of 10% of the player's life every 5 s, which takes the trigger's monster's first hit, and the protection
        // stone's (170114001, Protect) defence rises when the monster hits the player above half life, its buff shown on the mini
        // info (a BuffSlot of its ability type).
        [Fact]
        public void TwoWornGuardianStonesWorkInTheFirstStage()
        {
            entered = -1; // a new player, whose stones no other test sees
            IntoTheLobby();
            WearAGuardianStone("수호석", 170101001, 0, 0);
            WearAGuardianStone("보호의 수호석", 170114001, 13, 1);
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            var ability = me.GetCombateAblility();
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => me.ShieldValue > 0)); }
            finally { Time.captureFramerate = 0; }
            Assert.Equal(ability.LifeMax * 0.1f, me.ShieldValue, 1);

            WalkIntoTheTrigger(play);
            var mini = Unit<EodUICharMiniInfo>("CharacterMiniInfo");
            EodUIBuffSlot buff = null;
            Assert.True(RunUntil(() => (buff = mini.m_UItable.GetComponentInChildren<EodUIBuffSlot>()) != null));
            Assert.Equal((int)eGuardianStoneType.DefenseUpPerHpRate, buff.GetBuffIndex());
            Assert.InRange(ability.GetSumAbility(EOptionBase.DfsPow_Factor), 0.01f, 1f); // the row's 20% as a factor, for its 5 s (not 5 for 0.2 s)
            Assert.True(me.ShieldValue < ability.LifeMax * 0.1f); // the hit taken by the shield,
            Assert.Equal(ability.LifeMax, ability.Life); // not by the life
            entered = -1;
        }

        // The map's trigger fires when the player's collider (the model's, from the Prefab and Character rows) enters its box:
        // the stand-in's fixed step sends OnTriggerEnter, the trigger plays and its monster group appears. A ray from above
        // the player's start (the map's teleport check) meets no trigger, so nothing fires before.
        [Fact]
        public void TheMapsTriggerFiresWhenThePlayerEntersIt()
        {
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            EodTriggerChecker checker = null;
            Assert.True(RunUntil(() => (checker = Object.FindObjectOfType<EodTriggerChecker>()) != null)); // turned on after the start
            play.GetMap().CheckPlayerTeleport(me.Position);
            RunUntil(() => false, 10);
            Assert.Null(play.GetMap().PlayTrigger);
            Assert.Equal(0, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red));

            me.Position = checker.transform.position + Vector3.left * 3f; // inside the box's edge
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null, 3));
            Assert.Same(checker.OwnerTrigger, play.GetMap().PlayTrigger);
            Assert.Equal(EodTrigger.E_TriggerState.e_Playing, checker.OwnerTrigger.UsedState);
            Assert.False(checker.gameObject.activeSelf); // entered once
            Assert.Equal(1, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red));
        }

        // The entry: the server takes one of the character's admissions and hands out the number the result must bring back; the
        // game-play scene loads the stage's map and the player. The player walks into the trigger with the game's input, the monster
        // it spawns fights (the player is hurt) and dies under the player's attacks; the last kill starts the clear, which ends
        // cleared and sends the result with the entry's number; the server gives the Stage row's experience and gold and the axe and
        // the sweep tickets of its StageReward rows, and keeps them; the clear effect, then the result window shows them; its
        // confirm button takes the player back to the lobby. The player's hits in a row show the combo counter.
        [Fact]
        public void ThePlayerClearsTheFirstStageAndItsResultShowsTheRewards()
        {
            IntoTheLobby();
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == EodDataManager.Get.SelectedCharacter.CharacterID).worthCore.admission;
            var play = IntoTheFirstStage(out var entry);
            Assert.Equal(101, entry.stageCode);
            Assert.Equal(admission - 1, entry.admission);
            Assert.NotEqual(0UL, entry.stageAuthNumber);
            Assert.Equal(101, Stage.Singleton.GetGeneralTypeCode());
            Assert.Equal("Stage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); // the map row's file name
            var me = play.GetMyEntity();
            Assert.Same(me, EodEntityManager.Get.MyEntity);
            Assert.Equal(1, EodDataManager.Get.SelectedCharacter.StageNormalInfoData.lastPlayedActNormal);
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            long experience = character.Experience;
            var send = Ev<StageResultNormalEvent>(eProtocolCode.StageResultNormal);
            WalkIntoTheTrigger(play);
            Fight();
            var combo = Unit<EodUIComboHit>("ComboHit"); // the hits in a row, from the second on
            Assert.True(combo.gameObject.activeSelf);
            Assert.True(int.Parse(combo.textLabel.text) >= 2);
            Assert.True(me.GetCombateAblility().Life < me.GetCombateAblility().LifeMax);
            Assert.False(me.IsDead);
            StageResultNormal.Response answer = null;
            Assert.True(RunUntil(() => send.OnComplete != null));
            var shown = send.OnComplete;
            send.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shown(result, response); };
            Assert.True(RunUntil(() => answer != null));
            Assert.Equal(eStageClearState.eCleared, play.eStageClearState);
            Assert.True(play.GetMap().PlayTrigger.IsTriggerCompleted);
            Assert.True(Unit<EodUIStageClearFX>("StageClearFX").Visible);

            EodUIStageClearResult window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIStageClearResult>("StageClearResult")) != null && window.Visible));
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
            Assert.Equal(10, window.m_stageExp);
            Assert.Equal(100, window.m_stageGold);
            Assert.Equal(new[] { 151101001, 160010001 }, window.m_RewardItemList.Select(i => (int)i.GeneralTypeCode)); // the axe, five sweep tickets
            Assert.Equal(5, window.m_RewardItemList[1].Count);
            Assert.Equal(gold + 100, character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(experience + 10, (long)character.Experience);
            Assert.Equal(151101001, answer.rewardEquipments.Single().itemCode);

            Assert.True(RunUntil(() => window.m_BtnGotoTown.GetComponent<BoxCollider>().enabled)); // after the result's count-up
            window.OnClickConfirm();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodStateManager.Get.GetNowState() == eStatePosition.Lobby));

            // The clear opened the act's next stage: the stage select shows 1-2 unlocked.
            TheFirstStagesInformation();
            var next = Unit<EodUIStageSelect>("StageSelect").m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[1].GetComponent<EodUIStageMapItem>();
            Assert.Equal("1-2", next.labelStageNo.text);
            Assert.False(next.stageLockSprite.gameObject.activeSelf);
        }

        // A new player's act 1 won up to its ninth stage (entered and won through the game server's requests, as a setup) and the lobby
        // entered again from the character window: the stage select shows 1-10 open, the act's last (ten stages an act), played to its
        // clear, the tenth 10 experience that takes the character to level 2; back in the lobby the admission counter shows the 10 left of
        // level 2's 21 (PlayerLevelExperience keySave). The clear opened act 2: the next-act button shows it, its first stage open; its
        // information window shows the Stage row's entry cost, 2, which its start takes on the server; the level-2 player has that
        // level's life (PlayerBaseStatus, 540).
        [Fact]
        public void ClearingTheActsLastStageOpensTheNextActWhoseStageTakesItsCost()
        {
            entered = -1;
            IntoTheLobby();
            ulong id = EodDataManager.Get.SelectedCharacter.CharacterID;
            for (int stage = 101; stage < 110; stage++)
            {
                var won = Ask(Ev<EnterStageNormalEvent>(eProtocolCode.EnterStageNormal), r => { r.authenticationNumber = MyAuthenticationNumber(); r.characterId = id; r.stageCode = stage; });
                Ask(Ev<StageResultNormalEvent>(eProtocolCode.StageResultNormal), r => { r.authenticationNumber = MyAuthenticationNumber(); r.characterId = id; r.stageCode = stage;
                    r.stageAuthNumber = won.stageAuthNumber; r.stageResult = (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win; r.playSeconds = 30; });
            }
            BackKeyAndOk<EodSceneCharacterSelect>();
            Unit<EodUICharacterSelect>("SelectCharacter").OnStartGamePlay();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")
                && EodSceneManager.Get.GetEntryCostCount() > 0)); // the lobby's playing-state check answered

            TheFirstStagesInformation();
            EodStateManager.Get.OutState(); // the information window closed, the stage select under it
            var select = Unit<EodUIStageSelect>("StageSelect");
            select.OnClickStageItem(select.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[9]);
            new EventDelegate(Unit<EodUIStageInformationPopup>("StageInformationPopup"), "OnClickStart").Execute();
            EodSceneGamePlay play = null;
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
            Assert.Equal(110, Stage.Singleton.GetGeneralTypeCode());
            WalkIntoTheTrigger(play);
            Fight();
            EodUIStageClearResult result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUIStageClearResult>("StageClearResult")) != null && result.Visible && result.m_BtnGotoTown.GetComponent<BoxCollider>().enabled));
            Assert.Equal(2, (int)EodDataManager.Get.SelectedCharacter.Level);
            result.OnClickConfirm();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodStateManager.Get.GetNowState() == eStatePosition.Lobby && Unit<EodUILobby>("Lobby") != null));
            Assert.Equal("10/21", Unit<EodUILobby>("Lobby").labelAdmissionTicket.text);

            TheFirstStagesInformation();
            EodStateManager.Get.OutState();
            select = Unit<EodUIStageSelect>("StageSelect");
            select.OnClickNextAct();
            Assert.True(RunUntil(() => select.m_ObjActList[1].ActObject.activeSelf && !select.m_ObjActList[0].ActObject.activeSelf));
            var first = select.m_ObjActList[1].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0];
            Assert.Equal("2-1", first.GetComponent<EodUIStageMapItem>().labelStageNo.text);
            Assert.False(first.GetComponent<EodUIStageMapItem>().stageLockSprite.gameObject.activeSelf);
            select.OnClickStageItem(first);
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.Equal("-2", popup.m_LabelEntryCost.text);
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == id).worthCore.admission;
            var enter = Ev<EnterStageNormalEvent>(eProtocolCode.EnterStageNormal);
            EnterStageNormal.Response entry = null;
            new EventDelegate(popup, "OnClickStart").Execute();
            var enters = enter.OnComplete;
            enter.OnComplete = (r, response) => { Assert.Equal(0, r); entry = response; enters(r, response); };
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
            Assert.Equal(new[] { 201, admission - 2 }, new[] { entry.stageCode, entry.admission });
            Assert.Equal(540f, play.GetMyEntity().GetCombateAblility().LifeMax);
        }

        // The player falls; the revive window offers a revive for the DefaultValue row's 600 gems; paid (the server takes them), the
        // player stands again with full life and the stage goes on: the revived player fights the monster down, the stage is cleared.
        [Fact]
        public void TheFallenPlayerRevivesForGems()
        {
            entered = -1; // a new player, with the stand-in's 1000 gems
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            WalkIntoTheTrigger(play);
            var revival = Fall(me);
            Assert.Equal("600", revival.labelRevivalCost.text);
            Assert.Equal("1,000", revival.labelPossessGemAmount.text);
            var revive = Ev<ReviveInStageEvent>(eProtocolCode.ReviveInStage);
            int answered = -1;
            revival.OnClickRevival();
            var shown = revive.OnComplete;
            revive.OnComplete = (result, response) => { answered = result; shown(result, response); };
            Assert.True(RunUntil(() => answered == 0 && !revival.Visible));
            Assert.False(me.IsDead);
            Assert.Equal(me.GetCombateAblility().LifeMax, me.GetCombateAblility().Life);
            Assert.Equal(400, EodDataManager.Get.GameCashMoney);
            Assert.Equal(400, PlayerData().player.moneyGameCash);
            Assert.True(RunUntil(() => play.eStageClearState == eStageClearState.eCleared));
            Assert.False(me.IsDead);
        }

        // A revive with fewer gems than its price is refused before any request, with the window's message: the new player spent
        // 600 of the 1000 gems on two skill points in the skill window before the stage. The fallen player stops: the mission fail
        // pop-up, whose close sends the fail result (the server records no clear), the fail effect, and the way back to the town,
        // where the pop-up's task reopens the stage select at the failed stage (through the town's dungeon entrance).
        [Fact]
        public void AFallenPlayerShortOfTheRevivesGemsGivesUpAndReturnsToTheTown()
        {
            entered = -1; // a new player
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickSkillInventory();
            var points = Unit<EodUISkill>("Skill").skillInfoWindow.skillPointProcessor;
            for (int bought = 1; bought <= 2; bought++)
            {
                points.OnClickBuySkillPoint();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                points.buySkillPointPopup.OnClickBuySkillPointButton();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodUIConsumeMessage.Get.OnOK();
                Assert.True(RunUntil(() => EodDataManager.Get.GetCharacterInfo().MaxBuySkillPoint == bought));
            }
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            WalkIntoTheTrigger(play);
            var revival = Fall(me);
            Assert.Equal("400", revival.labelPossessGemAmount.text);
            revival.OnClickRevival();
            Assert.Equal("보석이(가) 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(revival.Visible);
            Assert.True(me.IsDead);
            Assert.Equal(400, EodDataManager.Get.GameCashMoney);

            revival.OnClickStop();
            var fail = Unit<EodUIStageMissionFailPopup>("StageMissionFailPopup");
            Assert.True(fail.Visible);
            var send = Ev<StageResultNormalEvent>(eProtocolCode.StageResultNormal);
            StageResultNormal.Response answer = null;
            fail.OnClickClose();
            var shown = send.OnComplete;
            send.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shown(result, response); };
            Assert.True(RunUntil(() => answer != null));
            Assert.Equal((sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Defeat, answer.resultType);
            Assert.Equal(0, answer.clearGrade);
            Assert.True(RunUntil(() => Unit<EodUIStageFailFX>("StageFailFX") != null && Unit<EodUIStageFailFX>("StageFailFX").Visible));
            // Back in the town, the mission fail pop-up's task reopens the stage select at the failed stage, its information window open.
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodStateManager.Get.GetNowState() == eStatePosition.BaseStageInfoPopupState));
            Assert.True(Unit<EodUIStageSelect>("StageSelect").Visible && Unit<EodUIStageInformationPopup>("StageInformationPopup").Visible);
            Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetNormalStage(1).clearGrade);
        }

        // A new player's first stage cleared with the top grade (3 stars: within a minute). The stage select's star reward: its first
        // tier (3 stars: five sweep tickets, the ActClearGradeReward row) claimed from its panel, which then shows the next tier; the
        // information window's repetition reward (the ActRewardInfo row: 50 gems once the act is run once), which then counts towards
        // the gold reward; the server gives both. Then the stage is swept from that window: X1 takes a sweep ticket and an admission
        // and gives a run's rewards at once in the reward pop-up (each run's five more tickets); X5 five of each. Before X1 the player
        // is raised to level 48 with 96 of its 100 experience (the lobby's cheat window: its character panel), so X1's 10 take it
        // to 49; before X5 to 60 of 49's 100, so X5's 50 take it to 50, the top, which the congratulation pop-up tells.
        [Fact]
        public void ATopGradeStagesActRewardsAreClaimedAndItIsSweptWithTickets()
        {
            entered = -1; // a new player: no stars, no runs, 1000 gems
            var play = IntoTheFirstStage(out _);
            WalkIntoTheTrigger(play);
            Fight();
            EodUIStageClearResult result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUIStageClearResult>("StageClearResult")) != null && result.Visible && result.m_BtnGotoTown.GetComponent<BoxCollider>().enabled));
            Assert.Equal(3, result.m_starGrade);
            result.OnClickConfirm();
            var popup = TheFirstStagesInformation();
            var stars = Unit<EodUIStageSelect>("StageSelect").m_starAccumulationReward;
            Assert.Equal(new[] { "3", "/ 3", "5" }, new[] { stars.m_labelNowStartCount.text, stars.m_labelNeedStarCount.text, stars.m_labelRewardItemCount.text });
            Assert.True(stars.m_selectReward.activeSelf); // ready to claim
            var claim = Ev<RewardActClearGradeEvent>(eProtocolCode.RewardActClearGrade);
            int tier = 0;
            stars.OnClickStarRewardItemReceipt();
            var shown = claim.OnComplete;
            claim.OnComplete = (r, response) => { Assert.Equal(0, r); tier = response.actClearRewardGrade; shown(r, response); };
            Assert.True(RunUntil(() => tier == 1));
            Assert.Equal("보상을 받았습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal("/ 6", stars.m_labelNeedStarCount.text);
            Assert.True(stars.m_blockReward.activeSelf); // the next tier waits for more stars

            Assert.Equal("1 / 1", popup.m_LabelStageActRewardCount.text);
            var repetition = Ev<RewardStageNormalInActRepetitionEvent>(eProtocolCode.RewardStageNormalInActRepetition);
            RewardStageNormalInActRepetition.Response answer = null;
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickStageActRepetitionReward();
            var counted = repetition.OnComplete;
            repetition.OnComplete = (r, response) => { Assert.Equal(0, r); answer = response; counted(r, response); };
            Assert.True(RunUntil(() => answer != null));
            Assert.True(answer.isFirstReward);
            Assert.Equal(50, answer.rewardCount);
            Assert.Equal("0 / 5", popup.m_LabelStageActRewardCount.text);
            Assert.Equal("보상을 받았습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal(1050, PlayerData().player.moneyGameCash);

            var character = EodDataManager.Get.GetCharacterInfo();
            int tickets = character.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket);
            Assert.True(tickets >= 5); // the clear's five (the star reward's, the server's, the panel does not count)
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == character.CharacterID).worthCore.admission;
            var sweep = Ev<ClearStageImmediatelyNormalEvent>(eProtocolCode.ClearStageImmediatelyNormal);
            foreach (int times in new[] { 1, 5 })
            {
                if (times == 1) LevelAndExperience(48, 0.96f); else LevelAndExperience(49, 0.6f);
                ClearStageImmediatelyNormal.Response swept = null;
                if (times == 1) popup.OnClickImmediatelyClearX1(); else popup.OnClickImmediatelyClearX5();
                var sweeps = sweep.OnComplete;
                sweep.OnComplete = (r, response) => { Assert.Equal(0, r); swept = response; sweeps(r, response); };
                Assert.True(RunUntil(() => swept != null));
                Assert.Equal(times, swept.rewards.Length);
                Assert.Equal(151101001, swept.rewards[0].rewardEquipments.Single().itemCode);
                Assert.Equal(10 * times, swept.experience);
                tickets += 5 * times - times; // each run drops five more
                Assert.Equal(tickets, character.GetWorthesItemCount(eEquipType.ImmediatelyClearTicket));
                Assert.Equal(admission -= times, swept.admission);
                var rewards = Unit<EodUIImmediatelyClearRewardPopup>("ImmediatelyClearRewardPopup");
                Assert.True(rewards.Visible);
                Assert.True(RunUntil(() => rewards.m_UItable.transform.childCount == times + 1)); // a slot a run, then the sum
                Assert.True(RunUntil(() => !EodStateManager.Get.OutStateStop && !EodStateManager.Get.Delay), "the sum's count-up ends");
                Assert.Equal(times == 5, EodUIManager.Get.GetVisible("CongratulationLeveUp"));
                Assert.Equal(times == 5 ? 50 : 49, (int)character.Level);
                rewards.OnClickClose();
                Assert.True(RunUntil(() => Unit<EodUIImmediatelyClearRewardPopup>("ImmediatelyClearRewardPopup") == null), "closed");
            }
            var congratulation = Unit<EodUICongratulationLeveUp>("CongratulationLeveUp");
            Assert.Equal(50, congratulation.m_characterLevel); // its fade in ended: the talk
            Assert.Equal(string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(365), character.Name, 50, character.Name), congratulation.m_labelLorvitorTalk.text);
            congratulation.OnClickClose();
            Assert.Null(Unit<EodUICongratulationLeveUp>("CongratulationLeveUp"));
        }

        // The lobby's cheat window, its character panel: the level slider moved to the level and applied (unless the character has it),
        // then the experience slider to the share of the level's experience and applied.
        void LevelAndExperience(int level, float share)
        {
            var cheat = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            cheat.OnClickCheatWindow();
            var panel = cheat.GetComponentInChildren<EodUICheatCharacter>(true);
            var me = EodDataManager.Get.GetCharacterInfo();
            if (me.Level != level)
            {
                panel.characterLevelSlider.value = (level - 1) / 49f;
                panel.OnSliderCharacterLevel();
                panel.OnClickCharacterLevelApply();
                Assert.True(RunUntil(() => me.Level == level));
            }
            long experience = me.Experience;
            panel.experienceSlider.value = share;
            panel.OnSliderExperience();
            panel.OnClickExperienceApply();
            Assert.True(RunUntil(() => me.Experience > experience));
            cheat.OnClickClose();
        }

        // A new player's star reward pressed with none of the 3 stars its first tier needs: the server refuses it, the panel shows its
        // message and stays on that tier.
        [Fact]
        public void AStarRewardClaimedWithoutTheStarsShowsItsMessage()
        {
            entered = -1;
            TheFirstStagesInformation();
            EodStateManager.Get.OutState(); // the information window closed, the stage select under it
            var stars = Unit<EodUIStageSelect>("StageSelect").m_starAccumulationReward;
            Assert.Equal("0", stars.m_labelNowStartCount.text);
            Assert.True(stars.m_blockReward.activeSelf);
            var claim = Ev<RewardActClearGradeEvent>(eProtocolCode.RewardActClearGrade);
            int refused = -1;
            stars.OnClickStarRewardItemReceipt();
            var shown = claim.OnComplete;
            claim.OnComplete = (r, response) => { refused = r; shown(r, response); };
            Assert.True(RunUntil(() => refused >= 0));
            Assert.Equal(2001, refused);
            Assert.Equal("조건을 만족하지 않습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal("/ 3", stars.m_labelNeedStarCount.text);
        }

        // A new player's two healing potions (made on the lobby's developer panel), set for use from the inventory's others tab, and a
        // friend (asked by nickname, accepted by the friend). In the stage the potion button shows them (ConsumeItem row: 30% of the
        // life, ConsumeMap row: five a normal stage) and the friend button the character's calls (3, the DefaultValue row's). Once the
        // monster has hurt the player a potion is drunk: the server takes it (UsePotion), the life is 30% of its most higher or full,
        // one is left. The friend called (the server's CallFriendInStage) appears beside the player on its side and follows it; the
        // calls left are 2, the button is spent.
        [Fact]
        public void APotionIsDrunkAndAFriendCalledInTheStage()
        {
            entered = -1;
            var panel = TheDevelopersPanelOn("회복 물약");
            panel.inputItemCount.value = "2";
            panel.OnInputItemCount();
            panel.OnClickItemCreate();
            var character = EodDataManager.Get.SelectedCharacter;
            PelveBex.EvilOfDarkness.Data.ItemInfo potion = null;
            Assert.True(RunUntil(() => (potion = character.Worthes.FirstOrDefault(w => w.GeneralTypeCode == 160101001)) != null));
            panel.OnClickClose();

            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            inventory.m_OthersTab.value = true;
            inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo == potion).OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            inventory.m_InvenSelectOthersItemInfo.OnClickEquipConsume();
            Assert.True(RunUntil(() => potion.IsEquipCheck));

            IntoTheLobby(); // the inventory closed
            var friend = AnotherPlayer();
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = MyAuthenticationNumber(); r.nickname = friend.nickname; });
            var asking = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = friend.authenticationNumber).requestFriends.Single();
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = friend.authenticationNumber; r.friendUserId = asking.userId; });
            // The lobby's friend window, opened and closed, brings the friend list the stage reads (the lobby's notices ask for it).
            Unit<EodUILobby>("Lobby").OnClickFriend();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUIFriendWindow>("FriendWindow").OnClickGoToBack();
            Assert.True(RunUntil(() => EodDataManager.Get.m_firendInfoDataList.Count == 1));

            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            var button = buttons.m_ConsumeItemMng;
            Assert.True(button.gameObject.activeSelf);
            Assert.Equal("x2", button.m_labelConsumeItemCount.text);
            Assert.True(RunUntil(() => buttons.buttonCallFriendPlayer.gameObject.activeSelf));
            Assert.Equal("3", buttons.m_LabelFriendUsalbleCount.text);
            WalkIntoTheTrigger(play);
            var life = me.GetCombateAblility();
            Assert.True(RunUntil(() => life.LifePercent < 90));

            var drink = Ev<UsePotionEvent>(eProtocolCode.UsePotion);
            float before = 0, after = 0;
            button.OnClickCunsumeItem();
            var drunk = drink.OnComplete;
            drink.OnComplete = (r, response) => { Assert.Equal(0, r); before = life.Life; drunk(r, response); after = life.Life; };
            Assert.True(RunUntil(() => after > 0));
            Assert.Equal(System.Math.Min(before + life.LifeMax * 0.3f, life.LifeMax), after, 2);
            Assert.Equal("x1", button.m_labelConsumeItemCount.text);
            Assert.Equal(1, potion.Count);

            buttons.OnClickFriendSummon();
            EodEntityFriendPlayerAIComponent called = null;
            Assert.True(RunUntil(() => (called = Object.FindObjectOfType<EodEntityFriendPlayerAIComponent>()) != null));
            Assert.False(buttons.buttonCallFriendPlayer.gameObject.activeSelf);
            var friendly = called.GetComponent<EodEntity>();
            Assert.Equal(EodEntity.eForce.Blue, friendly.ForceType);
            Assert.Equal(friend.nickname, friendly.CharacterInfo.Name);
            Assert.True(Vector3.Distance(me.Position, friendly.Position) < 1f);
            Assert.Equal(2, EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).m_nRemainCallFreindCount);
            RunUntil(() => false, 100); // the friend follows without fault
        }

        // A new player's character of each class (the first slot's Berserker; the DemonHunter and the Archon made from their slots in the
        // character window), its active skill put into the skill window's first active slot (ToggleSkill), then the first stage: the game
        // buttons' first skill button holds it; pressed at the trigger's monster (the Blue side's enemy), the player uses it, its cooldown
        // shows and the monster is hurt. The matrix button slows time for the row's time under its fade. The held attack button attacks
        // with the class's own base attack (its isCombo Skill row) until the monster dies; the stage clears and the result window shows
        // the win with the class's weapon of the stage's StageReward rows.
        [Theory]
        [InlineData(0, 100110001, 100100101, 151101001)] // Berserker
        [InlineData(1, 100210001, 100200101, 152101001)] // DemonHunter
        [InlineData(2, 100310001, 100300101, 153101001)] // Archon
        public void EachClassFightsTheStageWithItsSkillAndBaseAttack(int slot, int active, int attack, int weapon)
        {
            entered = -1;
            IntoTheLobby(slot);
            TheSkillInTheFirstSlot();

            var play = IntoTheFirstStage(out _);
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            Assert.False(buttons.skill1Button.IsLock());
            WalkIntoTheTrigger(play);
            var me = play.GetMyEntity();
            var foe = EodEntityManager.Get.GetListForceTypeEntity(EodEntity.eForce.Blue).Single();
            var monster = foe.GetCombateAblility();
            Assert.True(RunUntil(() => Vector3.Distance(foe.Position, me.Position) < 3f && me.m_eState == EodEntity.eState.Idle)); // the monster come near
            buttons.OnPressedSkill1Button();
            Assert.True(RunUntil(() => !buttons.skill1Button.GetSkill().Usable));
            buttons.OnReleaseSkill1Button();
            Assert.Equal(active, buttons.skill1Button.GetSkill().Data.generalTypeCode);
            Assert.True(buttons.skill1Button.coolTimeCover.gameObject.activeSelf);
            Assert.True(RunUntil(() => monster.Life < monster.LifeMax));

            buttons.OnPressedHPPosionButton(); // the matrix: time slowed for the PlayerBaseStatus row's time, its fade over the screen
            var life = me.GetCombateAblility();
            Assert.True(life.IsTimeControlMake);
            Assert.True(Unit<EodUIMatrix_Fade_FX>("Matrix_Fade_FX").Visible);
            buttons.OnReleaseHPPosionButton();
            Assert.True(RunUntil(() => Unit<EodUIMatrix_Fade_FX>("Matrix_Fade_FX") == null && !life.IsTimeControlMake)); // its time run out

            float hurt = monster.Life;
            var skills = me.GetComponent<EodEntitySkillComponent>();
            buttons.OnPressedBaseAttackButton();
            Assert.True(RunUntil(() => skills.SelectedUsingSkill?.Data.generalTypeCode == attack && monster.Life < hurt));
            Fight();
            EodUIStageClearResult result = null;
            Assert.True(RunUntil(() => (result = Unit<EodUIStageClearResult>("StageClearResult")) != null && result.Visible));
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, result.m_resultType);
            Assert.Equal(new[] { weapon, 160010001 }, result.m_RewardItemList.Select(i => (int)i.GeneralTypeCode));
            entered = -1;
        }

        // The skill button pressed again within the skill's cooldown (its SkillLevelUseData row's ten seconds): a DemonHunter's skill, used
        // once in the first stage, is pressed again once its action is over; the skill's own check refuses it, nothing is used and the
        // cooldown runs on.
        [Fact]
        public void ASkillPressedWithinItsCooldownIsNotUsedAgain()
        {
            entered = -1;
            IntoTheLobby(1);
            TheSkillInTheFirstSlot();
            var play = IntoTheFirstStage(out _);
            WalkIntoTheTrigger(play);
            var me = play.GetMyEntity();
            var skills = me.GetComponent<EodEntitySkillComponent>();
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            var skill = buttons.skill1Button.GetSkill();
            buttons.OnPressedSkill1Button();
            Assert.True(RunUntil(() => !skill.Usable));
            buttons.OnReleaseSkill1Button();
            Assert.True(RunUntil(() => skills.SelectedUsingSkill == null)); // its action over

            float left = skill.CooldownTime;
            Assert.True(left > 0);
            buttons.OnPressedSkill1Button();
            RunUntil(() => skills.SelectedUsingSkill != null, 20);
            buttons.OnReleaseSkill1Button();
            Assert.Null(skills.SelectedUsingSkill);
            Assert.True(skill.CooldownTime < left);
            Assert.True(buttons.skill1Button.coolTimeCover.gameObject.activeSelf);
            entered = -1;
        }

        // The first stage's information window's continuous battle: the stage starts with the run counter over it (its auto
        // buttons hidden); the player clears it, the result's three-second count leads into the next run (entered again, one
        // more admission), counted; the counter's stop button asks, the player agrees, is told the run under way finishes by hand,
        // and the counter goes, the auto buttons back.
        [Fact]
        public void TheContinuousBattleRunsTheStageAgainUntilStopped()
        {
            IntoTheLobby();
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == EodDataManager.Get.SelectedCharacter.CharacterID).worthCore.admission;
            var popup = TheFirstStagesInformation();
            popup.OnClickContinuousBattle();
            EodUIContinuousBattle counter = null;
            Assert.True(RunUntil(() => (counter = Unit<EodUIContinuousBattle>("ContinuousBattle")) != null && counter.Visible));
            Assert.Equal("1회 진행중", counter.labelBattleCount.text);
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            Assert.False(buttons.m_AutoButtons.activeSelf);
            var play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;
            WalkIntoTheTrigger(play);
            Fight();
            Assert.True(RunUntil(() => EodContinuousBattleManager.Get.currentState == EodContinuousBattleManager.eContinuousBattleState.BattleResult));
            Assert.True(Unit<EodUIStageClearResult>("StageClearResult").Visible);
            Assert.True(RunUntil(() => counter.labelNextBattleCount.gameObject.activeSelf));
            Assert.Equal("3", counter.labelNextBattleCount.text); // the count to the next run
            Assert.True(RunUntil(() => EodContinuousBattleManager.Get.currentState == EodContinuousBattleManager.eContinuousBattleState.BattleStart
                && (counter = Unit<EodUIContinuousBattle>("ContinuousBattle")) != null && counter.Visible));
            Assert.Equal("2회 진행중", counter.labelBattleCount.text);
            Assert.Equal(admission - 2, PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == EodDataManager.Get.SelectedCharacter.CharacterID).worthCore.admission);

            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState));
            counter.OnClickBattlePause();
            Answer(); // stop? OK
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(276), EodUISystemMessage.Get.messageLabel.text);
            Answer();
            Assert.False(EodContinuousBattleManager.Get.IsContinuousBattle);
            Assert.Null(Unit<EodUIContinuousBattle>("ContinuousBattle"));
            Assert.True(Unit<EodUIGameButtons>("GameButtons").m_AutoButtons.activeSelf);
        }

        // A trigger of two monster groups whose first comes 3 s after the trigger fires (its gen point's start time, past the
        // trigger's first 2 s check): the next group waits for the first one's monster, which appears while the next is still to come.
        [Fact]
        public void AGroupThatComesLateHoldsBackTheNextGroup()
        {
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            EodTriggerChecker checker = null;
            Assert.True(RunUntil(() => (checker = Object.FindObjectOfType<EodTriggerChecker>()) != null)); // turned on after the start
            var trigger = checker.OwnerTrigger;
            trigger.GetComponentInChildren<EodMonsterGenInfo>()._GenStartTime = 3f;
            trigger.lstMonsterGenGroupIndex.Add(2); // a second group after it

            me.Position = checker.transform.position + Vector3.left * 3f; // inside the box's edge
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null, 3));
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 1)); }
            finally { Time.captureFramerate = 0; }
            Assert.Equal(new[] { 2 }, trigger.lstMonsterGenGroupIndex);
        }
    }
}
