// Stands in for the game's servers: more of the game server's protocol families (equipment, skills,
// admission, coupons, guild attendance, inventory, trophies and posts), by the same small rules.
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
        // Admission products: code -> (price in gems, admissions received); one free claim a day.
        static readonly Dictionary<int, int[]> AdmissionProducts = new Dictionary<int, int[]> { { 11, new[] { 10, 5 } }, { 12, new[] { 30, 20 } } };
        const int SellPricePerLevel = 50, InventoryExtensionGems = 50, GuildAttendanceExperience = 10, GuildExperiencePerLevel = 100;

        // Goods by worth code (eEquipType): gems are the player's, gold, keystones and rubies the character's
        // core, anything else the character's other goods.
        int GetWorth(Account account, Character character, int code)
        {
            var w = character.Data.worthCore;
            switch ((eEquipType)code)
            {
                case eEquipType.Gem: return account.Player.moneyGameCash;
                case eEquipType.Gold: return w.moneyGamePlay;
                case eEquipType.RiftKeystone: return w.riftKeystone;
                case eEquipType.Ruby: return w.ruby;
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
                default: character.Worthes[code] = amount; break;
            }
        }

        EquipmentItem FindItem(Character character, ulong itemId)
        {
            var item = character.Items.Concat(character.Data.basicInfo.equippedItems).FirstOrDefault(x => x.itemId == itemId);
            if (item == null) throw new Fail(Results.ItemNotFound);
            return item;
        }

        void AddMore()
        {
            // Equipping moves the item out of the inventory; an item of the same slot goes back into it.
            On<ToggleItem.Request>(ToggleItem.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var basic = character.Data.basicInfo;
                var item = FindItem(character, r.itemId);
                var equipped = basic.equippedItems.ToList();
                if (r.equip && !equipped.Contains(item))
                {
                    foreach (var old in equipped.Where(x => x.equipType == item.equipType).ToList()) { equipped.Remove(old); character.Items.Add(old); }
                    character.Items.Remove(item);
                    equipped.Add(item);
                }
                else if (!r.equip && equipped.Remove(item)) character.Items.Add(item);
                basic.equippedItems = equipped.ToArray();
                return new ToggleItem.Response { itemId = item.itemId, equipType = item.equipType };
            });

            On<ToggleLockItem.Request>(ToggleLockItem.ProtocolCode, (c, r) =>
            {
                var item = FindItem(CharacterOf(c, r), r.itemId);
                item.locked = r.isLock;
                return new ToggleLockItem.Response { itemId = item.itemId, locking = item.locked };
            });

            // Unlocked inventory items sell for gold by their enhancement level.
            On<SellItemEquipment.Request>(SellItemEquipment.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var items = (r.sellItems ?? new ulong[0]).Select(id => character.Items.FirstOrDefault(x => x.itemId == id)).ToList();
                if (items.Count == 0 || items.Any(x => x == null || x.locked)) throw new Fail(Results.ItemNotFound);
                int income = items.Sum(x => SellPricePerLevel * (x.enhanceLevel + 1) * Math.Max(1, x.amount));
                foreach (var x in items) character.Items.Remove(x);
                character.Data.worthCore.moneyGamePlay += income;
                return new SellItemEquipment.Response { sellItems = items.Select(x => x.itemId).ToArray(), income = income };
            });

            On<ExtendItemInventory.Request>(ExtendItemInventory.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var detail = CharacterOf(account, r.characterId).Data.detailInfo;
                int price = InventoryExtensionGems * (detail.itemInventoryExtensionGrade + 1);
                if (account.Player.moneyGameCash < price) throw new Fail(Results.NotEnoughPoint);
                account.Player.moneyGameCash -= price;
                return new ExtendItemInventory.Response { extendGrade = ++detail.itemInventoryExtensionGrade };
            });

            On<GetSkills.Request>(GetSkills.ProtocolCode, (c, r) => new GetSkills.Response { skills = CharacterOf(c, r).Skills.ToArray() });

            // A character's skill points are the PlayerLevelExperience table's of its levels (as CharacterInfo.CalculateSkillPoint sums
            // them) and the bought ones; an active skill's (Skill table) first level is free, a passive's levels each cost one point; no
            // skill goes past its SKillType level limit.
            On<EnhanceSkill.Request>(EnhanceSkill.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var actives = World.Table("Skill");
                int level = character.Data.basicInfo.level;
                int points = World.Table("PlayerLevelExperience").Values.Where(l => int.Parse(l[0]) <= level).Sum(l => int.Parse(l[3])) + character.Data.detailInfo.skillPointByPurchase
                    - character.Skills.Sum(s => actives.ContainsKey(s.skillCode) ? Math.Max(s.level - 1, 0) : s.level);
                if (r.addEnhancePoint < 1 || r.addEnhancePoint > points) throw new Fail(Results.NotEnoughPoint);
                var skill = character.Skills.FirstOrDefault(s => s.skillCode == r.skillCode) ?? new Skill { skillCode = r.skillCode };
                string[] type;
                if (!World.Table("SKillType").TryGetValue(r.skillCode, out type) || skill.level + r.addEnhancePoint > int.Parse(type[3])) throw new Fail(Results.BadParameter);
                if (!character.Skills.Contains(skill)) character.Skills.Add(skill);
                skill.level += r.addEnhancePoint;
                character.Data.basicInfo.activeSkills = character.Skills.Where(s => actives.ContainsKey(s.skillCode)).ToArray();
                return new EnhanceSkill.Response { targetSkill = skill.skillCode, enhanceLevel = skill.level };
            });

            On<GetServants.Request>(GetServants.ProtocolCode, (c, r) => new GetServants.Response { servants = CharacterOf(c, r).Servants.ToArray() });
            // A servant (Servant table) is summoned once, for its summonCount pieces. (The window also names a price in Wolet, the
            // piece product's price times summonCount, that nothing gives a player; it is not charged.)
            On<SummonServant.Request>(SummonServant.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] servant;
                if (!World.Table("Servant").TryGetValue(r.servantCode, out servant) || character.Servants.Any(s => s.typeCode == r.servantCode)) throw new Fail(Results.BadParameter);
                int piece = int.Parse(servant[5]), count = int.Parse(servant[9]);
                if (GetWorth(account, character, piece) < count) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, piece, GetWorth(account, character, piece) - count);
                var made = new Servant(r.servantCode, (PelveBex.EvilOfDarkness.TableEnum.eSummonGrade)Enum.Parse(typeof(PelveBex.EvilOfDarkness.TableEnum.eSummonGrade), servant[7]), -1, 0) { level = 1 };
                character.Servants.Add(made);
                return new SummonServant.Response { summonedServant = made };
            });
            // A summoned servant goes into a slot (0..2), the slot's servant out; slot -1 takes it out.
            On<ToggleServant.Request>(ToggleServant.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var servant = character.Servants.FirstOrDefault(s => s.typeCode == r.servantCode);
                if (servant == null || r.equipSlotIndex < -1 || r.equipSlotIndex > 2) throw new Fail(Results.BadParameter);
                foreach (var s in character.Servants.Where(s => s.equipSlotIndex == r.equipSlotIndex && r.equipSlotIndex >= 0)) s.equipSlotIndex = -1;
                servant.equipSlotIndex = r.equipSlotIndex;
                character.Data.basicInfo.equippedServants = character.Servants.Where(s => s.equipSlotIndex >= 0).ToArray();
                return new ToggleServant.Response { servantCode = servant.typeCode, equipSlotIndex = servant.equipSlotIndex };
            });
            // The piece shop offers the ServantPieceStoreProduct table's products, a slot each (Slot1 = 128, then halving); a slot is
            // bought once, for its price in its goods, giving its pieces.
            On<OpenShopServantPiece.Request>(OpenShopServantPiece.ProtocolCode, (c, r) => new OpenShopServantPiece.Response { nowTime = DateTime.Now, shopServantPiece = ServantShop(CharacterOf(c, r)) });
            On<BuyServantPiece.Request>(BuyServantPiece.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var shop = ServantShop(character);
                int slot = Array.IndexOf(shop.productList, r.productCode);
                string[] product;
                if (slot < 0 || (int)r.slotType != 128 >> slot || (shop.isBought & (int)r.slotType) != 0 || !World.Table("ServantPieceStoreProduct").TryGetValue(r.productCode, out product)) throw new Fail(Results.BadParameter);
                int goods = (int)Enum.Parse(typeof(eEquipType), product[4]), price = int.Parse(product[5]), piece = int.Parse(product[2]);
                if (GetWorth(account, character, goods) < price) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, goods, GetWorth(account, character, goods) - price);
                SetWorth(account, character, piece, GetWorth(account, character, piece) + int.Parse(product[3]));
                shop.isBought |= (int)r.slotType;
                return new BuyServantPiece.Response { nowTime = DateTime.Now };
            });
            On<GetGuardianStones.Request>(GetGuardianStones.ProtocolCode, (c, r) => new GetGuardianStones.Response { guardianStones = CharacterOf(c, r).GuardianStones.ToArray() });
            On<GetAvatarItems.Request>(GetAvatarItems.ProtocolCode, (c, r) => new GetAvatarItems.Response { avatarItems = CharacterOf(c, r).AvatarItems.ToArray() });

            On<BuyAdmission.Request>(BuyAdmission.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                int[] product;
                if (!AdmissionProducts.TryGetValue(r.productGTC, out product)) throw new Fail(Results.BadParameter);
                ShopBuyCount count;
                if (!account.ShopBuys.TryGetValue(r.productGTC, out count)) account.ShopBuys[r.productGTC] = count = new ShopBuyCount { productCode = r.productGTC };
                if (r.isFreeRequest && count.purchasedDateTime.Date == DateTime.Now.Date) throw new Fail((int)eResultCode.RC_GOODS_SHOP_ITEM_BUY_LIMIT);
                if (!r.isFreeRequest)
                {
                    if (account.Player.moneyGameCash < product[0]) throw new Fail(Results.NotEnoughPoint);
                    account.Player.moneyGameCash -= product[0];
                }
                character.Data.worthCore.admission += product[1];
                count.count++;
                count.purchasedDateTime = DateTime.Now;
                return new BuyAdmission.Response { shopBuyCount = count };
            });

            // No coupons are issued by this server, so every serial number is refused.
            On<UseCoupon.Request>(UseCoupon.ProtocolCode, (c, r) => { Session(c, r); throw new Fail(Results.BadParameter); });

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

        readonly Dictionary<ulong, ShopServantPiece> servantShops = new Dictionary<ulong, ShopServantPiece>();
        ShopServantPiece ServantShop(Character character)
        {
            ShopServantPiece shop;
            if (!servantShops.TryGetValue(character.Id, out shop))
                servantShops[character.Id] = shop = new ShopServantPiece { productList = World.Table("ServantPieceStoreProduct").Keys.Take(8).ToArray(), refreshedDatetime = DateTime.Now };
            return shop;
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
            SetWorth(account, character, post.itemCode, GetWorth(account, character, post.itemCode) + post.amount);
            return new Worth(post.itemCode, post.amount);
        }
    }
}
