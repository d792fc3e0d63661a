// Stands in for the game's servers: the shop's purchases for goods, priced and given by the client's own shop rows (gold for
// ShopGoldExchange, admissions for ShopAdmissionBuy, draws for ShopGacha with its grade and item groups).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // The goods an Item row names: the player's and the character's core goods by their equip type, any other item by its code.
        static int WorthOf(int itemCode)
        {
            string[] item;
            eEquipType type;
            if (World.Table("Item").TryGetValue(itemCode, out item) && Enum.TryParse(item[13], out type)
                && (type == eEquipType.Gold || type == eEquipType.Gem || type == eEquipType.Ticket || type == eEquipType.GuildCoin)) return (int)type;
            return itemCode;
        }

        void Add(Account account, Character character, int worth, int amount) { SetWorth(account, character, worth, GetWorth(account, character, worth) + amount); }

        // A shop row's price (its price type's goods) is taken, refused when the player holds less.
        void Pay(Account account, Character character, string priceType, int price)
        {
            int worth = (int)(eEquipType)Enum.Parse(typeof(eEquipType), priceType);
            if (GetWorth(account, character, worth) < price) throw new Fail(Results.NotEnoughPoint);
            Add(account, character, worth, -price);
        }

        static string[] Row(string table, int code)
        {
            string[] row;
            if (!World.Table(table).TryGetValue(code, out row)) throw new Fail(Results.BadParameter);
            return row;
        }

        static ShopBuyCount Bought(Account account, int productCode)
        {
            ShopBuyCount count;
            if (!account.ShopBuys.TryGetValue(productCode, out count)) account.ShopBuys[productCode] = count = new ShopBuyCount { productCode = productCode };
            return count;
        }

        static void Counted(ShopBuyCount count)
        {
            count.count++;
            count.purchasedDateTime = DateTime.Now;
        }

        // A product with free claims (freeGachaDelayTime;freeGachaMaxCount) is free, as the client's slot shows it, while claims
        // are left and the delay since the last one has passed.
        static bool Free(ShopBuyCount count, string delay, string max)
        {
            return int.Parse(max) > 0 && count.count < int.Parse(max) && (count.count == 0 || count.purchasedDateTime.AddSeconds(int.Parse(delay)) <= DateTime.Now);
        }

        // Rows of a table whose first column groups them (ShopGachaGradeGroup, ShopGachaItemGroup), by that column.
        static ILookup<int, string[]> Groups(string name)
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tables", name + ".scsv")).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(';')).ToLookup(c => int.Parse(c[0]));
        }

        readonly Random draws = new Random();

        // One of the rows, by the chance its rate column gives it among them.
        string[] Pick(IList<string[]> rows, int rate)
        {
            double roll = draws.NextDouble() * rows.Sum(r => double.Parse(r[rate], System.Globalization.CultureInfo.InvariantCulture));
            foreach (var row in rows)
                if ((roll -= double.Parse(row[rate], System.Globalization.CultureInfo.InvariantCulture)) < 0) return row;
            return rows.Last();
        }

        void AddShop()
        {
            // ShopGoldExchange: priceType;price at columns 5;6, the exchageAmount of exchageTypeCode at 7;8.
            On<BuyGold.Request>(BuyGold.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = Row("ShopGoldExchange", r.productGTC);
                Pay(account, character, row[5], int.Parse(row[6]));
                Add(account, character, WorthOf(int.Parse(row[7])), int.Parse(row[8]));
                Counted(Bought(account, r.productGTC));
                return new BuyGold.Response();
            });

            // ShopAdmissionBuy: as the gold, with free claims at columns 9;10.
            On<BuyAdmission.Request>(BuyAdmission.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = Row("ShopAdmissionBuy", r.productGTC);
                var count = Bought(account, r.productGTC);
                if (r.isFreeRequest && !Free(count, row[9], row[10])) throw new Fail((int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RC_GOODS_SHOP_ITEM_BUY_LIMIT);
                if (!r.isFreeRequest) Pay(account, character, row[5], int.Parse(row[6]));
                Add(account, character, WorthOf(int.Parse(row[7])), int.Parse(row[8]));
                Counted(count);
                return new BuyAdmission.Response { shopBuyCount = count };
            });

            // ShopGacha: pullCount draws (column 5) for priceType;price (9;10), or free (15;16). Each draw picks an item group of the
            // gachaGradeGroupCode (11) by its rate, then an item of that group for the character's class (the class column compared
            // by its value, as the client's loader parses it) or all classes by its rate: an equipable Item row goes to the inventory,
            // any other item to the goods.
            On<BuyGacha.Request>(BuyGacha.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = Row("ShopGacha", r.productCode);
                var count = Bought(account, r.productCode);
                if (r.isFreeRequest && !Free(count, row[15], row[16])) throw new Fail((int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RC_GOODS_SHOP_ITEM_BUY_LIMIT);
                if (!r.isFreeRequest) Pay(account, character, row[9], int.Parse(row[10]));
                var grades = Groups("ShopGachaGradeGroup")[int.Parse(row[11])].ToList();
                var items = Groups("ShopGachaItemGroup");
                var characterClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)character.Data.basicInfo.characterClass;
                var equipment = new List<EquipmentItem>();
                var worthes = new List<Worth>();
                for (int i = 0; i < int.Parse(row[5]); i++)
                {
                    var drawn = Pick(items[int.Parse(Pick(grades, 2)[1])].Where(x => x[3] == "All" || Enum.Parse(typeof(PelveBex.EvilOfDarkness.Define.Character.eClass), x[3]).Equals(characterClass)).ToList(), 4);
                    int code = int.Parse(drawn[1]), amount = int.Parse(drawn[2]);
                    if (bool.Parse(Row("Item", code)[3]))
                        equipment.Add(new EquipmentItem { itemId = world.NextId(), itemCode = code, amount = amount, fixedOptions = new ItemOption[0], randomOptions = new ItemOption[0],
                            runestoneOptions = new ItemOption[0], optionChangeNominates = new ItemOption[0] });
                    else
                    {
                        worthes.Add(new Worth(code, amount));
                        Add(account, character, WorthOf(code), amount);
                    }
                }
                character.Items.AddRange(equipment);
                Counted(count);
                return new BuyGacha.Response { equipmentItems = equipment.ToArray(), worthes = worthes.ToArray(), shopBuyCount = count };
            });
        }
    }
}
