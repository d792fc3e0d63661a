using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using com.adjust.sdk;
using IgaworksUnityAOS;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class PurchaseTests : IDisposable
    {
        const string ProductId = "gem_100"; // the gem charge row of ShopGemCharge.scsv
        static Thread server;
        readonly string preferences = Application.persistentDataPath;

        // The sign-in record these tests leave stays out of the user's preferences; frames take a fixed time.
        public PurchaseTests()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "PurchaseTests");
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Reload();
            Time.captureFramerate = 60;
        }

        public void Dispose()
        {
            Time.captureFramerate = 0;
            Application.persistentDataPath = preferences;
            PlayerPrefs.Reload();
        }

        // The client as the start builds it (tables, managers, network events and store set up by the boot scene),
        // pointed at the servers' stand-in on this test's ports,
        // signed in as the login scene leaves it (an account's number in the auto-login record).
        static void Client()
        {
            if (server == null)
            {
                server = new Thread(() => GameServer.Program.Main(new[] { "--auth", "62468", "--game", "26514", "--chat", "26600", "--rank", "26601", "--party", "26602" })) { IsBackground = true };
                server.Start();
            }
            Program.Start();
            EodCdnDownManager.Get.CdnAddress = "http://localhost:26514";
            // The Logo scene's steps: tables loaded, network events registered, the store registered with the shop tables' products.
            Frames(() => EodSceneManager.Get.CurrentScene is EodSceneLogin);
            EodNetworkManager.Get.InitServerInfo();
            EodNetworkManager.Get.AuthenticationServer.url = "http://localhost:62468/Index";
            EodNetworkManager.Get.GameServer.url = "http://localhost:26514/Index";

            ulong number = 0;
            var create = EodNetworkManager.Get.GetEventHandlerTest<CreateAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.ProtocolCode);
            create.OnTransfer = r => r.account = "shop" + DateTime.Now.Ticks;
            create.OnComplete = (result, response) => number = response.authenticationNumber;
            create.Transfer();
            Frames(() => number != 0);
            bool signedIn = false;
            var login = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByAuthNumberEvent>(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.ProtocolCode);
            login.OnTransfer = r => r.authenticationNumber = number;
            login.OnComplete = (result, response) => signedIn = result == 0;
            login.Transfer();
            Frames(() => signedIn);
            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, new CAutoLoginAccount { strAutoLoginNumber = number.ToString() });
        }

        static void Frames(Func<bool> until)
        {
            for (int i = 0; i < 3000 && !until(); i++) { PlayerLoop.RunFrame(); Thread.Sleep(2); }
            Assert.True(until());
        }

        // The lobby window as its prefab holds it.
        static EodUILobby Lobby()
        {
            var go = new GameObject("Lobby");
            go.SetActive(false);
            var lobby = go.AddComponent<EodUILobby>();
            PlayerLoop.FillReferences(lobby);
            go.SetActive(true);
            return lobby;
        }

        static string Capture(Action action)
        {
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { action(); } finally { Console.SetOut(previous); }
            return writer.ToString();
        }

        [Fact]
        public void GemBoughtInTheShopTheLobbyOpensComesBackUnpaid()
        {
            Client();
            IgaworksUnityPluginAOS.Calls.Clear();
            Lobby().OnClickGoodsShop();
            var shop = (EodUIGoodsShop)EodUIManager.Get.GetUIUnit("GoodsShop");
            Frames(() => shop.IsGetShopBuyCountsComplete);
            Assert.Equal("LiveOps.showPopUp(ShopScreen)", IgaworksUnityPluginAOS.Calls.Last());

            var item = shop.groupList[(int)EodUIGoodsShop.eGoodsType.Gem].GetComponentInChildren<EodUIGoodsShopItem>();
            EventDelegate.Execute(item.buttonPurchase.onClick);
            Assert.True(EodUISystemMessage.Get.okCancelNode.activeSelf);
            var log = Capture(() => { EodUISystemMessage.Get.OnOK(); for (int i = 0; i < 10; i++) PlayerLoop.RunFrame(); });

            // Declined by the store: IapManager logs it, nothing goes to the game server, the client is back in the shop.
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gem_100', PurchaseFailureReason: PaymentDeclined", log);
            Assert.Null(EodNetworkManager.Get.GetEventHandlerTest<BuyGemEvent>(PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.ProtocolCode).OnTransfer);
            Assert.False(EodUISystemMessage.Get.Visible);
            Assert.Equal(eStatePosition.GoodsShop, EodStateManager.Get.GetNowState());
        }

        [Fact]
        public void LobbyEntryShowsTheLobbyPopUp()
        {
            Client();
            IgaworksUnityPluginAOS.Calls.Clear();
            var lobby = Lobby();
            lobby.EnterLobbyPostProcessing();
            Frames(() => IgaworksUnityPluginAOS.Calls.Contains("LiveOps.showPopUp(FirstScreen)"));
        }

        [Fact]
        public void PaidReceiptSetByTestReachesTheShopWithOrderAndToken()
        {
            Client();
            string[] result = null;
            var json = JsonConvert.SerializeObject(new { orderId = "GPA.1", productId = ProductId, purchaseToken = "tok" });
            StoreStandIn.PaidReceiptForTest = JsonConvert.SerializeObject(new { Store = "GooglePlay", Payload = JsonConvert.SerializeObject(new { json }) });
            try { IapManager.Instance.CallPaymentRequest(ProductId, (pid, txid, sign) => result = new[] { pid, txid, sign }); }
            finally { StoreStandIn.PaidReceiptForTest = null; }

            Assert.Equal(new[] { "gem_100", "GPA.1", "tok" }, result);
        }

        [Fact]
        public void AnalyticsCallsReachTheStandInsWithTheClientsValues()
        {
            Client();
            IapManager.Instance.DEBUG_MODE = false;
            var analytics = AnalyticsManager.Instance;

            analytics.LogTransaction("gem_100", "Gem 100", "GPA.7", 1200, 60, 25);

            Assert.Contains("LogTransaction(gem_100, Example Games Inc., 1200, 0, 0, KRW)", GoogleAnalyticsV4.Calls);
            Assert.Contains("tracePurchase(gem_100, 1200, 1200, KRW, 260)", Toast.Analytics.GameAnalytics.Calls);
            Assert.Contains("Adbrix.purchase(GPA.7, gem_100, Gem 100, 1200, 1, KR_KRW, Gem 100)", IgaworksUnityPluginAOS.Calls);
            var adjustEvent = Adjust.TrackedEvents.Last();
            Assert.Equal(Tuple.Create(1200.0, "KRW", "GPA.7"), Tuple.Create(adjustEvent.revenue.Value, adjustEvent.currency, adjustEvent.transactionId));
        }
    }
}
