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

        // A new bag item of the code (an item without a row has none): its random options drawn from the OptionItemRandom rows of the Item row's randomOptionGroup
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
                randomOptions = options.ToArray(), runestoneOptions = new ItemOption[0], optionChangeNominates = new ItemOption[0] };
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
                return new ToggleItem.Response { itemId = item.equipType != 0 ? item.itemId : 0, equipType = slot };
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
