/*
 * Drives the client's network events against local listeners to check the request path and how
 * failures are reported. A cached manager is built once from a bare GameObject, with its private
 * fields filled by reflection. Each test picks the service type, points a server URL at a local
 * port, wires OnTransfer and OnComplete, and pumps player-loop frames until the completion
 * callback fires. The tests cover the encoded wire format, the session cookie, retries against a
 * server that never answers, the result for a refused connection and the switch to the next game
 * server. Parallel runs are disabled because the player loop, Time settings and the manager
 * singleton are global.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Compress;
using PelveBex.EvilOfDarkness.Encrypt;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Reads the retry count that NetworkEvent keeps to itself.</summary>
    public sealed class ProbeCheckVersionEvent : NetworkEvent<CheckVersion.Request, CheckVersion.Response>
    {
        /// <summary>
        /// The request is created up front so that Transfer has a payload even when no OnTransfer
        /// is set.
        /// </summary>
        public ProbeCheckVersionEvent() { request = new CheckVersion.Request(); }
        public override eProtocolCode ProtocolCode { get { return eProtocolCode.CheckVersion; } }
        public override short ProtocolVersion { get { return 1; } }
        /// <summary>
        /// Exposes the protected retry counter so a test can watch it rise and then reset.
        /// </summary>
        public int Attempts { get { return reconnectionAttemptCount; } }
    }

    /// <summary>
    /// Shares the PlayerLoop collection with ServerTests, so the two classes never pump frames at
    /// the same time.
    /// </summary>
    [Collection("PlayerLoop")]
    public class NetworkEventTests
    {
        /// <summary>
        /// Built on the first call only and reused by every later test in this class.
        /// </summary>
        static EodNetworkManager manager;

        /// <summary>The GameManager prefab's part that the network layer needs: the singleton and its NetworkManager child.</summary>
        static EodNetworkManager Manager(eServiceRelease serviceType)
        {
            // The root is deactivated before EodGameManager is added, so Unity does not run that
            // component's Awake or OnEnable. The singleton and networkManager fields are then set
            // directly through reflection, and Initialize is called explicitly.
            if (manager == null)
            {
                var root = new GameObject("GameManager");
                root.SetActive(false);
                var game = root.AddComponent<EodGameManager>();
                typeof(EodGameManager).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
                var child = new GameObject(EodNetworkManager.GameObjectName.Owner);
                manager = child.AddComponent<EodNetworkManager>();
                typeof(EodGameManager).GetField("networkManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, manager);
                manager.Initialize();
            }
            // Runs on every call, so each test chooses its own service type even when the manager
            // is reused.
            EodGameManager.Get.developerTestOption.connectToServerType = serviceType;
            return manager;
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free port. The listener is stopped at once, so the
        /// port is closed and a connection to it is refused until something starts listening there.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Runs at most max frames and stops early once done holds. The short sleep gives
        /// background socket work time between frames, and the final done() is the result, so a
        /// condition met on the last frame still passes.
        /// </summary>
        static bool RunFrames(Func<bool> done, int max)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                PlayerLoop.RunFrame();
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        [Fact]
        public void EveryEventTheClientAsksForIsALiveComponent()
        {
            var m = Manager(eServiceRelease.LocalMachine);
            // Handlers are live components parented under the manager's transform, and each
            // protocol code resolves to its concrete event type.
            var checkVersion = m.GetEventHandlerTest<CheckVersionEvent>(eProtocolCode.CheckVersion);
            Assert.NotNull(checkVersion);
            Assert.Same(m.transform, checkVersion.transform.parent);
            Assert.IsType<EnterLobbyEvent>(m.GetEventHandlerTest<IEodNetworkEvent>(eProtocolCode.EnterLobby));
            Assert.IsType<StageResultNormalEvent>(m.GetEventHandlerTest<IEodNetworkEvent>(eProtocolCode.StageResultNormal));
        }

        [Fact]
        public void DevelopmentServiceSendsCompressedEncryptedAndParsesTheAnswer()
        {
            var m = Manager(eServiceRelease.Development);
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            ProtocolBase received = null;
            string contentType = null;
            // The handler undoes the client's encoding in reverse order: AES decrypt, then LZ4
            // decompress, then UTF-8 JSON. It answers with the same layers applied the other way
            // round, carrying a CheckVersion response of 7 and 3.
            listener.BeginGetContext(ar =>
            {
                var ctx = listener.EndGetContext(ar);
                var body = new MemoryStream();
                ctx.Request.InputStream.CopyTo(body);
                contentType = ctx.Request.ContentType;
                received = JsonConvert.DeserializeObject<ProtocolBase>(Encoding.UTF8.GetString(LZ4Compressor.Decompress(AESEncrypt.Decrypt(body.ToArray()))));
                var answer = new ProtocolBase { protocolCode = received.protocolCode, version = received.version, resultCode = 0, content = JsonConvert.SerializeObject(new CheckVersion.Response(7, 3)) };
                var bytes = AESEncrypt.Encrypt(LZ4Compressor.Compress(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer))));
                // Only "SID=abc" is kept as the session key; the Path attribute after the
                // semicolon is dropped.
                ctx.Response.Headers.Add("Set-Cookie", "SID=abc; Path=/");
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }, null);
            try
            {
                m.AuthenticationServer = new ServerConnection { url = "http://127.0.0.1:" + port + "/Index" };
                var ev = m.GetEventHandlerTest<CheckVersionEvent>(eProtocolCode.CheckVersion);
                ev.Reset();
                int result = -1;
                CheckVersion.Response response = null;
                // OnTransfer runs before the request is sent, so the 42 it writes is what the
                // server later finds in the request content.
                ev.OnTransfer = request => request.authenticationNumber = 42;
                ev.OnComplete = (r, p) => { result = r; response = p; };
                ev.Transfer();

                Assert.True(RunFrames(() => response != null, 3000));
                Assert.Equal(0, result);
                Assert.Equal(7u, response.applicationVersion);
                Assert.Equal(3u, response.gameDataVersion);
                Assert.Equal(eProtocolCode.CheckVersion, received.protocolCode);
                Assert.Equal(42ul, JsonConvert.DeserializeObject<CheckVersion.Request>(received.content).authenticationNumber);
                Assert.Equal("application/octet-stream", contentType);
                Assert.Equal("SID=abc", m.AuthenticationServer.sessionKey);
                // After completion the event returns to its None state, ready for another
                // transfer.
                Assert.Equal(CheckVersionEvent.eState.None, ev.State);
            }
            finally { listener.Close(); }
        }

        [Fact]
        public void ASilentServerIsRetriedThreeTimesThenAnswered650()
        {
            var m = Manager(eServiceRelease.LocalMachine);
            var silent = new TcpListener(IPAddress.Loopback, 0);
            // Without Accept the TCP handshake still completes through the backlog, so the client
            // connects and then waits for a reply.
            silent.Start(); // accepts connections and never answers
            // At one second per frame, a wait measured in seconds becomes a frame count, so 200
            // frames are enough to run out every timeout.
            Time.captureFramerate = 1; // one second a frame
            try
            {
                m.AuthenticationServer = new ServerConnection { url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/Index" };
                // A fresh probe object, not registered with the manager, is used so that its retry
                // count can be read.
                var ev = new GameObject("probe").AddComponent<ProbeCheckVersionEvent>();
                int result = -1;
                var seen = new List<int>();
                ev.OnComplete = (r, p) => { result = r; Assert.Null(p); };
                ev.Transfer();
                int frames = 0;
                // Records each distinct attempt count as frames pass. The first four seen must be
                // 0, 1, 2 and 3: the first attempt and three retries.
                Assert.True(RunFrames(() => { frames++; if (!seen.Contains(ev.Attempts)) seen.Add(ev.Attempts); return result != -1; }, 200));
                Assert.Equal(650, result);
                Assert.Equal(new[] { 0, 1, 2, 3 }, seen.GetRange(0, 4));
                // Four waits of ConnectionWaitingSecondsMax each must have elapsed, and after the
                // final 650 result the counter is back at 0.
                Assert.True(frames > 4 * NetworkEvent<CheckVersion.Request, CheckVersion.Response>.ConnectionWaitingSecondsMax);
                Assert.Equal(0, ev.Attempts);
            }
            finally { Time.captureFramerate = 0; silent.Stop(); }
        }

        [Fact]
        public void ARefusedConnectionIsAnswered601()
        {
            var m = Manager(eServiceRelease.LocalMachine);
            // A closed port from FreePort makes the connection refused, which is reported as 601
            // rather than the 650 of the silent-server path.
            m.AuthenticationServer = new ServerConnection { url = "http://127.0.0.1:" + FreePort() + "/Index" };
            var ev = m.GetEventHandlerTest<CheckVersionEvent>(eProtocolCode.CheckVersion);
            ev.Reset();
            int result = -1;
            ev.OnTransfer = null;
            ev.OnComplete = (r, p) => result = r;
            ev.Transfer();
            Assert.True(RunFrames(() => result != -1, 3000));
            Assert.Equal(601, result);
            Assert.Equal(CheckVersionEvent.eState.None, ev.State);
        }

        [Fact]
        public void AGameServerThatRefusesTheConnectionGivesWayToAnother()
        {
            var m = Manager(eServiceRelease.Publish);
            // Under Publish both game server addresses are closed ports. The failed request
            // reports 601 and moves CurrentGameServerIndex from 0 to 1.
            m.SetupGameServers(new[] { new PelveBex.NetworkAddress { address = "http://127.0.0.1:" + FreePort() + "/Index" }, new PelveBex.NetworkAddress { address = "http://127.0.0.1:" + FreePort() + "/Index" } });
            m.CurrentGameServerIndex = 0;
            var ev = m.GetEventHandlerTest<EnterLobbyEvent>(eProtocolCode.EnterLobby);
            ev.Reset();
            int result = -1;
            ev.OnTransfer = null;
            ev.OnComplete = (r, p) => result = r;
            ev.Transfer();
            Assert.True(RunFrames(() => result != -1, 3000));
            Assert.Equal(601, result);
            Assert.Equal(1, m.CurrentGameServerIndex);
        }
    }
}
