// Stands in for the game's servers: the shop's purchases for goods, priced and given by the client's own shop rows (gold for
// ShopGoldExchange, admissions for ShopAdmissionBuy).
using System;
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
        }
    }
}
