// Stands in for the game's servers: the guild shop's purchase, priced and given by the client's ShopGuild row (guild coins,
// the player's, for the row's goods).
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddGuildShop()
        {
            // ShopGuild, laid out as ShopGoldExchange: priceType;price at columns 5;6, the exchageAmount of exchageTypeCode at 7;8.
            On<PurchaseAtGuildShop.Request>(PurchaseAtGuildShop.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = Row("ShopGuild", r.productGTC);
                Pay(account, character, row[5], int.Parse(row[6]));
                Add(account, character, WorthOf(int.Parse(row[7])), int.Parse(row[8]));
                return new PurchaseAtGuildShop.Response();
            });
        }
    }
}
