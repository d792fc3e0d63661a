using System.IO;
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
    }
}
