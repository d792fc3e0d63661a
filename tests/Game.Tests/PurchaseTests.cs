using System;
using System.IO;
using System.Linq;
using com.adjust.sdk;
using IgaworksUnityAOS;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests
    {
        const string ProductId = "gem_100";

        // The store is set up once, as EodSceneLogo does: each table product registered under the store name it is given.
        static IapManager Store()
        {
            if (IapManager.Instance == null)
            {
                new GameObject("IapManager").AddComponent<IapManager>();
                PlayerLoop.RunFrame();
                IapManager.Instance.InitializePurchasing((builder, type, name) => builder.AddProduct(ProductId, type, new IDs { { ProductId, name } }));
            }
            return IapManager.Instance;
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
        public void ShopPurchaseComesBackUnpaid()
        {
            string paid = null;
            var log = Capture(() => Store().CallPaymentRequest(ProductId, (pid, txid, sign) => paid = pid));

            Assert.Null(paid);
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gem_100', PurchaseFailureReason: PaymentDeclined", log);
        }

        [Fact]
        public void PaidReceiptSetByTestReachesTheShopWithOrderAndToken()
        {
            string[] result = null;
            var json = JsonConvert.SerializeObject(new { orderId = "GPA.1", productId = ProductId, purchaseToken = "tok" });
            StoreStandIn.PaidReceiptForTest = JsonConvert.SerializeObject(new { Store = "GooglePlay", Payload = JsonConvert.SerializeObject(new { json }) });
            try { Store().CallPaymentRequest(ProductId, (pid, txid, sign) => result = new[] { pid, txid, sign }); }
            finally { StoreStandIn.PaidReceiptForTest = null; }

            Assert.Equal(new[] { "gem_100", "GPA.1", "tok" }, result);
        }

        [Fact]
        public void AnalyticsCallsReachTheStandInsWithTheClientsValues()
        {
            Store().DEBUG_MODE = false;
            var go = new GameObject("AnalyticsManager");
            go.AddComponent<GoogleAnalyticsV4>();
            go.AddComponent<AnalyticsManager>();
            var analytics = AnalyticsManager.Instance;

            analytics.LogTransaction("gem_100", "Gem 100", "GPA.7", 1200, 60, 25);
            analytics.OpenShopPopupWindow();

            Assert.Contains("LogTransaction(gem_100, Example Games Inc., 1200, 0, 0, KRW)", GoogleAnalyticsV4.Calls);
            Assert.Contains("tracePurchase(gem_100, 1200, 1200, KRW, 260)", Toast.Analytics.GameAnalytics.Calls);
            Assert.Contains("Adbrix.purchase(GPA.7, gem_100, Gem 100, 1200, 1, KR_KRW, Gem 100)", IgaworksUnityPluginAOS.Calls);
            Assert.Equal("LiveOps.showPopUp(ShopScreen)", IgaworksUnityPluginAOS.Calls.Last());
            var adjustEvent = Adjust.TrackedEvents.Last();
            Assert.Equal(Tuple.Create(1200.0, "KRW", "GPA.7"), Tuple.Create(adjustEvent.revenue.Value, adjustEvent.currency, adjustEvent.transactionId));
        }
    }
}
