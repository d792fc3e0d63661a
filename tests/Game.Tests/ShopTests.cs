using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;
using Class = PelveBex.EvilOfDarkness.Define.Character.eClass;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class ShopTests : RunningClient
    {
        static PelveBex.EvilOfDarkness.Data.CharacterInfo Character { get { return EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID); } }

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

            Slots(lobby.OnBtnBuyGold, EodUIGoodsShop.eGoodsType.Gold, EodUIGoodsShop.eGoodsType.Gold)[0].OnClickPurchaseGoldExchange();
            Assert.Equal("[FF8C00]10,000 Gold[-]을(를) 구매하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            Answer();
            Assert.Equal(new[] { "골드 X10,000" }, Received());
            Assert.Equal(gold + 10000, Character.GetWorthesItemCount(eEquipType.Gold));
            Assert.Equal((gems - 10).ToString(), lobby.labelGameCashMoney.GetComponent<UILabel>().text);
            Assert.Equal((gold + 10000).ToString(), lobby.labelGamePlayMoney.GetComponent<UILabel>().text);
            EodStateManager.Get.OutState(); // the shop closed

            Assert.True(RunUntil(() => !EodUIManager.Get.ExistUIUnit("GoodsShop")));
            Slots(lobby.OnBtnBuyEntryCost, EodUIGoodsShop.eGoodsType.Admission, EodUIGoodsShop.eGoodsType.Admission)[0].OnClickPurchaseAdmission();
            Answer();
            Assert.Equal(new[] { "열쇠 X5" }, Received());
            Assert.Equal(keys + 5, Character.GetWorthesItemCount(eEquipType.Key));
            Assert.Equal(gems - 20, EodDataManager.Get.GameCashMoney);

            var server = PlayerData();
            Assert.Equal(gems - 20, server.player.moneyGameCash);
            Assert.Equal(new[] { gold + 10000, admission + 5 }, new[] { Mine(server).worthCore.moneyGamePlay, Mine(server).worthCore.admission });
        }

        // The gold draws of the shop's equipment tab, one and ten (the ShopGacha rows), for a character of each class (made in the
        // character window): each draw gives an item of the row's item group for the class, the class's own armor to the inventory
        // or 10 essence to the goods, half and half by the group's rates (a class whose eleven draws gave no armor, once in 2,048,
        // draws ten more); the result pop-up shows each and the gold is paid.
        [Fact]
        public void OneAndTenEquipmentDrawsGiveEachClassItsOwnArmorForGold()
        {
            var armors = new Dictionary<Class, string> { { Class.Berserker, "광전사의 갑옷" }, { Class.DemonHunter, "데몬헌터의 갑옷" }, { Class.Archon, "아콘의 갑옷" } };
            try
            {
                foreach (var playable in armors.Keys)
                {
                    AsTheClass(playable);
                    int armor = 0, code = 151102001 + 1000000 * (int)playable; // the class's armor: 151102001, 152102001, 153102001
                    var slots = Slots(Unit<EodUILobby>("Lobby").OnClickGoodsShop, EodUIGoodsShop.eGoodsType.Package, EodUIGoodsShop.eGoodsType.Equipment);
                    for (int pulls = 1, draws = 0; draws < 2 || armor == 0 && draws < 3; pulls = 10, draws++)
                    {
                        int gold = Character.GetWorthesItemCount(eEquipType.Gold);
                        var draw = EodNetworkManager.Get.GetEventHandlerTest<BuyGachaEvent>(eProtocolCode.BuyGacha);
                        slots[pulls == 1 ? 0 : 1].OnClickPurchaseGacha();
                        Answer();
                        BuyGacha.Response answer = null;
                        var shows = draw.OnComplete;
                        draw.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shows(result, response); };
                        EodUIGoodsShopGachaResultPopup popup = null;
                        Assert.True(RunUntil(() => answer != null && (popup = Unit<EodUIGoodsShopGachaResultPopup>("GoodsShopGachaResultPopup")) != null));

                        var names = popup.iconRoot.GetComponentsInChildren<EodUIGoodsShopGachaResultIcon>().Select(i => i.labelItemName.text + i.labelItemAmount.text).ToArray();
                        Assert.Equal(pulls, names.Length);
                        Assert.All(names, n => Assert.Contains(n, new[] { armors[playable], "정수X10" }));
                        Assert.Equal(answer.equipmentItems.Length, names.Count(n => n == armors[playable]));
                        Assert.All(answer.equipmentItems, i => Assert.Equal(code, i.itemCode));
                        Assert.All(answer.equipmentItems, i => Assert.Contains(Character.ItemRack, k => k.ID == i.itemId)); // in the inventory
                        armor += answer.equipmentItems.Length;
                        Assert.Equal(gold - (pulls == 1 ? 100 : 900), Character.GetWorthesItemCount(eEquipType.Gold));
                        Assert.Equal(gold - (pulls == 1 ? 100 : 900), Mine(PlayerData()).worthCore.moneyGamePlay);
                        Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                        EodStateManager.Get.OutState(); // the pop-up closed with the back key
                    }
                    Assert.InRange(armor, 1, 21);
                }
            }
            finally { entered = -1; } // the player's last character, an Archon, is left to no other test
        }

        // The gem draws cost 3,000 gems, more than the player holds: the slot's own check refuses them with its message, and no draw
        // is asked of the server.
        [Fact]
        public void ADrawThePlayerCannotPayIsRefusedByTheShopsOwnCheck()
        {
            IntoTheLobby();
            var gems = Slots(Unit<EodUILobby>("Lobby").OnClickGoodsShop, EodUIGoodsShop.eGoodsType.Package, EodUIGoodsShop.eGoodsType.Equipment)[2];
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUIGoodsShopEventPackage>("GoodsShopEventPackage").OnClickClose(); // the package tab's event pop-up closed
            int held = EodDataManager.Get.GameCashMoney;
            Assert.True(held < 3000);
            var draw = EodNetworkManager.Get.GetEventHandlerTest<BuyGachaEvent>(eProtocolCode.BuyGacha);
            draw.OnTransfer = null;
            gems.OnClickPurchaseGacha();
            Answer();

            Assert.Equal("보석이(가) 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(draw.OnTransfer);
            Assert.Equal(held, PlayerData().player.moneyGameCash);
            Answer();
            Assert.Equal(eStatePosition.GoodsShop, EodStateManager.Get.GetNowState());
        }

        // A package's purchase pressed and confirmed: the store is asked for its product and declines it (its stand-in answers
        // unpaid), as the store logs; the window is closed with the back key.
        void DeclinedByTheStore(System.Action purchase, string product)
        {
            purchase();
            var log = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(log);
            try { Answer(); RunUntil(() => false, 10); } finally { System.Console.SetOut(console); }
            Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + product + "', PurchaseFailureReason: PaymentDeclined", log.ToString());
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            EodStateManager.Get.OutState();
            RunUntil(() => false, 2);
        }

        // The packages are sold through the store: the shop's package tab, its event package pop-up and the lobby's limited,
        // level-up and premium package windows each send their product to the store, which declines it; nothing is asked of the
        // game server, nothing given.
        [Fact]
        public void PackagesOfTheShopAndOfTheLobbysWindowsAreDeclinedByTheStore()
        {
            IntoTheLobby();
            var lobby = Unit<EodUILobby>("Lobby");
            int gems = EodDataManager.Get.GameCashMoney;
            BuyPackageEvent package = Ev<BuyPackageEvent>(eProtocolCode.BuyPackage); BuyGemEvent gem = Ev<BuyGemEvent>(eProtocolCode.BuyGem);
            BuyLevelupPackageEvent levelupPackage = Ev<BuyLevelupPackageEvent>(eProtocolCode.BuyLevelupPackage); BuyPremiumPackageEvent premium = Ev<BuyPremiumPackageEvent>(eProtocolCode.BuyPremiumPackage);
            BuyEventPackageEvent eventPackage = Ev<BuyEventPackageEvent>(eProtocolCode.BuyEventPackage);
            package.OnTransfer = null; gem.OnTransfer = null; levelupPackage.OnTransfer = null; premium.OnTransfer = null; eventPackage.OnTransfer = null; // a request sent sets its handler

            var packages = Slots(lobby.OnClickGoodsShop, EodUIGoodsShop.eGoodsType.Package, EodUIGoodsShop.eGoodsType.Package);
            var events = Unit<EodUIGoodsShopEventPackage>("GoodsShopEventPackage"); // the package tab's event pop-up, the ShopEventPackage rows
            Assert.Equal(eStatePosition.GoodsShopEventPackage, EodStateManager.Get.GetNowState());
            var eventSlot = events.tableGoods.GetComponentsInChildren<EodUIGoodsShopEventPackageItem>().Single();
            Assert.Equal("1,100", eventSlot.labelGoodsPrice.text);
            DeclinedByTheStore(eventSlot.OnClickPurchaseGoods, "event_1");
            Assert.Equal(eStatePosition.GoodsShop, EodStateManager.Get.GetNowState());
            DeclinedByTheStore(packages[0].OnClickPurchasePackage, "package_1");
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby));
            lobby.OnClickLimitedPackage();
            DeclinedByTheStore(Unit<EodUIGoodsShopLimitedPackage>("GoodsShopLimitedPackage").OnClickPurchase, "gem_100");
            lobby.OnClickLevelupPackage();
            EodUIGoodsShopLevelupPackage levelup = null;
            Assert.True(RunUntil(() => (levelup = Unit<EodUIGoodsShopLevelupPackage>("GoodsShopLevelupPackage")).gameObject.activeSelf)); // shown once its purchase counts came
            DeclinedByTheStore(levelup.OnClickPurChase, "levelup_1");
            lobby.OnClickPremiumPackage();
            var steps = Unit<EodUIGoodsShopPremiumPackage>("GoodsShopPremiumPackage");
            Assert.Equal("구매 ￦11,000", steps.buttonPurchase.buttonLabel.text); // its step's toggle, set on as it opens
            DeclinedByTheStore(steps.OnClickPurchase, "premium_1");

            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());
            Assert.True(package.OnTransfer == null && gem.OnTransfer == null && levelupPackage.OnTransfer == null && premium.OnTransfer == null && eventPackage.OnTransfer == null);
            Assert.Equal(gems, EodDataManager.Get.GameCashMoney);
            Assert.Equal(gems, PlayerData().player.moneyGameCash);
        }

        // The shop's guild coin tab lists the ShopGuild row, 10 keys for 100 guild coins; the player holds none (no guild war
        // fought), so the slot's own check refuses the purchase with its message, and nothing is asked of the server.
        [Fact]
        public void TheGuildShopRefusesAPlayerWithoutGuildCoins()
        {
            IntoTheLobby();
            var slot = Slots(Unit<EodUILobby>("Lobby").OnClickGoodsShop, EodUIGoodsShop.eGoodsType.Package, EodUIGoodsShop.eGoodsType.GuildCoin).Single();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUIGoodsShopEventPackage>("GoodsShopEventPackage").OnClickClose(); // the package tab's event pop-up closed
            Assert.Equal(new[] { "열쇠 10개", "100" }, new[] { slot.labelGoodsName.text, slot.labelGoodsPrice.text });
            Assert.Equal(0, Character.GetWorthesItemCount(eEquipType.GuildCoin));
            var purchase = Ev<PurchaseAtGuildShopEvent>(eProtocolCode.PurchaseAtGuildShop);
            purchase.OnTransfer = null;
            slot.OnClickPurchaseGuildCoin();
            Answer();
            Assert.Equal("길드 코인이(가) 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(purchase.OnTransfer);
            Answer();
            Assert.Equal(eStatePosition.GoodsShop, EodStateManager.Get.GetNowState());
        }
    }
}
