using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ServantTests : RunningClient
    {
        // The lobby's servant window: the window gets the player's servants (none summoned); in its piece-store tab the player buys
        // the table's servant pieces for gold, then summons that servant in its servant tab for the pieces. The server takes the
        // gold and the pieces and makes the servant; the client shows it summoned, the gold and pieces left.
        [Fact]
        public void TheTablesServantIsSummonedFromTheLobbysServantWindowWithPiecesBoughtForGold()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickServant();
            var window = Unit<EodUIServant>("Servant");
            var character = EodDataManager.Get.GetCharacterInfo();
            Assert.True(RunUntil(() => character.ServantRack.Count > 0)); // the window's GetServants answered
            var servant = Assert.Single(character.ServantRack);
            Assert.False(servant.IsSummonCheck);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);

            var store = window.toggleServantPieceStore; // the tabs' toggles, as the prefab wires them
            var tab = window.transform.Find("toggleServant").GetComponent<UIToggle>();
            EventDelegate.Add(store.onChange, () => window.OnToggleServantPieceStore(store));
            EventDelegate.Add(tab.onChange, () => window.OnToggleServantInfo(tab));
            store.value = true;
            EodUIServantPieceStoreProduct product = null;
            Assert.True(RunUntil(() => (product = window.servantPieceStoreWindow.GetComponentInChildren<EodUIServantPieceStoreProduct>()) != null));
            product.OnClickPurchase();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the purchase is sent
            Assert.True(RunUntil(() => product.soldOutMark.activeSelf));
            Assert.Equal(10, servant.PieceCount);
            Assert.Equal(gold - 500, character.GetWorthesItemCount(eEquipType.Gold));

            store.value = false;
            tab.value = true;
            var summon = EodNetworkManager.Get.GetEventHandlerTest<SummonServantEvent>(eProtocolCode.SummonServant);
            window.servantInfoWindow.OnClickPromotion(); // the servant's summon button
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodUIConsumeMessage.Get.OnOK(); // the confirmation's OK: the summon is sent
            int code = 0;
            var shown = summon.OnComplete;
            summon.OnComplete = (result, response) => { Assert.Equal(0, result); code = response.summonedServant.typeCode; shown(result, response); };
            Assert.True(RunUntil(() => code != 0));

            Assert.Equal(100701001, code);
            Assert.True(servant.IsSummonCheck);
            Assert.Equal(0, servant.PieceCount);
            Assert.Equal(gold - 500, character.GetWorthesItemCount(eEquipType.Gold));
            var icon = window.servantTable.GetComponentInChildren<EodUIServantIcon>(); // the servant in the window's list
            Assert.True(RunUntil(() => servant.EquipIndex == 0 && icon.labelUsingServant.gameObject.activeSelf)); // put in the first slot, the list refreshed after the summon's effect
            Assert.Equal("LV.1", icon.labelServantLevel.text);
        }
    }
}
