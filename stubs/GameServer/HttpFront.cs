// Stands in for the game's servers: the HTTP side of the authentication and game servers. A body is the
// JSON of ProtocolBase; as application/octet-stream it is LZ4-compressed then AES-encrypted, and the
// answer goes back the same way. A GET is the CDN: the files of the cdn folder beside the program.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using PelveBex.EvilOfDarkness.Compress;
using PelveBex.EvilOfDarkness.Encrypt;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace GameServer
{
    public sealed class HttpFront
    {
        readonly string name;
        readonly int port;
        readonly Handlers handlers;
        readonly HttpListener listener = new HttpListener();

        public HttpFront(string name, int port, Handlers handlers)
        {
            this.name = name;
            this.port = port;
            this.handlers = handlers;
        }

        public void Start()
        {
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = name }.Start();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, context.Request.Url.AbsolutePath.TrimStart('/'));
                    byte[] data = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("404 Not Found"); // a web server's page for a missing file
                    if (!File.Exists(file)) response.StatusCode = 404;
                    response.OutputStream.Write(data, 0, data.Length);
                    Program.Log(name, "GET " + context.Request.Url.AbsolutePath + " -> " + response.StatusCode);
                    return;
                }
                bool binary = (context.Request.ContentType ?? "").IndexOf("octet-stream", StringComparison.OrdinalIgnoreCase) >= 0;
                byte[] body;
                using (var memory = new MemoryStream()) { context.Request.InputStream.CopyTo(memory); body = memory.ToArray(); }
                if (binary) body = LZ4Compressor.Decompress(AESEncrypt.Decrypt(body));
                string text = Encoding.UTF8.GetString(body).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[0];
                var envelope = JsonConvert.DeserializeObject<ProtocolBase>(text);

                var call = new Call { Envelope = envelope, Cookie = context.Request.Headers["Cookie"] };
                handlers.Handle(call);

                var answer = new ProtocolBase { protocolCode = envelope.protocolCode, version = envelope.version, content = call.Content, resultCode = call.Result };
                byte[] output = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                if (binary) output = AESEncrypt.Encrypt(LZ4Compressor.Compress(output));
                response.ContentType = binary ? "application/octet-stream" : "application/json";
                if (call.SetCookie != null) response.AppendHeader("Set-Cookie", call.SetCookie + "; Path=/");
                response.ContentLength64 = output.Length;
                response.OutputStream.Write(output, 0, output.Length);
                Program.Log(name, (call.Info != null ? call.Info.Name : envelope.protocolCode.ToString()) + " -> " + call.Result + (call.Note != null ? " (" + call.Note + ")" : ""));
            }
            catch (Exception e)
            {
                Program.Log(name, "bad request: " + e.GetType().Name + ": " + e.Message);
                response.StatusCode = 400;
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
