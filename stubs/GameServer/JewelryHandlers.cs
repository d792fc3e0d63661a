// Stands in for the game's servers: guardian stones (GuardianStone rows) made by the developer's panel and worn in a slot;
// rune stones (the character's goods of the Item table's rune stone rows) set into an item's
// socket and promoted, by the client's Item and DefaultValue rows; avatars (Avatar rows) bought, worn and enhanced by the
// Avatar, AvatarUpgrade and AvatarEnchantType rows.
using System;
using System.Globalization;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // The character's worn avatars: one an equip type.
        static void Wear(Character character, AvatarItem avatar, bool on)
        {
            var worn = character.Data.basicInfo.equippedAvatarItems.Where(a => a.equipType != avatar.equipType).ToList();
            if (on) worn.Add(avatar);
            character.Data.basicInfo.equippedAvatarItems = worn.ToArray();
        }

        void AddJewelry()
        {
            // The developer's panel makes guardian stones of the GuardianStone rows at the level it asks, held and not worn.
            On<PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Request>(PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var made = (r.guardianStoneCodes ?? new int[0]).Select(code => { Row("GuardianStone", code); return new GuardianStone(code, -1, r.enhanceLevel); }).ToList();
                character.GuardianStones.RemoveAll(g => made.Any(m => m.typeCode == g.typeCode));
                character.GuardianStones.AddRange(made);
                return new PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Response { generatedGuardianStones = made.ToArray() };
            });

            // A held guardian stone goes into a slot (0..2), the slot's stone out; slot -1 takes it out.
            On<ToggleGuardianStone.Request>(ToggleGuardianStone.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var stone = character.GuardianStones.FirstOrDefault(g => g.typeCode == r.guardianStoneCode);
                if (stone == null || r.equipSlotIndex < -1 || r.equipSlotIndex > 2) throw new Fail(Results.BadParameter);
                foreach (var g in character.GuardianStones.Where(g => g.equipSlotIndex == r.equipSlotIndex && r.equipSlotIndex >= 0)) g.equipSlotIndex = -1;
                stone.equipSlotIndex = r.equipSlotIndex;
                character.Data.basicInfo.equippedGuardianStones = character.GuardianStones.Where(g => g.equipSlotIndex >= 0).ToArray();
                return new ToggleGuardianStone.Response { guardianStoneCode = stone.typeCode, equipSlotIndex = stone.equipSlotIndex };
            });

            // One rune stone of the character's goes into a socket of the item (the Item row's socketCount, column 43).
            On<EquipRunestone.Request>(EquipRunestone.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var item = FindItem(character, r.targetItemId);
                if (r.slotIndex < 0 || r.slotIndex >= int.Parse(Row("Item", item.itemCode)[43])) throw new Fail(Results.BadParameter);
                if (GetWorth(account, character, r.targetRunestoneCode) < 1) throw new Fail(Results.NotEnoughPoint);
                Add(account, character, r.targetRunestoneCode, -1);
                if (r.slotIndex == 0) item.runestoneSocket1 = r.targetRunestoneCode; else item.runestoneSocket2 = r.targetRunestoneCode;
                return new EquipRunestone.Response { equippedRunestoneCode = r.targetRunestoneCode, equippedSlotIndex = r.slotIndex };
            });

            // Each promotion takes DefaultValue 1004001 rune stones and gives one of the Item row's promotionItemCode (column 46).
            On<PromoteRunestone.Request>(PromoteRunestone.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                int cost = (int)float.Parse(World.Table("DefaultValue")[1004001][1], CultureInfo.InvariantCulture) * r.promotionCount;
                int promoted = int.Parse(Row("Item", r.targetRunestoneCode)[46]);
                if (r.promotionCount < 1 || promoted == 0) throw new Fail(Results.BadParameter);
                if (GetWorth(account, character, r.targetRunestoneCode) < cost) throw new Fail(Results.NotEnoughPoint);
                Add(account, character, r.targetRunestoneCode, -cost);
                Add(account, character, promoted, r.promotionCount);
                return new PromoteRunestone.Response { promotedRunestoneCode = promoted, promotedCount = r.promotionCount, remainCount = GetWorth(account, character, r.targetRunestoneCode) };
            });

            // An avatar is bought once for its row's priceType;price (columns 5;6), with the row's option (12;13), and worn at once.
            On<BuyAvatarItem.Request>(BuyAvatarItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = Row("Avatar", r.avatarItemCode);
                if (character.AvatarItems.Any(a => a.avatarItemCode == r.avatarItemCode)) throw new Fail(Results.BadParameter);
                Pay(account, character, row[5], int.Parse(row[6]));
                var avatar = new AvatarItem { avatarItemCode = r.avatarItemCode, equipType = (sbyte)(eEquipType)Enum.Parse(typeof(eEquipType), row[2]),
                    optionDivision = int.Parse(row[12]), optionAbility = int.Parse(row[13]) };
                character.AvatarItems.Add(avatar);
                Wear(character, avatar, true);
                return new BuyAvatarItem.Response { avatarItemCode = r.avatarItemCode };
            });

            // An avatar held is worn in place of the one of its equip type, or taken off; the answer's equipType is 0 when it is off.
            On<ToggleAvatarItem.Request>(ToggleAvatarItem.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var avatar = character.AvatarItems.FirstOrDefault(a => a.avatarItemCode == r.avatarItemCode);
                if (avatar == null) throw new Fail(Results.BadParameter);
                Wear(character, avatar, r.equip);
                return new ToggleAvatarItem.Response { avatarItemCode = avatar.avatarItemCode, equipType = r.equip ? avatar.equipType : (sbyte)0 };
            });

            // An enhancement of a held avatar below its level limit (column 11) pays materialWeight (AvatarUpgrade row of the avatar's
            // group, column 9, and the enchant type) times materialNeedsCount (AvatarEnchantType row of the type and the level) of the
            // upgrade's material; it succeeds by enchantSuccessRatio percent, raising the level by successEnchantMin..Max and the
            // option by the row's ability of the avatar's equip type for each level.
            On<EnhanceAvatarItem.Request>(EnhanceAvatarItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var avatar = character.AvatarItems.FirstOrDefault(a => a.avatarItemCode == r.avatarItemCode);
                var row = Row("Avatar", r.avatarItemCode);
                var upgrade = Groups("AvatarUpgrade")[int.Parse(row[9])].FirstOrDefault(u => u[2] == r.avatarEnchantType.ToString());
                var step = World.Table("AvatarEnchantType").Values.FirstOrDefault(t => t[1] == r.avatarEnchantType.ToString() && t[2] == (avatar == null ? "" : avatar.enhanceLevel.ToString()));
                if (avatar == null || upgrade == null || step == null || avatar.enhanceLevel >= int.Parse(row[11])) throw new Fail(Results.BadParameter);
                int material = int.Parse(upgrade[3]), paid = int.Parse(upgrade[4]) * int.Parse(step[5]);
                if (GetWorth(account, character, material) < paid) throw new Fail(Results.NotEnoughPoint);
                Add(account, character, material, -paid);
                bool success = draws.NextDouble() * 100 < float.Parse(step[4], CultureInfo.InvariantCulture);
                if (success)
                {
                    int levels = draws.Next(int.Parse(step[6]), int.Parse(step[7]) + 1);
                    avatar.enhanceLevel += levels;
                    avatar.optionAbility += levels * int.Parse(step[8 + Array.IndexOf(new[] { eEquipType.Weapon, eEquipType.Head, eEquipType.Body, eEquipType.Special }, (eEquipType)avatar.equipType)]);
                }
                return new EnhanceAvatarItem.Response { avatarItemCode = avatar.avatarItemCode, isSuccess = success, enhanceLevel = avatar.enhanceLevel, optionAbility = avatar.optionAbility,
                    paidEnchantScrollGtc = material, paidEnchantScrollCount = paid };
            });
        }
    }
}
