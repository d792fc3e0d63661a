using System;
using System.IO;
using IgaworksUnityAOS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class LoginFlowTests : RunningClient
    {
        [Fact]
        public void ANewPlayerAgreesLogsInOnTheChosenServerSelectsACharacterAndEntersTheLobby()
        {
            IntoTheLobby();
            Assert.Equal(0, entered);
            Assert.Same(EodSceneManager.Get.CurrentScene.GetMyEntity(), EodEntityManager.Get.MyEntity);
            RunUntil(() => false, 300); // the lobby runs on without fault
        }

        // Back to the title: the back key in the lobby goes to the character window, there it asks "back to the server
        // choice?", and its OK loads the login scene; the terms (forgotten when the account was made) are agreed again
        // and the PC login shows the ID the player logged in with.
        [Fact]
        public void TheBackKeyLeadsFromTheLobbyThroughTheCharacterWindowToTheTitle()
        {
            IntoTheLobby();
            BackKeyAndOk<EodSceneCharacterSelect>();
            BackKeyAndOk<EodSceneLogin>();
            var login = AgreeToTheTerms();
            Assert.True(login.gameObject.activeSelf);
            Assert.StartsWith("player", login.inputEnterID.value);
        }

        // The PC login's own checks, before anything is sent: an empty ID, then a password too short, each with its message.
        [Fact]
        public void ThePcLoginRefusesAnEmptyIdAndAShortPassword()
        {
            var login = TheLoginScreen();
            login.inputEnterID.value = string.Empty;
            login.OnClickLogin();
            Assert.Equal("아이디를 입력해주세요.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();

            login.inputEnterID.value = "player1";
            login.inputEnterPassword.value = "abc";
            login.OnClickLogin();
            Assert.Equal("비밀번호는 4~12자로 입력해주세요.", EodUISystemMessage.Get.messageLabel.text);
        }

        // The shop the lobby opens: its pop-up call, then a gem bought through the store, which declines it (the
        // store's stand-in answers unpaid): nothing goes to the game server and the player stays in the shop.
        [Fact]
        public void AGemBoughtInTheLobbysShopComesBackUnpaid()
        {
            IntoTheLobby();
            IgaworksUnityPluginAOS.Calls.Clear();
            Unit<EodUILobby>("Lobby").OnClickGoodsShop();
            var shop = Unit<EodUIGoodsShop>("GoodsShop");
            Assert.True(RunUntil(() => shop.IsGetShopBuyCountsComplete));
            Assert.Contains("LiveOps.showPopUp(ShopScreen)", IgaworksUnityPluginAOS.Calls);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUIGoodsShopEventPackage>("GoodsShopEventPackage").OnClickClose(); // the package tab's event pop-up closed

            var item = shop.groupList[(int)EodUIGoodsShop.eGoodsType.Gem].GetComponentInChildren<EodUIGoodsShopItem>();
            EventDelegate.Execute(item.buttonPurchase.onClick);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.StopState)); // a player's pause before the answer
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try { EodUISystemMessage.Get.OnOK(); RunUntil(() => false, 10); } finally { Console.SetOut(console); }

            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'gem_100', PurchaseFailureReason: PaymentDeclined", log.ToString());
            Assert.Null(EodNetworkManager.Get.GetEventHandlerTest<BuyGemEvent>(PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.ProtocolCode).OnTransfer);
            Assert.Equal(eStatePosition.GoodsShop, EodStateManager.Get.GetNowState());
        }
    }
}
