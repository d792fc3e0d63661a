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
        // The lobby's dungeon waypoint opens the normal stage select (the act's records asked of the server); the first
        // stage's information window starts it, and the game-play scene runs until the game starts.
        EodSceneGamePlay IntoTheFirstStage(out EnterStageNormal.Response answer)
        {
            IntoTheLobby();
            // The player's walk ends at the dungeon's waypoint: its entrance asks for the act's records.
            (EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance).SendNetworkGetStageNormalAccomplishmentsInAct();
            EodUIStageSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUIStageSelect>("StageSelect")) != null && select.Visible));
            Assert.Equal(eStatePosition.NormalStageWindow, EodStateManager.Get.GetNowState());

            select.OnClickStageItem(select.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.True(popup.Visible);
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
        // into the map's trigger; then the attack button is held until the trigger's monster, which fights back, is dead.
        void WalkIntoTheTriggerAndFight(EodSceneGamePlay play)
        {
            Assert.True(RunUntil(() => Object.FindObjectOfType<EodTriggerChecker>() != null)); // turned on after the start
            var joystick = Unit<EodUIInputVirtualJoystick>("JoyStick").guiVirtualJoystick;
            var centre = joystick.transform.localPosition / EodUIManager.Get.ScreenResolutionRatio + new Vector3(Screen.width / 2, Screen.height / 2);
            Input.HoldMouseButton(0, centre + Vector3.up * 40);
            joystick.OnEventTouchOnJoystickSpace();
            Assert.True(RunUntil(() => play.GetMap().PlayTrigger != null));
            Input.ReleaseMouseButton();
            Assert.Equal(1, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red));
            var buttons = Unit<EodUIGameButtons>("GameButtons");
            buttons.OnPressedBaseAttackButton();
            Assert.True(RunUntil(() => EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red) == 0));
            buttons.OnReleaseBaseAttackButton();
        }

        // The server takes one of the character's admissions and hands out the number the result must bring back;
        // the game-play scene loads the stage's map and the player, and the game starts.
        [Fact]
        public void ThePlayerEntersTheFirstNormalStageFromTheLobby()
        {
            IntoTheLobby();
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == EodDataManager.Get.SelectedCharacter.CharacterID).worthCore.admission;
            var play = IntoTheFirstStage(out var answer);
            Assert.Equal(101, answer.stageCode);
            Assert.Equal(admission - 1, answer.admission);
            Assert.NotEqual(0UL, answer.stageAuthNumber);
            Assert.Equal(101, Stage.Singleton.GetGeneralTypeCode());
            Assert.NotNull(play.GetMap());
            Assert.Equal("Stage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); // the map row's file name
            Assert.Same(play.GetMyEntity(), EodEntityManager.Get.MyEntity);
            Assert.Equal(1, EodDataManager.Get.SelectedCharacter.StageNormalInfoData.lastPlayedActNormal);
            RunUntil(() => false, 300); // the stage runs on without fault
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
    

        // The player walks into the trigger with the game's input, the monster it spawns fights (the player is hurt) and dies
        // under the player's attacks; the last kill starts the clear, which ends cleared.
        [Fact]
        public void ThePlayerFightsTheTriggersMonsterAndClearsTheStage()
        {
            var play = IntoTheFirstStage(out _);
            var me = play.GetMyEntity();
            WalkIntoTheTriggerAndFight(play);
            Assert.True(me.GetCombateAblility().Life < me.GetCombateAblility().LifeMax);
            Assert.False(me.IsDead);
            Assert.True(RunUntil(() => play.eStageClearState == eStageClearState.eCleared));
            Assert.True(play.GetMap().PlayTrigger.IsTriggerCompleted);
        }
    

        // The clear sends the result with the number the entry handed out; the server gives the Stage row's experience and gold and
        // the item of its StageReward row, and keeps them; the clear effect, then the result window shows them; its confirm button
        // takes the player back to the lobby.
        [Fact]
        public void TheClearedStagesResultShowsItsRewardsAndLeadsBackToTheLobby()
        {
            var play = IntoTheFirstStage(out _);
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            var send = Ev<StageResultNormalEvent>(eProtocolCode.StageResultNormal);
            WalkIntoTheTriggerAndFight(play);
            StageResultNormal.Response answer = null;
            Assert.True(RunUntil(() => send.OnComplete != null));
            var shown = send.OnComplete;
            send.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shown(result, response); };
            Assert.True(RunUntil(() => answer != null));
            Assert.True(Unit<EodUIStageClearFX>("StageClearFX").Visible);

            EodUIStageClearResult window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIStageClearResult>("StageClearResult")) != null && window.Visible));
            Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
            Assert.Equal(10, window.m_stageExp);
            Assert.Equal(100, window.m_stageGold);
            Assert.Equal(151101001, (int)window.m_RewardItemList.Single().GeneralTypeCode);
            Assert.Equal(gold + 100, (int)character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal(10, (long)character.Experience);
            Assert.Equal(151101001, answer.rewardEquipments.Single().itemCode);

            Assert.True(RunUntil(() => window.m_BtnGotoTown.GetComponent<BoxCollider>().enabled)); // after the result's count-up
            window.OnClickConfirm();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodStateManager.Get.GetNowState() == eStatePosition.Lobby));
        }
    }
}
