using System;
using System.IO;
using System.Reflection;
using System.Threading;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class LobbyTests
    {
        static bool RunUntil(Func<bool> done, int frames)
        {
            for (int i = 0; i < frames && !done(); i++) { PlayerLoop.RunFrame(); Thread.Sleep(2); }
            return done();
        }

        // Logged in as the PC login window does (account checked, made, logged in by input), a character selected in
        // the character window, the lobby runs all its loading tasks and the server answers its entry with 0.
        [Fact]
        public void LoggedInPlayerLoadsTheLobbyAndEntersIt()
        {
            new Thread(() => GameServer.Program.Main(new[] { "--auth", "61468", "--game", "25514", "--chat", "25600", "--rank", "25601", "--party", "25602" })) { IsBackground = true }.Start();
            var before = UnityEngine.Object.FindObjectsOfType<Transform>();
            string prefs = Application.persistentDataPath;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "LobbyTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Reload();
            Exception thrown = null;
            Action<Exception> onException = e => thrown = thrown ?? e;
            PlayerLoop.ExceptionThrown += onException;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += LobbyScenes.BuildMap;
            try
            {
                Program.Start();
                LobbyScenes.FillDataManager(EodDataManager.Get);
                Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene != null, 2000));
                // What the Logo scene does before login: every table loaded, the item table set up.
                var tables = EodGameManager.Get.StartCoroutine(EodGameManager.Get.GameDatascriptManager.Load());
                Assert.True(RunUntil(() => tables.done, 2000));
                PlayerDataGenerator.SetupItemTable();
                var net = EodNetworkManager.Get;
                net.Initialize();
                net.AuthenticationServer = new ServerConnection { url = "http://127.0.0.1:61468/Index" };
                typeof(EodNetworkManager).GetField("localGameServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(net, new ServerConnection { url = "http://127.0.0.1:25514/Index" });

                string account = "lobby" + Environment.TickCount;
                bool? exists = null;
                var check = net.GetEventHandlerTest<CheckAccountExistanceEvent>(eProtocolCode.CheckAccountExistance);
                check.OnTransfer = r => { r.account = account; r.relationType = 1; };
                check.OnComplete = (r, p) => exists = r == 0 && p.existance;
                check.Transfer();
                Assert.True(RunUntil(() => exists != null, 3000));
                Assert.False(exists.Value);
                int created = -1;
                var create = net.GetEventHandlerTest<CreateAccountEvent>(eProtocolCode.CreateAccount);
                create.OnTransfer = r => { r.account = account; r.relationType = 1; };
                create.OnComplete = (r, p) => created = r;
                create.Transfer();
                Assert.True(RunUntil(() => created == 0, 3000));
                PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response login = null;
                var byInput = net.GetEventHandlerTest<LoginUserByInputEvent>(eProtocolCode.LoginUserByInput);
                byInput.OnTransfer = r => { r.account = account; r.accountRelation = 1; r.deviceModel = SystemInfo.deviceModel; r.deviceOs = SystemInfo.operatingSystem; r.platformType = (sbyte)Application.platform; };
                byInput.OnComplete = (r, p) => login = r == 0 ? p : null;
                byInput.Transfer();
                Assert.True(RunUntil(() => login != null, 3000));

                // What the login window does with the answer.
                EodGameManager.Get.SetConnectedServerDateTime(login.currentServerDatetime);
                net.ReceiveLoginInformation(login.gameServers, login.partyServers, login.occupationWarServers, login.rankingServers, login.chattingServers, login.recommendGameServerIndex);
                EodDataManager.Get.Nickname = login.nickname;
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAccountClass, new CUserAccount { strUserID = account, strUserPassword = "" }, eClass.None);
                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, new CAutoLoginAccount { strUserID = "0", strAutoLoginNumber = login.authenticationNumber.ToString() }, eClass.None);
                // The login window loads the lobby at once, but the lobby needs a selected character: the character
                // window gets one (the login scene's OnGamePlay opens it); its start button then loads the lobby.
                EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.CharacterSelect, eInGameMode.Normal);
                EodUICharacterSelect select = null;
                Assert.True(RunUntil(() => thrown != null || ((select = EodUIManager.Get.GetUIUnit("SelectCharacter") as EodUICharacterSelect) != null && select.nowSelectSlotIndex == 0), 3000));
                Assert.Null(thrown);
                select.OnStartGamePlay();

                // The lobby's own answer handler runs, and the test sees the result it was given.
                var enter = net.GetEventHandlerTest<EnterLobbyEvent>(eProtocolCode.GAME_ENTER_LOBBY);
                enter.OnComplete = null;
                int entered = -1;
                RunUntil(() => enter.OnComplete != null || thrown != null, 3000);
                Assert.Null(thrown);
                Assert.NotNull(enter.OnComplete);
                var lobbys = enter.OnComplete;
                enter.OnComplete = (r, p) => { entered = r; lobbys(r, p); };
                Assert.True(RunUntil(() => entered >= 0, 3000));
                Assert.Equal(0, entered);
                Assert.True(EodSceneManager.Get.isLoadingComplete);
                Assert.Same(EodSceneManager.Get.CurrentScene.GetMyEntity(), EodEntityManager.Get.MyEntity);
                RunUntil(() => thrown != null, 1000); // the lobby runs on (idle, attendance, ranking) without fault
                Assert.Null(thrown);
            }
            finally
            {
                PlayerLoop.ExceptionThrown -= onException;
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= LobbyScenes.BuildMap;
                foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
                    if (t.parent == null && Array.IndexOf(before, t) < 0) UnityEngine.Object.DestroyImmediate(t.gameObject);
                Application.persistentDataPath = prefs;
                PlayerPrefs.Reload();
            }
        }
    }
}
