using PelveBex.EvilOfDarkness;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class StageTests : RunningClient
    {
        // A world that another test started in its own way is taken down, so the player's way in starts on a clean one.
        public StageTests()
        {
            if (entered == 0 && EodGameManager.Get != null && EodSceneManager.Get.CurrentScene is EodSceneLobby) return;
            foreach (var g in Object.FindObjectsOfType<GameObject>()) if (g != null && g.transform.parent == null) Object.DestroyImmediate(g);
            entered = -1;
        }

        // The lobby's dungeon waypoint opens the normal stage select (the act's records asked of the server); the first
        // stage's information window starts it: the server takes an admission and hands out the stage's number, the
        // game-play scene loads the stage's map.
        [Fact]
        public void ThePlayerEntersTheFirstNormalStageFromTheLobby()
        {
            IntoTheLobby();
            // The player's walk ends at the dungeon's waypoint: its entrance asks for the act's records.
            (EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance).SendNetworkGetStageNormalAccomplishmentsInAct();
            EodUIStageSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUIStageSelect>("StageSelect")) != null && select.Visible));

            select.OnClickStageItem(select.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            var popup = Unit<EodUIStageInformationPopup>("StageInformationPopup");
            Assert.True(popup.Visible);
            new EventDelegate(popup, "OnClickStart").Execute();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneGamePlay && EodDataManager.Get.StageDataLoaded));
            RunUntil(() => false, 300);
        }
    }
}
