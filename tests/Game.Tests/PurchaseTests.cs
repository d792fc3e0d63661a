using System;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// Static, so every test in the process shares the one server thread.
        /// </summary>
        static Thread server;
        /// <summary>
        /// Read when the instance is built, before the constructor moves the path, so Dispose can
        /// restore it.
        /// </summary>
        readonly string preferences = Application.persistentDataPath;

        // What these tests leave stays out of the user's preferences; frames take a fixed time.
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

        // The client as the start builds it (tables, managers, network events and store set up by the boot scene), its
        // CDN the servers' stand-in on this test's ports.
        static void Client()
        {
            // The null check starts the server once; later calls only start the client again.
            if (server == null)
            {
                server = new Thread(() => GameServer.Program.Main(new[] { "--auth", "62468", "--game", "26514", "--chat", "26600", "--rank", "26601", "--party", "26602" })) { IsBackground = true };
                server.Start();
            }
            Program.Start();
            EodCdnDownManager.Get.CdnAddress = "http://localhost:26514";
            // The Logo scene's steps: tables loaded, network events registered, the store registered with the shop tables' products.
            Frames(() => EodSceneManager.Get.CurrentScene is EodSceneLogin);
        }

        static void Frames(Func<bool> until)
        {
            // Runs at most 3000 frames with a 2 ms sleep each, so the wait is at least 6 s. The
            // assert below fails if the condition still does not hold.
            for (int i = 0; i < 3000 && !until(); i++) { PlayerLoop.RunFrame(); Thread.Sleep(2); }
            Assert.True(until());
        }

        [Fact]
        public void PaidReceiptSetByTestReachesTheShopWithOrderAndToken()
        {
            Client();
            string[] result = null;
            var json = JsonConvert.SerializeObject(new { orderId = "GPA.1", productId = ProductId, purchaseToken = "tok" });
            // The purchase JSON is a string inside an object, which is serialized again as the
            // Payload string of the outer receipt.
            StoreStandIn.PaidReceiptForTest = JsonConvert.SerializeObject(new { Store = "GooglePlay", Payload = JsonConvert.SerializeObject(new { json }) });
            // The finally clears the receipt even if the call throws, so a later test does not see
            // it.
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
            // Last() takes the most recently tracked event, which is the one added by
            // LogTransaction above.
            var adjustEvent = Adjust.TrackedEvents.Last();
            Assert.Equal(Tuple.Create(1200.0, "KRW", "GPA.7"), Tuple.Create(adjustEvent.revenue.Value, adjustEvent.currency, adjustEvent.transactionId));
        }
    }
}
