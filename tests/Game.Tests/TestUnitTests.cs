using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class TestUnitTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;

        // The GameManager prefab's part the test units reach: the singleton, its NetworkManager child with every event.
        static EodNetworkManager Network(string url)
        {
            var root = new GameObject("GameManager");
            root.SetActive(false);
            var game = root.AddComponent<EodGameManager>();
            typeof(EodGameManager).GetField("singleton", Any).SetValue(null, game);
            var manager = new GameObject(EodNetworkManager.GameObjectName.Owner).AddComponent<EodNetworkManager>();
            typeof(EodGameManager).GetField("networkManager", Any).SetValue(game, manager);
            game.developerTestOption.connectToServerType = eServiceRelease.LocalMachine;
            manager.Initialize();
            manager.AuthenticationServer = new ServerConnection { url = url };
            return manager;
        }

        static EodTestCreateAccountUser Unit(string name, params string[] accounts)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            var unit = go.AddComponent<EodTestCreateAccountUser>();
            unit.users = new UserData[accounts.Length];
            for (int i = 0; i < accounts.Length; i++)
                unit.users[i] = new UserData { account = new AccountData(accounts[i], "nick") };
            return unit;
        }

        static bool RunFrames(System.Func<bool> done, int max)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            return done();
        }

        [Fact]
        public void ManagerRunsAUnitsEventsAgainstTheServerThenMovesToTheNextUnit()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var seen = new List<KeyValuePair<int, string>>();
            var server = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    var request = JsonConvert.DeserializeObject<ProtocolBase>(body);
                    var account = JsonConvert.DeserializeAnonymousType(request.content, new { account = "" }).account;
                    lock (seen) seen.Add(new KeyValuePair<int, string>((int)request.protocolCode, account));
                    object content = request.protocolCode == eProtocolCode.CheckAccountExistance ? (object)new { existance = true } : new { authenticationNumber = 77 };
                    var answer = new ProtocolBase { protocolCode = request.protocolCode, version = request.version, resultCode = 0, content = JsonConvert.SerializeObject(content) };
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                Network("http://127.0.0.1:" + port + "/Index");
                var first = Unit("CreateAccountUser", "tester");
                var second = Unit("NoUsers");
                var managerObject = new GameObject("TestManager");
                managerObject.SetActive(false);
                var testManager = managerObject.AddComponent<EodTestManager>();
                testManager.testUnits = new EodTestBase[] { first, second };
                managerObject.SetActive(true);

                Assert.True(RunFrames(() => first.Complete, 3000));
                // The second unit waits until the first is complete; its index comes next.
                Assert.False(second.Complete);
                Assert.Equal(1, second.TestIndex);
                Assert.True(RunFrames(() => !first.gameObject.activeSelf && second.Complete, 100));
                Assert.False(first.Stopped);

                // Delete runs only for an account found at the existence step's send, logout never: both are skipped.
                lock (seen)
                    Assert.Equal(new[] { (int)CheckAccountExistance.ProtocolCode, (int)LoginUserByInput.ProtocolCode, (int)CreateAccount.ProtocolCode }, seen.ConvertAll(r => r.Key));
                Assert.All(seen, r => Assert.Equal("tester", r.Value));
            }
            finally { listener.Close(); }
        }
    }
}
