using System.Linq;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class TownMapTests : RunningClient
    {
        // A new player (level 1) in the lobby, where the town's NPCs stand at their waypoints (each NPC's waypoint follows it). The
        // town map's PvP button asks for level 15 (text 81) and its OK closes the map, the hero where it spawned; its dungeon button
        // walks the hero to the dungeon's waypoint, where the normal stage select opens.
        [Fact]
        public void TheTownMapWalksTheHeroToTheDungeonAndKeepsPvPForItsLevel()
        {
            entered = -1;
            IntoTheLobby();
            var npcs = EodSceneManager.Get.CurrentScene.GetMap().GetComponentsInChildren<EodTownNpcAIComponent>();
            Assert.Equal(10, npcs.Length);
            Assert.All(npcs, npc => Assert.Equal(npc.transform.position, EodPathManager.Get.GetWaypoint(npc.m_eWayPointType).position));
            Assert.All(npcs, npc => Assert.Same(npc, EodPathManager.Get.GetWaypoint(npc.m_eWayPointType).TownNpcAI));

            var hero = EodEntityManager.Get.MyEntity;
            var spawn = hero.Position;
            ThroughTheTownMap<EodUIBase>(map => map.OnClickPvP());
            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81), EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());
            Assert.False(Unit<EodUITownmap>("Townmap").Visible);
            Assert.Equal(spawn, hero.Position);

            ThroughTheTownMap<EodUIStageSelect>(map => map.OnClickDungeon(), "StageSelect");
            Assert.True(EodPathManager.Get.GetWaypoint(EodWayPoint.eType.Dungeon).IsArrived(hero.Position));
            Assert.Equal(eStatePosition.NormalStageWindow, EodStateManager.Get.GetNowState());
        }
    }
}
