// Stands in for the game's servers: turns a request envelope into its protocol's Request type, runs the
// handler of that protocol and writes its Response. A protocol without a handler answers an error.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PelveBex;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace GameServer
{
    public sealed class Call
    {
        public ProtocolBase Envelope;
        public string Cookie;
        public ProtocolInfo Info;
        public object Request;
        public int Result;
        public string Content;
        public string SetCookie;
        public string Note;
        public bool KeepNulls;
    }

    public sealed partial class Handlers
    {
        readonly World world;
        readonly ProtocolRegistry registry;
        readonly Ports ports;
        readonly Dictionary<eProtocolCode, Func<Call, object>> table = new Dictionary<eProtocolCode, Func<Call, object>>();

        public int Count { get { return table.Count; } }

        public Handlers(World world, ProtocolRegistry registry, Ports ports)
        {
            this.world = world;
            this.registry = registry;
            this.ports = ports;
            AddAuthentication();
            AddGame();
            AddMore();
            AddAchievements();
            AddAccount();
            AddQuests();
            AddShop();
            AddJewelry();
            AddGuilds();
            AddItems();
            AddServants();
            AddSpecialStages();
            AddStageJobs();
            AddCheatSetups();
            AddPvp();
            AddGuildWar();
            AddGuildShop();
            AddOccupationWar();
            AddProgress();
        }

        void On<TRequest>(eProtocolCode code, Func<Call, TRequest, object> handler)
        {
            table[code] = call => handler(call, (TRequest)call.Request);
        }

        public void Handle(Call call)
        {
            call.Info = registry.Find(call.Envelope.protocolCode);
            Func<Call, object> handler;
            if (call.Info == null || !table.TryGetValue(call.Info.Code, out handler))
            {
                call.Result = Results.UnknownProtocol;
                call.Note = "no handler";
                return;
            }
            try
            {
                call.Request = string.IsNullOrEmpty(call.Envelope.content) ? Activator.CreateInstance(call.Info.Request)
                    : JsonConvert.DeserializeObject(call.Envelope.content, call.Info.Request);
                object response;
                lock (world.Lock) response = handler(call);
                var game = response as ProtocolGameResponse;
                if (game != null) game.nowTime = DateTime.Now;
                if (!call.KeepNulls) FillArrays(response);
                call.Result = Results.Success;
                call.Content = response == null ? null : JsonConvert.SerializeObject(response);
            }
            catch (Fail fail)
            {
                call.Result = fail.Code;
            }
            catch (Exception e) when (e is JsonException || e is ArithmeticException || e is InvalidCastException)
            {
                call.Result = Results.BadParameter;
                call.Note = e.Message;
            }
        }

        // Lists the response leaves unset go out empty rather than null, as a server's queries return them.
        static void FillArrays(object response)
        {
            if (response == null) return;
            foreach (var field in response.GetType().GetFields())
                if (field.FieldType.IsArray && field.GetValue(response) == null)
                    field.SetValue(response, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        }

        Account Session(Call call, ulong authenticationNumber)
        {
            var account = world.ByAuth(authenticationNumber);
            if (account == null || account.Session == null) throw new Fail(Results.InvalidAuth);
            if (call.Cookie == null || !call.Cookie.Contains(account.Session)) call.SetCookie = "EODSESSION=" + account.Session;
            return account;
        }

        Account Session(Call call, ProtocolGameRequest request) { return Session(call, request.authenticationNumber); }

        Character CharacterOf(Account account, ulong characterId)
        {
            var character = account.Characters.FirstOrDefault(c => c.Id == characterId);
            if (character == null) throw new Fail(Results.CharacterNotFound);
            return character;
        }

        Character CharacterOf(Call call, ProtocolGameRequest request) { return CharacterOf(Session(call, request), request.characterId); }

        NetworkAddress[] GameServers() { return new[] { new NetworkAddress { address = "http://127.0.0.1:" + ports.Game + "/Index", port = ports.Game } }; }
        NetworkAddress[] ChatServers() { return new[] { new NetworkAddress { address = "127.0.0.1", port = ports.Chat } }; }
        NetworkAddress[] PartyServers() { return new[] { new NetworkAddress { address = "127.0.0.1", port = ports.Party } }; }
        NetworkAddress[] RankServers() { return new[] { new NetworkAddress { address = "127.0.0.1", port = ports.Rank } }; }
        NetworkAddress[] OccupationServers() { return new[] { new NetworkAddress { address = "127.0.0.1", port = ports.Occupation } }; }
    }
}
