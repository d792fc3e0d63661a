using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ShopTests : RunningClient
    {
        static PelveBex.EvilOfDarkness.Data.CharacterInfo Character { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }

        // The player's answer to the message shown, after the state's pause.
        void Answer()
        {
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState));
            EodUISystemMessage.Get.OnOK();
        }

        // The shop as one of the lobby's buttons opens it, on a tab, its slots' purchase counts answered.
        EodUIGoodsShopItem Slot(System.Action button, EodUIGoodsShop.eGoodsType tab)
        {
            button();
            var shop = Unit<EodUIGoodsShop>("GoodsShop");
            Assert.True(RunUntil(() => shop.IsGetShopBuyCountsComplete && shop.toogleGoods[(int)tab].value));
            return shop.groupList[(int)tab].GetComponentInChildren<EodUIGoodsShopItem>();
        }

        // The received pop-up's icons (name, count), closed by its OK.
        string[] Received()
        {
            EodUIGoodsShopReceivePopup popup = null;
            Assert.True(RunUntil(() => (popup = Unit<EodUIGoodsShopReceivePopup>("GoodsShopReceivePopup")) != null));
            var icons = popup.uiTable.GetComponentsInChildren<EodUIGoodsShopReceiveIcon>().Select(i => i.labelItemName.text + " " + i.labelItemCount.text).ToArray();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            popup.OnClickOK();
            return icons;
        }

        static PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter Mine(GetPlayerData.Response data) { return data.playerCharacters.Single(c => c.basicInfo.characterId == Character.CharacterID); }

        // The lobby's gold button opens the shop's gold tab: 10,000 gold bought for 10 gems (the ShopGoldExchange row), the
        // received pop-up shows them and the lobby's counters follow; its admission button, the admission tab: 5 keys for 10 gems.
        [Fact]
        public void GoldAndKeysAreBoughtWithGemsFromTheLobbysCounters()
        {
            IntoTheLobby();
            var lobby = Unit<EodUILobby>("Lobby");
            int gems = EodDataManager.Get.GameCashMoney, gold = Character.GetWorthesItemCount(eEquipType.Gold), keys = Character.GetWorthesItemCount(eEquipType.Key);
            int admission = Mine(PlayerData()).worthCore.admission;

            Slot(lobby.OnBtnBuyGold, EodUIGoodsShop.eGoodsType.Gold).OnClickPurchaseGoldExchange();
            Assert.Equal("[FF8C00]10,000 Gold[-]을(를) 구매하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            Answer();
            Assert.Equal(new[] { "골드 X10,000" }, Received());
            Assert.Equal(gold + 10000, Character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal((gems - 10).ToString(), lobby.labelGameCashMoney.GetComponent<UILabel>().text);
            Assert.Equal((gold + 10000).ToString(), lobby.labelGamePlayMoney.GetComponent<UILabel>().text);
            EodStateManager.Get.OutState(); // the shop closed

            Assert.True(RunUntil(() => !EodUIManager.Get.ExistUIUnit("GoodsShop")));
            Slot(lobby.OnBtnBuyEntryCost, EodUIGoodsShop.eGoodsType.Admission).OnClickPurchaseAdmission();
            Answer();
            Assert.Equal(new[] { "열쇠 X5" }, Received());
            Assert.Equal(keys + 5, Character.GetWorthesItemCount(eEquipType.Key));
            Assert.Equal(gems - 20, EodDataManager.Get.GameCashMoney);

            var server = PlayerData();
            Assert.Equal(gems - 20, server.player.moneyGameCash);
            Assert.Equal(new[] { gold + 10000, admission + 5 }, new[] { Mine(server).worthCore.moneyGamePlay, Mine(server).worthCore.admission });
        }
    }
}
