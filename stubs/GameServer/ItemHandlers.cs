// Stands in for the game's servers: the items of a character's inventory (equipped and in the bag; Item table), worn and
// taken off, locked, sold, decomposed, composed, promoted, their random options changed, crafted, a potion set for use, the
// inventory extended, and the developer's item cheat.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Cheat;

namespace GameServer
{
    public sealed partial class Handlers
    {
        readonly Random itemRandom = new Random();

        EquipmentItem FindItem(Character character, ulong itemId)
        {
            var item = character.Items.Concat(character.Data.basicInfo.equippedItems).FirstOrDefault(x => x.itemId == itemId);
            if (item == null) throw new Fail(Results.ItemNotFound);
            return item;
        }

        static string[] ItemRow(int code)
        {
            string[] row;
            if (!World.Table("Item").TryGetValue(code, out row)) throw new Fail(Results.BadParameter);
            return row;
        }

        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        // A new bag item of the code (an item without a row has none): its random options, open to change (Type1), drawn from the OptionItemRandom rows of the Item row's randomOptionGroup
        // (columns 38;39: group, count), each row by its optionRate, its value from min to max in steps of interval.
        EquipmentItem NewItem(int code, int enhanceLevel)
        {
            string[] row;
            World.Table("Item").TryGetValue(code, out row);
            var group = World.Table("OptionItemRandom", 1).Values.Where(o => row != null && o[0] == row[38]).ToList();
            var options = new List<ItemOption>();
            for (int i = 0; i < int.Parse(row?[39] ?? "0") && group.Count > 0; i++)
            {
                int roll = itemRandom.Next(group.Sum(o => int.Parse(o[8]))), at = 0;
                var pick = group.First(o => (at += int.Parse(o[8])) > roll);
                group.Remove(pick);
                options.Add(RandomOption(pick));
            }
            return new EquipmentItem { itemId = world.NextId(), itemCode = code, enhanceLevel = enhanceLevel, amount = 1, fixedOptions = new ItemOption[0],
                randomOptions = options.ToArray(), runestoneOptions = new ItemOption[0], optionChangeNominates = new ItemOption[0],
                optionChangeType = (sbyte)(options.Count > 0 ? PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType.Type1 : PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType.None) };
        }

        // An OptionItemRandom row's option (optionRandomGroupId;optionDivision;optionRank;optionAdjustType;optionDataType;min;max;interval;rate).
        ItemOption RandomOption(string[] o)
        {
            float min = Number(o[5]), max = Number(o[6]), step = Number(o[7]);
            int steps = step > 0 ? (int)((max - min) / step) : 0;
            return new ItemOption { divisionCode = int.Parse(o[1]), dataType = sbyte.Parse(o[4]), value = min + step * itemRandom.Next(steps + 1) };
        }

        void AddItems()
        {
            // Wearing moves the item out of the bag, the item of its slot (Item table equipType) back into it; taking off moves it
            // back. A worn item carries its slot, a bag item 0; the answer's itemId is the item now worn (0: none) and its slot.
            On<ToggleItem.Request>(ToggleItem.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var basic = character.Data.basicInfo;
                var item = FindItem(character, r.itemId);
                var slot = (sbyte)(int)Enum.Parse(typeof(eEquipType), ItemRow(item.itemCode)[13]);
                var equipped = basic.equippedItems.ToList();
                if (r.equip && !equipped.Contains(item))
                {
                    foreach (var old in equipped.Where(x => x.equipType == slot).ToList()) { equipped.Remove(old); old.equipType = 0; character.Items.Add(old); }
                    character.Items.Remove(item);
                    equipped.Add(item);
                    item.equipType = slot;
                }
                else if (!r.equip && equipped.Remove(item)) { character.Items.Add(item); item.equipType = 0; }
                basic.equippedItems = equipped.ToArray();
                return new ToggleItem.Response { itemId = item.equipType != 0 ? item.itemId : PelveBex.EvilOfDarkness.Define.Item.InvalidID, equipType = slot };
            });

            On<ToggleLockItem.Request>(ToggleLockItem.ProtocolCode, (c, r) =>
            {
                var item = FindItem(CharacterOf(c, r), r.itemId);
                item.locked = r.isLock;
                return new ToggleLockItem.Response { itemId = item.itemId, locking = item.locked };
            });

            // Unlocked bag items sell for their Item row's storeSalePrice (column 28), as the sale pop-ups show it.
            On<SellItemEquipment.Request>(SellItemEquipment.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var items = (r.sellItems ?? new ulong[0]).Select(id => character.Items.FirstOrDefault(x => x.itemId == id)).ToList();
                if (items.Count == 0 || items.Any(x => x == null || x.locked)) throw new Fail(Results.ItemNotFound);
                int income = items.Sum(x => int.Parse(ItemRow(x.itemCode)[28]) * Math.Max(1, x.amount));
                foreach (var x in items) character.Items.Remove(x);
                character.Data.worthCore.moneyGamePlay += income;
                return new SellItemEquipment.Response { sellItems = items.Select(x => x.itemId).ToArray(), income = income };
            });

            // Goods and materials sell by the same price for each one sold.
            On<SellItemWorth.Request>(SellItemWorth.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var sold = r.sellItem;
                if (sold == null || sold.amount < 1 || GetWorth(account, character, sold.worthCode) < sold.amount) throw new Fail(Results.NotEnoughPoint);
                int income = int.Parse(ItemRow(sold.worthCode)[28]) * sold.amount;
                SetWorth(account, character, sold.worthCode, GetWorth(account, character, sold.worthCode) - sold.amount);
                character.Data.worthCore.moneyGamePlay += income;
                return new SellItemWorth.Response { sellItem = sold, income = income };
            });

            // Decomposed bag items give their ItemDecompose row's item (decompositionCode, column 16): its itemCount and
            // (int)(enhanceLevel^1.7 x 1.25) more, as the decomposition pop-ups count it.
            On<DecomposeItem.Request>(DecomposeItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var items = (r.items ?? new ulong[0]).Select(id => character.Items.FirstOrDefault(x => x.itemId == id)).ToList();
                if (items.Count == 0 || items.Any(x => x == null || x.locked)) throw new Fail(Results.ItemNotFound);
                int essence = 0, essenceCode = 0;
                foreach (var x in items)
                {
                    var decompose = World.Table("ItemDecompose")[int.Parse(ItemRow(x.itemCode)[16])];
                    essenceCode = int.Parse(decompose[2]);
                    essence += (int)((float)Math.Pow(x.enhanceLevel, 1.7f) * 1.25f) + int.Parse(decompose[3]);
                    character.Items.Remove(x);
                }
                SetWorth(account, character, essenceCode, GetWorth(account, character, essenceCode) + essence);
                return new DecomposeItem.Response { decomposedItems = items.Select(x => x.itemId).ToArray(), essenceAmount = essence };
            });

            // Composing two bag items of one grade at one level: the ItemCombine row of the kept item's fusionGroupId and grade (Item
            // columns 47, 8; combineGroupId;combineRank;conItemDivision;itemCount;needEchantLevel;transItem) turns it into its
            // transItem at level 0, the other used up; for DefaultValue 1003001 x grade^2 gold, as the composition pop-up asks.
            On<ComposeItem.Request>(ComposeItem.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var kept = character.Items.FirstOrDefault(x => x.itemId == r.compositor);
                var used = character.Items.FirstOrDefault(x => x.itemId == r.compositee);
                if (kept == null || used == null || kept == used || used.locked) throw new Fail(Results.ItemNotFound);
                string[] row = ItemRow(kept.itemCode), other = ItemRow(used.itemCode);
                var combine = World.Table("ItemCombine", 5).Values.FirstOrDefault(x => x[0] == row[47] && x[1] == row[8]);
                if (combine == null || other[8] != row[8] || kept.enhanceLevel != used.enhanceLevel || kept.enhanceLevel < int.Parse(combine[4])) throw new Fail(Results.BadParameter);
                int gold = (int)(Number(World.Table("DefaultValue")[1003001][1]) * (float)Math.Pow(int.Parse(row[8]), 2));
                if (character.Data.worthCore.moneyGamePlay < gold) throw new Fail(Results.NotEnoughMoney);
                character.Data.worthCore.moneyGamePlay -= gold;
                character.Items.Remove(used);
                kept.itemCode = int.Parse(combine[5]);
                kept.enhanceLevel = 0;
                return new ComposeItem.Response { composedItem = kept };
            });

            // Promoting a bag item at its upgradeLimit (column 18) into its promotionItemCode (column 46), keeping its options: DefaultValue
            // 1003003 x 2^(grade-1) promotion stones of its inventory (the Item row of equipType PromotionW, PromotionA for armor) and
            // 1003002 x grade^2 gold, as the promotion pop-up counts them.
            On<PromoteItem.Request>(PromoteItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var item = character.Items.FirstOrDefault(x => x.itemId == r.targetItemId);
                if (item == null) throw new Fail(Results.ItemNotFound);
                var row = ItemRow(item.itemCode);
                if (item.enhanceLevel < int.Parse(row[18]) || row[46] == "0") throw new Fail(Results.BadParameter);
                int grade = int.Parse(row[8]), stone = World.Table("Item").Values.Where(x => x[13] == (row[26] == "Weapon" ? "PromotionW" : "PromotionA")).Select(x => int.Parse(x[0])).First();
                var values = World.Table("DefaultValue");
                int stones = (int)(Number(values[1003003][1]) * (float)Math.Pow(2, grade - 1)), gold = (int)(Number(values[1003002][1]) * (float)Math.Pow(grade, 2));
                if (GetWorth(account, character, stone) < stones || character.Data.worthCore.moneyGamePlay < gold) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, stone, GetWorth(account, character, stone) - stones);
                character.Data.worthCore.moneyGamePlay -= gold;
                item.itemCode = int.Parse(row[46]);
                item.enhanceLevel = 0;
                return new PromoteItem.Response { promotedItem = item };
            });

            // A random option changed: for the RandomOptionChange row of the item's randomOptionGroup (column 38; code;group;equipType;
            // itemDivision;itemGrade;grade;gemNeedItem1;gemItemCount1;chargeCost;...) in gems (advanced) or gold, three candidates drawn
            // from the group's other options for the chosen one (Type2: waiting for the choice), counted.
            On<EnchantItem.Request>(EnchantItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var item = FindItem(character, r.targetItemId);
                var row = ItemRow(item.itemCode);
                var change = World.Table("RandomOptionChange").Values.FirstOrDefault(x => x[1] == row[38]);
                if (change == null || !item.randomOptions.Any(o => o.divisionCode == r.targetRandomOptionDivision)) throw new Fail(Results.BadParameter);
                int goods = r.isAdvanced ? (int)eEquipType.Gem : (int)eEquipType.Gold, price = int.Parse(change[r.isAdvanced ? 7 : 8]);
                if (GetWorth(account, character, goods) < price) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, goods, GetWorth(account, character, goods) - price);
                var group = World.Table("OptionItemRandom", 1).Values.Where(o => o[0] == row[38] && !item.randomOptions.Any(x => x.divisionCode == int.Parse(o[1]) && x.divisionCode != r.targetRandomOptionDivision)).ToList();
                item.optionChangeNominates = group.OrderBy(o => itemRandom.Next()).Take(3).Select(RandomOption).ToArray();
                item.optionChangeType = (sbyte)PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType.Type2;
                item.optionChangeTarget = r.targetRandomOptionDivision;
                item.optionChangeCount++;
                return new EnchantItem.Response { optionChangeType = item.optionChangeType, optionChangeNominates = item.optionChangeNominates, optionChangeTarget = item.optionChangeTarget,
                    optionChangeCount = item.optionChangeCount };
            });

            // The candidate chosen (isChange: the candidate of that division takes the changed option's place) or the option kept;
            // the candidates removed, the item open to change again.
            On<ApplyEnchantOption.Request>(ApplyEnchantOption.ProtocolCode, (c, r) =>
            {
                var item = FindItem(CharacterOf(c, r), r.targetItemId);
                if (item.optionChangeType != (sbyte)PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType.Type2) throw new Fail(Results.BadParameter);
                if (r.isChange)
                {
                    var chosen = item.optionChangeNominates.FirstOrDefault(o => o.divisionCode == r.targetRandomOptionDivision);
                    if (chosen == null) throw new Fail(Results.BadParameter);
                    item.randomOptions = item.randomOptions.Select(o => o.divisionCode == item.optionChangeTarget ? chosen : o).ToArray();
                    item.optionChangeTarget = chosen.divisionCode;
                }
                item.optionChangeNominates = new ItemOption[0];
                item.optionChangeType = (sbyte)PelveBex.EvilOfDarkness.Define.Item.eOptionChangeType.Type1;
                return new ApplyEnchantOption.Response { randomOptions = item.randomOptions, optionChangeType = item.optionChangeType, optionChangeNominates = item.optionChangeNominates,
                    optionChangeTarget = item.optionChangeTarget, optionChangeCount = item.optionChangeCount };
            });

            // Crafting a CraftItem row craftCount times (craftId;craftTagMenu;craftTagTexCode;craftButtonMenu;craftButtonTextCode;
            // craftButtonOrder;resultItemId;craftRate;craftSetLimit;resultItemCountMin;resultItemCountMax;craftMaterialGroupId;craftCost;
            // craftMateriaNeedType): each time its CraftMaterial group's materials and craftCost gold, craftRate percent to succeed
            // with min to max of the result.
            // A lorvitor item's ability changed (its Item row's lorvitorItem, column 50): the ItemLorvitorEnchant row (code;lorvitorItem;
            // equipType;grade;valueFlag;valueRecalculate;valuePencentage;lorvitorGradeEnchantRate;enchantMaterialGtc;enchantMaterialCounts)
            // of the item's equipType and grade (columns 13 and 9) for its next tier takes its count of its material and succeeds at its
            // rate in percent: the item's optionFactor, its tier, the next one. The answer carries the tier the item has.
            On<ImbueLorvitorItem.Request>(ImbueLorvitorItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var item = FindItem(character, r.itemId);
                var row = ItemRow(item.itemCode);
                var enchant = World.Table("ItemLorvitorEnchant").Values.FirstOrDefault(x => x[2] == row[13] && x[3] == row[9] && int.Parse(x[4]) == item.optionFactor + 1);
                if (row[50] != "true" || enchant == null) throw new Fail(Results.BadParameter);
                int material = int.Parse(enchant[8]), count = int.Parse(enchant[9]);
                if (GetWorth(account, character, material) < count) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, material, GetWorth(account, character, material) - count);
                bool imbued = itemRandom.NextDouble() * 100 < Number(enchant[7]);
                if (imbued) item.optionFactor++;
                return new ImbueLorvitorItem.Response { result = imbued, adjustOptionFactor = item.optionFactor };
            });

            On<CraftItem.Request>(CraftItem.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] craft;
                if (!World.Table("CraftItem").TryGetValue(r.craftId, out craft)) throw new Fail(Results.BadParameter);
                if (r.craftCount < 1 || r.craftCount > int.Parse(craft[8])) throw new Fail(PelveBex.EvilOfDarkness.Result.eCode.CRAFT_COUNT_ERROR);
                var materials = World.Table("CraftMaterial", 3).Values.Where(m => m[0] == craft[11]).Select(m => new Worth(int.Parse(m[3]), int.Parse(m[4]) * r.craftCount)).ToArray();
                if (materials.Any(m => GetWorth(account, character, m.worthCode) < m.amount)) throw new Fail(PelveBex.EvilOfDarkness.Result.eCode.TOO_MANY_MATERIAL);
                int gold = int.Parse(craft[12]) * r.craftCount;
                if (character.Data.worthCore.moneyGamePlay < gold) throw new Fail(PelveBex.EvilOfDarkness.Result.eCode.WORTHES_NOT_ENOUGH);
                foreach (var m in materials) SetWorth(account, character, m.worthCode, GetWorth(account, character, m.worthCode) - m.amount);
                character.Data.worthCore.moneyGamePlay -= gold;
                int made = 0, success = 0, result = int.Parse(craft[6]);
                for (int i = 0; i < r.craftCount; i++)
                    if (itemRandom.Next(100) < int.Parse(craft[7])) { success++; made += itemRandom.Next(int.Parse(craft[9]), int.Parse(craft[10]) + 1); }
                SetWorth(account, character, result, GetWorth(account, character, result) + made);
                return new CraftItem.Response { successCount = success, resultItemId = result, resultItemCount = made, consumedMaterials = materials.Select(m => new Material(m)).ToArray() };
            });

            // A held potion set for use in stages (or taken off): the character's one equipped potion.
            On<TogglePotion.Request>(TogglePotion.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                if (r.equip && GetWorth(account, character, r.potionGtc) < 1) throw new Fail(Results.NotEnoughPoint);
                character.Data.basicInfo.equippedPotionGtc = r.equip ? r.potionGtc : 0;
                return new TogglePotion.Response { equippedPotionGtc = character.Data.basicInfo.equippedPotionGtc };
            });

            // The next InvenExtend grade, for its price in its goods (extendGrade;increaseValue;accumulateValue;equipType;price).
            On<ExtendItemInventory.Request>(ExtendItemInventory.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var detail = CharacterOf(account, r.characterId).Data.detailInfo;
                string[] next;
                if (!World.Table("InvenExtend").TryGetValue(detail.itemInventoryExtensionGrade + 1, out next)) throw new Fail(Results.BadParameter);
                int goods = (int)Enum.Parse(typeof(eEquipType), next[3]), price = int.Parse(next[4]);
                var character = CharacterOf(account, r.characterId);
                if (GetWorth(account, character, goods) < price) throw new Fail(Results.NotEnoughPoint);
                SetWorth(account, character, goods, GetWorth(account, character, goods) - price);
                return new ExtendItemInventory.Response { extendGrade = ++detail.itemInventoryExtensionGrade };
            });

            // The developer's item cheat: the items asked for, at the level asked, each with its random options.
            On<GenerateRandomItemEquipment.Request>(GenerateRandomItemEquipment.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var items = (r.itemCodes ?? new int[0]).Select(code => NewItem(code, r.enhanceLevel)).ToArray();
                character.Items.AddRange(items);
                return new GenerateRandomItemEquipment.Response { generatedItems = items };
            });
        }
    }
}
