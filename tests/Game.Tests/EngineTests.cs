using System.IO;
using System.Linq;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class EngineTests : RunningClient
    {
        // The player logs in and quits; the preferences are written at quit, so the next start (its preferences read
        // again from the file) shows the PC login with the saved ID and password once the terms are agreed (the account
        // made at the first login cleared the earlier agreement).
        [Fact]
        public void ASecondStartFindsTheSavedIdInThePcLogin()
        {
            IntoTheLobby();
            var saved = new CUserAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAccountClass, saved));
            File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
            PlayerLoop.Quit();

            TakeDownTheWorld();
            PlayerLoop.QuitRequested = false;
            PlayerPrefs.Reload();
            Program.Start();
            AgreeToTheTerms();
            var login = Unit<EodUIIntro>("Intro").pcLogin;
            Assert.True(login.gameObject.activeInHierarchy);
            Assert.StartsWith("player", saved.strUserID);
            Assert.Equal(new[] { saved.strUserID, "secret1" }, new[] { login.inputEnterID.value, login.inputEnterPassword.value });
        }

        // Two armour pieces taken off in the lobby's inventory (the item window's clear button): the armour tab lists the
        // pieces worn by slot, then the two taken off sorted by grade, level and slot; the server holds them in the bag.
        [Fact]
        public void TheInventorySortsTwoArmourPiecesTakenOff()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            inventory.m_ArmorTab.value = true;
            foreach (int code in new[] { 151102001, 151103001 })
            {
                inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo.GeneralTypeCode == code).OnClickItem();
                var info = inventory.m_InvenSelectItemInfo;
                info.OnClickInvenItemClear();
                Assert.True(RunUntil(() => !info.m_itemInfo.IsEquipCheck));
            }
            Assert.Equal(new[] { 151105001, 151107001, 151106001, 151103001, 151102001 }, inventory.m_InvenItemSlotList.Select(s => (int)s.m_itemInfo.GeneralTypeCode));
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            var bag = Ask(Ev<GetItemInventoryEvent>(GetItemInventory.ProtocolCode), r => { r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber); r.characterId = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID; }).items;
            Assert.Equal(new[] { 151102001, 151103001 }, bag.Select(i => i.itemCode).OrderBy(c => c));
        }

        // The character window's player data starts Facebook (the Android build's Facebook manager); the SDK's stand-in
        // initialises with no user signed in, and the analytics then ask for the deferred app link, which is empty: no
        // install from Facebook is traced.
        [Fact]
        public void FacebookInitialisesWithNoUserAndAnEmptyDeepLink()
        {
            IntoTheLobby();
            Assert.True(RunUntil(() => FB.Calls.Contains("Mobile.FetchDeferredAppLinkData()")));
            Assert.Contains("Init()", FB.Calls);
            Assert.True(FB.IsInitialized);
            Assert.False(FB.IsLoggedIn);
            Assert.DoesNotContain(Toast.Analytics.GameAnalytics.Calls, c => c.StartsWith("traceFacebookInstall"));
        }
    }
}
