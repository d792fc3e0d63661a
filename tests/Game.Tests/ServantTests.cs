using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ServantTests : RunningClient
    {
        // The lobby's servant window, its servant tab: the table's servant, free to summon (no pieces, no price), summoned through
        // the window's summon button and its confirmation; the server makes it at its table grade and level 1, and the client's
        // list shows it summoned.
        [Fact]
        public void TheTablesFreeServantIsSummonedFromTheLobbysServantWindow()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickServant();
            var window = Unit<EodUIServant>("Servant");
            var character = EodDataManager.Get.GetCharacterInfo();
            Assert.True(RunUntil(() => character.ServantRack.Count > 0)); // the window's GetServants answered
            var tab = window.transform.Find("toggleServant").GetComponent<UIToggle>();
            EventDelegate.Add(tab.onChange, () => window.OnToggleServantInfo(tab)); // the tab's toggle, as its prefab wires it
            tab.value = true;
            var info = window.servantInfoWindow;
            var servant = character.ServantRack.Single();
            Assert.False(servant.IsSummonCheck);

            var summon = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(eProtocolCode.SummonServant);
            info.OnClickPromotion();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the summon is sent
            int code = 0;
            var shown = summon.OnComplete;
            summon.OnComplete = (result, response) => { Assert.Equal(0, result); code = response.summonedServant.typeCode; shown(result, response); };
            Assert.True(RunUntil(() => code != 0));

            Assert.Equal(100701001, code);
            Assert.True(servant.IsSummonCheck);
        }
    }
}
