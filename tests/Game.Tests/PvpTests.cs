using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class PvpTests : RunningClient
    {
        bool Idle() { return !EodUIManager.Get.GetVisible("Waiting") && !EodStateManager.Get.Delay; }

        // The lobby's PvP waypoint: the server matches another player, the PvP window shows the day's plays and the rankings.
        EodUIPvP OpenArena()
        {
            IntoTheLobby();
            AnotherPlayer();
            EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPUI);
            EodUIPvP pvp = null;
            Assert.True(RunUntil(() => (pvp = Unit<EodUIPvP>("PvP")) != null && pvp.Visible && Idle()));
            return pvp;
        }

        // The fight button opens the match window, whose count-down enters the arena: the game-play scene in the PvP mode,
        // the player against the matched player's character.
        [Fact]
        public void ThePlayerFightsTheMatchedPlayerInTheArena()
        {
            var pvp = OpenArena();
            Assert.Equal(eStatePosition.PvP, EodStateManager.Get.GetNowState());
            pvp.OnClickFightStart();
            Assert.NotNull(Unit<EodUIPvPMatch>("PvPMatch"));
            Time.captureFramerate = 10;
            EodSceneGamePlay play = null;
            try { Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting())); }
            finally { Time.captureFramerate = 0; }
            Assert.NotNull(play.GetPvPEntity());
            RunUntil(() => false, 300);
        }
    }
}
