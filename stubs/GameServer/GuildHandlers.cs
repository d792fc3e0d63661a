// Stands in for the game's servers: the guilds (made, found, joined by request or at once, managed by their master,
// left, deleted, ranked), kept in World.Guilds with each player's guild, membership and requests to join.
using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Code = PelveBex.EvilOfDarkness.Result.Code;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // The rules the guild windows show: 50 members at most (EodUIGuildListSlot), a description of 5 to 100 characters
        // (EodUIGuildInfoMark's message), a new name and a new mark priced in gems by DefaultValue 1002014 and 1002015.
        const int GuildMembersMax = 50, GuildNamePriceCode = 1002014, GuildMarkPriceCode = 1002015;

        Guild GuildView(Guild guild)
        {
            var members = world.Accounts.Where(a => a.Player.guildId == guild.guildId).ToList();
            guild.memberCount = members.Count;
            guild.members = members.Select(world.Cache).ToArray();
            guild.masterPlayer = members.Where(a => a.Player.userId == guild.masterPlayerId).Select(world.Cache).FirstOrDefault();
            guild.requestPlayers = world.Accounts.Where(a => a.GuildRequests.Contains(guild.guildId)).Select(world.Cache).ToArray();
            return guild;
        }

        // The guild of a player of one of the given ranks.
        Guild GuildOf(Account account, params eGuildMembership[] ranks)
        {
            Guild guild;
            if (!world.Guilds.TryGetValue(account.Player.guildId, out guild)) throw new Fail((int)Code.ERROR_MEMBERSHIP_IS_NOT_GUILD);
            if (!ranks.Contains((eGuildMembership)account.Player.guildMembership)) throw new Fail(Results.BadParameter);
            return guild;
        }

        // A player joins a guild (its requests to others are dropped) or, with none, leaves one.
        void SetGuild(Account account, Guild guild, eGuildMembership membership)
        {
            var p = account.Player;
            p.guildId = guild?.guildId ?? 0;
            p.guildName = guild?.name ?? string.Empty;
            p.guildMembership = (sbyte)membership;
            foreach (var x in account.Characters) x.Data.basicInfo.guild = p.guildId;
            if (guild != null) account.GuildRequests.Clear();
        }

        Account MemberOf(Guild guild, ulong userId)
        {
            var member = world.ByUser(userId);
            if (member == null || member.Player.guildId != guild.guildId) throw new Fail(Results.BadParameter);
            return member;
        }

        // The price in gems that a DefaultValue row gives, taken from the player.
        void Pay(Account account, int priceCode)
        {
            int price = (int)float.Parse(World.Table("DefaultValue")[priceCode][1], System.Globalization.CultureInfo.InvariantCulture);
            if (account.Player.moneyGameCash < price) throw new Fail(Results.NotEnoughMoney);
            account.Player.moneyGameCash -= price;
        }

        // Guilds by level, then experience (GetGuild's rank and the level ranking), or by guild war points.
        System.Collections.Generic.List<Guild> RankedGuilds(bool byWarPoint)
        {
            return (byWarPoint ? world.Guilds.Values.OrderByDescending(g => g.guildWarRecord?.warPoint ?? 0) : world.Guilds.Values.OrderByDescending(g => g.level).ThenByDescending(g => g.experience)).ToList();
        }

        GuildRank[] Ranks(System.Collections.Generic.List<Guild> ranked, bool byWarPoint)
        {
            return ranked.Select((g, i) => new GuildRank(GuildView(g), eGuildRankType.Experience, i + 1, byWarPoint ? (long)(g.guildWarRecord?.warPoint ?? 0) : g.experience)).ToArray();
        }

        void AddGuilds()
        {
            On<CheckGuildName.Request>(CheckGuildName.ProtocolCode, (c, r) =>
            {
                Session(c, r);
                if (string.IsNullOrWhiteSpace(r.guildName)) throw new Fail(Results.BadParameter);
                if (world.Guilds.Values.Any(g => g.name == r.guildName)) throw new Fail(Results.GuildNameTaken);
                return new CheckGuildName.Response { registerKey = r.guildName };
            });

            On<CreateGuild.Request>(CreateGuild.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                if (account.Player.guildId != 0 || string.IsNullOrWhiteSpace(r.guildName)) throw new Fail(Results.BadParameter);
                if (world.Guilds.Values.Any(g => g.name == r.guildName)) throw new Fail(Results.GuildNameTaken);
                var guild = new Guild { guildId = world.NextId(), name = r.guildName, markCode = r.guildMarkCode, markBorderCode = r.guildMarkBorderCode,
                    markEffectCode = r.guildMarkEffectCode, description = r.description, level = 1, masterPlayerId = account.Player.userId, memberCount = 1 };
                world.Guilds[guild.guildId] = guild;
                SetGuild(account, guild, eGuildMembership.Master);
                c.Note = "guild " + guild.guildId;
                return new CreateGuild.Response { guild = GuildView(guild) };
            });

            On<GetGuild.Request>(GetGuild.ProtocolCode, (c, r) =>
            {
                Session(c, r);
                Guild guild;
                if (!world.Guilds.TryGetValue(r.guildId, out guild)) throw new Fail(Results.BadParameter);
                return new GetGuild.Response { guild = GuildView(guild), rankByGuildLevel = RankedGuilds(false).IndexOf(guild) + 1 };
            });

            // The lobby asks which guild the player is in (none: id 0) and the membership held there.
            On<CheckGuildMembership.Request>(CheckGuildMembership.ProtocolCode, (c, r) =>
            {
                var p = Session(c, r).Player;
                Guild guild;
                world.Guilds.TryGetValue(p.guildId, out guild);
                return new CheckGuildMembership.Response { joinedGuildId = p.guildId, joinedGuildName = p.guildName, joinedGuildMarkCode = guild?.markCode ?? 0, membership = (eGuildMembership)p.guildMembership };
            });

            // The guild window's lists: the guilds the player is not in, the one of the name searched, those that hold the player's request.
            On<GetRecommendGuilds.Request>(GetRecommendGuilds.ProtocolCode, (c, r) =>
            {
                var p = Session(c, r).Player;
                return new GetRecommendGuilds.Response { recommendGuilds = world.Guilds.Values.Where(g => g.guildId != p.guildId).Select(GuildView).ToArray() };
            });
            On<SearchGuild.Request>(SearchGuild.ProtocolCode, (c, r) =>
            {
                Session(c, r);
                var found = world.Guilds.Values.FirstOrDefault(g => g.name == r.name);
                return new SearchGuild.Response { findGuild = found == null ? null : GuildView(found) };
            });
            On<GetRequestJoinGuilds.Request>(GetRequestJoinGuilds.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                return new GetRequestJoinGuilds.Response { requestGuilds = account.GuildRequests.Select(id => GuildView(world.Guilds[id])).ToArray() };
            });

            // A player without a guild joins an open one that has room: at once, or as a request where the guild asks its permission.
            On<RequestJoinGuild.Request>(RequestJoinGuild.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                Guild guild;
                if (account.Player.guildId != 0 || !world.Guilds.TryGetValue(r.guildId, out guild)) throw new Fail(Results.BadParameter);
                if (guild.state != (sbyte)eGuildState.Public || GuildView(guild).memberCount >= GuildMembersMax) throw new Fail(Results.BadParameter);
                if (guild.needJoinPermission) account.GuildRequests.Add(guild.guildId);
                else SetGuild(account, guild, eGuildMembership.Member);
                return new RequestJoinGuild.Response { joinState = (sbyte)(guild.needJoinPermission ? eGuildJoinState.Requested : eGuildJoinState.Completed), joinedGuild = GuildView(guild) };
            });
            On<CancelRequestJoinGuild.Request>(CancelRequestJoinGuild.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                if (!account.GuildRequests.Remove(r.guildId)) throw new Fail(Results.BadParameter);
                return new CancelRequestJoinGuild.Response { requestGuilds = account.GuildRequests.Select(id => GuildView(world.Guilds[id])).ToArray() };
            });

            // The master (or an elder) accepts or refuses the request of the player whose character is named.
            On<ProcessJoinGuild.Request>(ProcessJoinGuild.ProtocolCode, (c, r) =>
            {
                var guild = GuildOf(Session(c, r), eGuildMembership.Master, eGuildMembership.Elder);
                var asking = world.Accounts.FirstOrDefault(a => a.Characters.Any(x => x.Id == r.targetCharacterId));
                if (asking == null || !asking.GuildRequests.Remove(guild.guildId)) throw new Fail(Results.BadParameter);
                if (r.approval && GuildView(guild).memberCount >= GuildMembersMax) throw new Fail(Results.BadParameter);
                if (r.approval) SetGuild(asking, guild, eGuildMembership.Member);
                return new ProcessJoinGuild.Response { targetPlayerId = asking.Player.userId, membership = asking.Player.guildMembership };
            });

            // The master's management: the join setting, a member's rank (master: handed over), a member banished,
            // the name (checked first: its register key), the mark, the description; the guild deleted once the master is alone.
            On<ChangeEnableToJoinGuild.Request>(ChangeEnableToJoinGuild.ProtocolCode, (c, r) =>
            {
                var guild = GuildOf(Session(c, r), eGuildMembership.Master);
                guild.state = (sbyte)(r.enableToJoin ? eGuildState.Public : eGuildState.Private);
                guild.needJoinPermission = r.needJoinPermission;
                return new ChangeEnableToJoinGuild.Response { enableToJoin = r.enableToJoin, needJoinPermission = r.needJoinPermission };
            });
            On<ChangeGuildMembership.Request>(ChangeGuildMembership.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var guild = GuildOf(account, eGuildMembership.Master);
                var member = MemberOf(guild, r.targetMemberId);
                var rank = (eGuildMembership)r.changeMembership;
                if (member == account || (rank != eGuildMembership.Master && rank != eGuildMembership.Elder && rank != eGuildMembership.Member)) throw new Fail(Results.BadParameter);
                if (rank == eGuildMembership.Master)
                {
                    guild.masterPlayerId = member.Player.userId;
                    account.Player.guildMembership = (sbyte)eGuildMembership.Member;
                }
                member.Player.guildMembership = (sbyte)rank;
                return new ChangeGuildMembership.Response { memberId = member.Player.userId, membership = (sbyte)rank };
            });
            On<BanishGuildMember.Request>(BanishGuildMember.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var member = MemberOf(GuildOf(account, eGuildMembership.Master), r.guildMemberId);
                if (member == account) throw new Fail(Results.BadParameter);
                SetGuild(member, null, eGuildMembership.NotMember);
                return new BanishGuildMember.Response();
            });
            On<ChangeGuildName.Request>(ChangeGuildName.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var guild = GuildOf(account, eGuildMembership.Master);
                if (string.IsNullOrWhiteSpace(r.changeGuildName) || r.registerKey != r.changeGuildName) throw new Fail(Results.BadParameter);
                if (world.Guilds.Values.Any(g => g.name == r.changeGuildName)) throw new Fail(Results.GuildNameTaken);
                Pay(account, GuildNamePriceCode);
                guild.name = r.changeGuildName;
                foreach (var member in world.Accounts.Where(a => a.Player.guildId == guild.guildId)) member.Player.guildName = guild.name;
                return new ChangeGuildName.Response { guildName = guild.name, enableToChangeDateTime = DateTime.Now };
            });
            On<ChangeGuildMark.Request>(ChangeGuildMark.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var guild = GuildOf(account, eGuildMembership.Master);
                var marks = World.Table("GuildMark");
                if (!new[] { r.guildMarkCode, r.guildMarkBorderCode, r.guildMarkEffectCode }.All(marks.ContainsKey)) throw new Fail(Results.BadParameter);
                Pay(account, GuildMarkPriceCode);
                guild.markCode = r.guildMarkCode;
                guild.markBorderCode = r.guildMarkBorderCode;
                guild.markEffectCode = r.guildMarkEffectCode;
                return new ChangeGuildMark.Response { guildMarkCode = guild.markCode, guildMarkBorderCode = guild.markBorderCode, guildMarkEffectCode = guild.markEffectCode, enableToChangeDateTime = DateTime.Now };
            });
            On<ChangeGuildDescription.Request>(ChangeGuildDescription.ProtocolCode, (c, r) =>
            {
                var guild = GuildOf(Session(c, r), eGuildMembership.Master);
                if (r.changeGuildDescription == null || r.changeGuildDescription.Length < 5 || r.changeGuildDescription.Length > 100) throw new Fail((int)Code.ERROR_INVALID_GUILD_DESCRIPION_LENGTH);
                guild.description = r.changeGuildDescription;
                return new ChangeGuildDescription.Response { guildDescription = guild.description };
            });
            On<DeleteGuild.Request>(DeleteGuild.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var guild = GuildOf(account, eGuildMembership.Master);
                if (GuildView(guild).memberCount > 1) throw new Fail(Results.BadParameter);
                world.Guilds.Remove(guild.guildId);
                SetGuild(account, null, eGuildMembership.NotMember);
                foreach (var a in world.Accounts) a.GuildRequests.Remove(guild.guildId);
                return new DeleteGuild.Response();
            });

            // A member other than the master leaves.
            On<CancelGuildMembership.Request>(CancelGuildMembership.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                GuildOf(account, eGuildMembership.Member, eGuildMembership.Elder);
                SetGuild(account, null, eGuildMembership.NotMember);
                return new CancelGuildMembership.Response { guildMemberState = account.Player.guildMembership, enableToGuildActivityDatetime = DateTime.Now };
            });

            // The rankings of the guilds held, with the rank of the player's own (0: none).
            On<GetGuildRankByGuildLevel.Request>(GetGuildRankByGuildLevel.ProtocolCode, (c, r) =>
            {
                var p = Session(c, r).Player;
                var ranked = RankedGuilds(false);
                return new GetGuildRankByGuildLevel.Response { rankDatas = Ranks(ranked, false), myGuildRank = ranked.FindIndex(g => g.guildId == p.guildId) + 1 };
            });
            On<GetGuildRankByGuildWarPoint.Request>(GetGuildRankByGuildWarPoint.ProtocolCode, (c, r) =>
            {
                var p = Session(c, r).Player;
                var ranked = RankedGuilds(true);
                return new GetGuildRankByGuildWarPoint.Response { rankDatas = Ranks(ranked, true), myGuildRank = ranked.FindIndex(g => g.guildId == p.guildId) + 1 };
            });
        }
    }
}
