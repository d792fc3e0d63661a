using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class LoginFlowTests
    {
        static bool RunUntil(Func<bool> done, int frames = 4000)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            return done();
        }

        static T Unit<T>(string key) where T : EodUIBase { return EodUIManager.Get.GetUIUnit(key) as T; }

        // The player's way in, from the start against the servers' stand-in on the ports the client's local setting names.
        [Fact]
        public void ANewPlayerAgreesCreatesAnAccountOnTheChosenServerAndEntersTheLobby()
        {
            var errors = new List<Exception>();
            PlayerLoop.ExceptionThrown += errors.Add;
            new Thread(() => GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
            string preferences = Application.persistentDataPath; // a new player's: none of the user's
            Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LoginFlowTests");
            PlayerPrefs.Reload();
            PlayerPrefs.DeleteAll();
            Program.Start();

            Assert.True(RunUntil(() => Unit<EodUIAccessTerms>("AccessTerms") != null), string.Join("\n", errors));
            var terms = Unit<EodUIAccessTerms>("AccessTerms");
            terms.toggleFirstAccessCheck.value = terms.toggleSecondAccessCheck.value = true;
            terms.OnClickAgreeAccess();

            var login = Unit<EodUIIntro>("Intro").pcLogin;
            login.inputEnterID.value = "player1";
            login.inputEnterPassword.value = "secret1";
            login.OnClickLogin();
            var popup = Unit<EodUIIntro>("Intro").m_serverListPopup;
            var slot = Assert.Single(popup.m_serverList);
            slot.OnClickServerConnect();

            var account = new CAutoLoginAccount();
            Assert.True(RunUntil(() => EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE)), string.Join("\n", errors));
            PlayerLoop.ExceptionThrown -= errors.Add;
            Application.persistentDataPath = preferences;
            PlayerPrefs.Reload();
            Assert.NotEqual("0", account.strAutoLoginNumber);
        }
    }
}
