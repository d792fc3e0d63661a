// Stands in for the game's servers: the servants (summoned from their pieces, put into the three slots, levelled with
// experience potions, promoted, their collection rewards, the piece shop) and the skills (enhanced, reset, points bought,
// put into the equip slots), by the rules the client's tables and windows show.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.TableEnum;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddServants()
        {
            On<GetSkills.Request>(GetSkills.ProtocolCode, (c, r) => new GetSkills.Response { skills = CharacterOf(c, r).Skills.ToArray() });

            // A character's skill points are the PlayerLevelExperience table's of its levels (as CharacterInfo.CalculateSkillPoint sums
            // them) and the bought ones; an active skill's (Skill table) first level is free, a passive's levels each cost one point; no
            // skill goes past its SKillType level limit.
            On<EnhanceSkill.Request>(EnhanceSkill.ProtocolCode, (c, r) =>
            {
                if (IsGuardianSkill(r.skillCode)) return EnhanceGuardianSkill(Session(c, r), r);
                var character = CharacterOf(c, r);
                var actives = World.Table("Skill");
                int points = LevelSkillPoints(character) + character.Data.detailInfo.skillPointByPurchase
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

            // A reset gives every point back: active skills to their free first level, the others unlearnt; the answer names the
            // points of the character's levels and the bought ones. (The window names no price; none is taken.)
            On<ResetCharacterSkill.Request>(ResetCharacterSkill.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var actives = World.Table("Skill");
                character.Skills.RemoveAll(s => !actives.ContainsKey(s.skillCode));
                foreach (var skill in character.Skills) skill.level = 1;
                character.Data.detailInfo.skillEnhancementResetCount++;
                return new ResetCharacterSkill.Response { remainDefaultSkillPoint = LevelSkillPoints(character), remainPurchasedSkillPoint = character.Data.detailInfo.skillPointByPurchase };
            });
            // Skill points bought for gems, 300 a point and 50 at most, as the buy pop-up counts them.
            On<BuySkillPoint.Request>(BuySkillPoint.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var detail = CharacterOf(account, r.characterId).Data.detailInfo;
                if (r.skillPoint < 1 || detail.skillPointByPurchase + r.skillPoint > MaxBoughtSkillPoints) throw new Fail(Results.BadParameter);
                if (account.Player.moneyGameCash < SkillPointGems * r.skillPoint) throw new Fail(Results.NotEnoughPoint);
                account.Player.moneyGameCash -= SkillPointGems * r.skillPoint;
                detail.skillPointByPurchase += r.skillPoint;
                return new BuySkillPoint.Response { skillPointByPurchased = r.skillPoint, moneyGameCash = account.Player.moneyGameCash };
            });
            // An active skill goes into an equip slot (0..3) of a lane, the skill there out of it.
            On<ToggleSkill.Request>(ToggleSkill.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var skill = character.Skills.FirstOrDefault(s => s.skillCode == r.skillCode);
                if (skill == null || !World.Table("Skill").ContainsKey(r.skillCode) || r.slotIndex < -1 || r.slotIndex > 3) throw new Fail(Results.BadParameter);
                foreach (var s in character.Skills.Where(s => s.slotIndex == r.slotIndex && s.skillLane == r.skillLane)) { s.slotIndex = -1; s.skillLane = 0; }
                skill.slotIndex = r.slotIndex;
                skill.skillLane = r.skillLane;
                return new ToggleSkill.Response { skillCode = skill.skillCode, skillLane = skill.skillLane, slotIndex = skill.slotIndex };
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
                var made = new Servant(r.servantCode, (eSummonGrade)Enum.Parse(typeof(eSummonGrade), servant[7]), -1, 0) { level = 1 };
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

            // Experience potions (Item rows of ServantExp) level a summoned servant: each gives the DefaultValue of its grade
            // (as the level-up pop-up's potion slot shows it), the ServantLevelExperience rows take needExperienceToNextLevel a
            // level; no potion is used once the servant stands at the table's last level.
            On<EnhanceServant.Request>(EnhanceServant.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var servant = character.Servants.FirstOrDefault(s => s.typeCode == r.servantCode);
                var potion = r.usingExperienceItem;
                string[] item;
                int code;
                if (servant == null || potion == null || potion.amount < 1 || !World.Table("Item").TryGetValue(potion.worthCode, out item) || (eEquipType)Enum.Parse(typeof(eEquipType), item[13]) != eEquipType.ServantExp
                    || !PotionExperience.TryGetValue(item[9], out code)) throw new Fail(Results.BadParameter);
                if (GetWorth(account, character, potion.worthCode) < potion.amount) throw new Fail(Results.NotEnoughPoint);
                int each = (int)DefaultValue(code);
                var levels = World.Table("ServantLevelExperience");
                int used = 0;
                for (; used < potion.amount && servant.level < levels.Count; used++)
                    for (servant.experience += each; servant.level < levels.Count && servant.experience >= int.Parse(levels[servant.level][2]); servant.level++)
                        servant.experience -= int.Parse(levels[servant.level][2]);
                SetWorth(account, character, potion.worthCode, GetWorth(account, character, potion.worthCode) - used);
                return new EnhanceServant.Response { servant = servant, consumedExperienceItem = new Worth(potion.worthCode, used) };
            });

            // A summoned servant below its maxGrade goes one grade up for its pieces (the DefaultValue row of its grade) and gold
            // (DefaultValue 1005013 times (grade + 1) cubed), as the promotion pop-up counts them.
            On<PromoteServant.Request>(PromoteServant.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var servant = character.Servants.FirstOrDefault(s => s.typeCode == r.servantCode);
                string[] row;
                int code;
                if (servant == null || !World.Table("Servant").TryGetValue(r.servantCode, out row) || servant.grade >= (sbyte)(eSummonGrade)Enum.Parse(typeof(eSummonGrade), row[10])
                    || !PromotionPieces.TryGetValue((eSummonGrade)servant.grade, out code)) throw new Fail(Results.BadParameter);
                int piece = int.Parse(row[5]), pieces = (int)DefaultValue(code), gold = (int)DefaultValue(1005013) * (int)Math.Pow(servant.grade + 1, 3);
                if (GetWorth(account, character, piece) < pieces || GetWorth(account, character, (int)eEquipType.Gold) < gold) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, piece, GetWorth(account, character, piece) - pieces);
                SetWorth(account, character, (int)eEquipType.Gold, GetWorth(account, character, (int)eEquipType.Gold) - gold);
                servant.grade++;
                return new PromoteServant.Response { promotedServant = servant };
            });

            // The collection rewards claimed; a grade's reward (ServantAchievement row of that summonGrade) is claimed once, when
            // summonCount servants of that grade are summoned, for rewardCount of rewardTypeCode.
            On<GetServantCollectionRewardInfos.Request>(GetServantCollectionRewardInfos.ProtocolCode, (c, r) =>
                new GetServantCollectionRewardInfos.Response { rewardeds = CharacterOf(c, r).ServantRewards.Select(g => new ServantCollectionRewardInfo((eSummonGrade)g, true)).ToArray() });
            On<RewardServantCollection.Request>(RewardServantCollection.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = World.Table("ServantAchievement").Values.FirstOrDefault(a => int.Parse(a[3]) == r.servantGrade);
                int summoned = character.Servants.Count(s => (sbyte)(eSummonGrade)Enum.Parse(typeof(eSummonGrade), World.Table("Servant")[s.typeCode][7]) == r.servantGrade);
                if (row == null || character.ServantRewards.Contains(r.servantGrade) || summoned < int.Parse(row[4])) throw new Fail(Results.BadParameter);
                character.ServantRewards.Add(r.servantGrade);
                var reward = new Worth(int.Parse(row[5]), int.Parse(row[6]));
                SetWorth(account, character, reward.worthCode, GetWorth(account, character, reward.worthCode) + reward.amount);
                return new RewardServantCollection.Response { reward = reward };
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

        // The DefaultValue rows the servant windows read: a potion's experience by its item grade, the pieces a promotion takes by the
        // servant's grade.
        static readonly Dictionary<string, int> PotionExperience = new Dictionary<string, int> { { "Normal", 1005005 }, { "Rare", 1005006 }, { "Unique", 1005007 }, { "Epic", 1005008 } };
        static readonly Dictionary<eSummonGrade, int> PromotionPieces = new Dictionary<eSummonGrade, int> { { eSummonGrade.Normal, 1005001 }, { eSummonGrade.Rare, 1005002 },
            { eSummonGrade.Epic, 1005003 }, { eSummonGrade.Hero, 1005004 }, { eSummonGrade.Legend, 1005021 } };

        const int SkillPointGems = 300, MaxBoughtSkillPoints = 50; // EodUIBuySkillPointPopup's PerRuneCost and MaxBuySkillPoint

        // The skill points of the character's levels, the PlayerLevelExperience table's (as CharacterInfo.CalculateSkillPoint sums them).
        static int LevelSkillPoints(Character character)
        {
            return World.Table("PlayerLevelExperience").Values.Where(l => int.Parse(l[0]) <= character.Data.basicInfo.level).Sum(l => int.Parse(l[3]));
        }

        static float DefaultValue(int code)
        {
            string[] row;
            if (!World.Table("DefaultValue").TryGetValue(code, out row)) throw new Fail(Results.BadParameter);
            return float.Parse(row[1], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
