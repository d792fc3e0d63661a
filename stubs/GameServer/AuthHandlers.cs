// Stands in for the game's servers: the authentication server's protocols (accounts, login, server list).
using System;
using PelveBex.EvilOfDarkness.Protocol.Authentication;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // The versions this server runs with; the client's CheckVersion compares its own against them.
        public const uint ApplicationVersion = 1, GameDataVersion = 1;

        void AddAuthentication()
        {
            On<CheckVersion.Request>(CheckVersion.ProtocolCode, (c, r) => new CheckVersion.Response(ApplicationVersion, GameDataVersion));

            On<CheckAccountExistance.Request>(CheckAccountExistance.ProtocolCode, (c, r) =>
                new CheckAccountExistance.Response(world.ByRelation(r.relationType, r.account) != null));

            On<CreateAccount.Request>(CreateAccount.ProtocolCode, (c, r) =>
            {
                if (world.ByRelation(r.relationType, r.account) != null) throw new Fail(Results.DuplicateAccount);
                var account = world.CreateAccount(r.relationType, r.account);
                c.Note = "serial " + account.SerialCode;
                return new CreateAccount.Response(account.SerialCode, account.AuthenticationNumber);
            });

            On<LoginUserByInput.Request>(LoginUserByInput.ProtocolCode, (c, r) =>
            {
                var account = Login(c, world.ByRelation(r.accountRelation, r.account));
                return new LoginUserByInput.Response(account.SerialCode, account.AuthenticationNumber, account.Player.nickname, GameServers(), 0,
                    ChatServers(), PartyServers(), OccupationServers(), RankServers(), DateTime.Now);
            });

            On<LoginUserByAuthNumber.Request>(LoginUserByAuthNumber.ProtocolCode, (c, r) =>
            {
                var account = Login(c, world.ByAuth(r.authenticationNumber));
                return new LoginUserByAuthNumber.Response(account.SerialCode, account.AuthenticationNumber, account.Player.nickname, GameServers(), 0,
                    ChatServers(), PartyServers(), OccupationServers(), RankServers(), DateTime.Now);
            });

            On<GetRecommendGameServer.Request>(GetRecommendGameServer.ProtocolCode, (c, r) =>
            {
                Session(c, r.authenticationNumber);
                return new GetRecommendGameServer.Response(GameServers(), 0);
            });

            On<GetAccountRelation.Request>(GetAccountRelation.ProtocolCode, (c, r) =>
            {
                var account = world.ByRelation(r.relationType, r.account);
                if (account == null) throw new Fail(Results.InvalidAccount);
                return new GetAccountRelation.Response(account.SerialCode);
            });

            On<RelateAccount.Request>(RelateAccount.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r.authenticationNumber);
                var other = world.ByRelation(r.relationType, r.account);
                if (r.relate && other != null && other != account) throw new Fail(Results.DuplicateAccount);
                account.Relation = r.relate ? r.relationType : (sbyte)eAccountRelation.Guest;
                account.Name = r.relate ? r.account : account.SerialCode;
                return new RelateAccount.Response(account.SerialCode, account.AuthenticationNumber);
            });

            On<DeleteAccount.Request>(DeleteAccount.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r.authenticationNumber);
                world.Accounts.Remove(account);
                return new DeleteAccount.Response(account.SerialCode);
            });
        }

        // A login opens a new session: a new cookie, the last login time.
        Account Login(Call call, Account account)
        {
            if (account == null) throw new Fail(Results.InvalidAccount);
            account.Session = world.NewToken(32);
            account.LastLogin = DateTime.Now;
            call.SetCookie = "EODSESSION=" + account.Session;
            call.Note = "user " + account.Player.userId;
            return account;
        }
    }
}
