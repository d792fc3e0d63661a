// Stands in for the game's servers: rune stones (the character's goods of the Item table's rune stone rows) set into an item's
// socket and promoted, by the client's Item and DefaultValue rows.
using System;
using System.Globalization;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddJewelry()
        {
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
        }
    }
}
