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
    }
}
