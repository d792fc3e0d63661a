// Stands in for the game's servers: more of the game server's protocol families (goods, guild attendance,
// trophies and posts), by the same small rules.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Cheat;

namespace GameServer
{
    public sealed partial class Handlers
    {
        const int GuildAttendanceExperience = 10, GuildExperiencePerLevel = 100;

        // Goods by worth code (eEquipType): gems and guild coins are the player's, gold, keystones, rubies and admissions
        // the character's core, anything else the character's other goods.
        int GetWorth(Account account, Character character, int code)
        {
            var w = character.Data.worthCore;
            switch ((eEquipType)code)
            {
                case eEquipType.Gem: return account.Player.moneyGameCash;
                case eEquipType.Gold: return w.moneyGamePlay;
                case eEquipType.RiftKeystone: return w.riftKeystone;
                case eEquipType.Ruby: return w.ruby;
                case eEquipType.Ticket: return w.admission;
                case eEquipType.GuildCoin: return account.Player.guildCoin;
                default: int held; character.Worthes.TryGetValue(code, out held); return held;
            }
        }

        void SetWorth(Account account, Character character, int code, int amount)
        {
            var w = character.Data.worthCore;
            switch ((eEquipType)code)
            {
                case eEquipType.Gem: account.Player.moneyGameCash = amount; break;
                case eEquipType.Gold: w.moneyGamePlay = amount; break;
                case eEquipType.RiftKeystone: w.riftKeystone = amount; break;
                case eEquipType.Ruby: w.ruby = amount; break;
                case eEquipType.Ticket: w.admission = amount; break;
                case eEquipType.GuildCoin: account.Player.guildCoin = amount; break;
                default: character.Worthes[code] = amount; break;
            }
        }

        void AddMore()
        {
            On<GetGuardianStones.Request>(GetGuardianStones.ProtocolCode, (c, r) => new GetGuardianStones.Response { guardianStones = CharacterOf(c, r).GuardianStones.ToArray() });
            On<GetAvatarItems.Request>(GetAvatarItems.ProtocolCode, (c, r) => new GetAvatarItems.Response { avatarItems = CharacterOf(c, r).AvatarItems.ToArray() });

            On<AttendGuild.Request>(AttendGuild.ProtocolCode, (c, r) =>
            {
                var player = Session(c, r).Player;
                Guild guild;
                if (!world.Guilds.TryGetValue(player.guildId, out guild) || player.guildAttendanceDateTime.Date == DateTime.Now.Date) throw new Fail(Results.BadParameter);
                player.guildAttendanceDateTime = DateTime.Now;
                guild.experience += GuildAttendanceExperience;
                guild.level = 1 + (int)(guild.experience / GuildExperiencePerLevel);
                return new AttendGuild.Response { guildLevel = guild.level, guildExperience = guild.experience };
            });

            // A trophy (the Item table's trophy row) goes to a friend's post box, once a day for each friend.
            On<SendTrophy.Request>(SendTrophy.ProtocolCode, (c, r) =>
            {
                if (!Trophy(Session(c, r), r.friendUserId)) throw new Fail(Results.BadParameter);
                return new SendTrophy.Response();
            });
            On<SendAllTrophy.Request>(SendAllTrophy.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                return new SendAllTrophy.Response { successFriendUserIds = (r.friendUserIds ?? new ulong[0]).Where(id => Trophy(account, id)).ToArray() };
            });

            // Receiving a post adds its goods and removes it from the box.
            On<ReceivePost.Request>(ReceivePost.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                return new ReceivePost.Response { worth = TakePost(account, CharacterOf(account, r.characterId), r.no) };
            });
            On<ReceiveAllPost.Request>(ReceiveAllPost.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var nos = r.nos != null && r.nos.Length > 0 ? r.nos : account.Posts.Select(p => p.no).ToArray();
                return new ReceiveAllPost.Response { worthes = nos.Select(no => TakePost(account, character, no)).ToArray() };
            });
        }

        bool Trophy(Account account, ulong friendUserId)
        {
            var friend = world.ByUser(friendUserId);
            DateTime sent;
            if (friend == null || !account.Friends.Contains(friendUserId)) return false;
            if (account.TrophySent.TryGetValue(friendUserId, out sent) && sent.Date == DateTime.Now.Date) return false;
            account.TrophySent[friendUserId] = DateTime.Now;
            friend.Posts.Add(new Post { no = world.NextId(), senderId = account.Player.userId, textKey = DefaultValueDefine.PostString_FriendTrophy,
                itemCode = World.Table("Item").Values.Where(i => i[13] == "Trophy").Select(i => int.Parse(i[0])).First(), amount = 1, receivedDatetime = DateTime.Now, playerCache = world.Cache(account) });
            return true;
        }

        Worth TakePost(Account account, Character character, ulong no)
        {
            var post = account.Posts.FirstOrDefault(p => p.no == no);
            if (post == null) throw new Fail(Results.BadParameter);
            account.Posts.Remove(post);
            Add(account, character, WorthOf(post.itemCode), post.amount); // gold, gems, keys and guild coins to the core goods
            return new Worth(post.itemCode, post.amount);
        }
    }
}
