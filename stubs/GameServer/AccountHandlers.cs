// Stands in for the game's servers: the account's own answers: coupons (those of the stand-in's own data, coupons.txt),
// the character's title, whose ticket is the Item table's row of that kind.
using System;
using System.IO;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddAccount()
        {
            // A coupon of the stand-in's data, once an account: its reward goes to the mail box, whose notice the answer carries.
            On<UseCoupon.Request>(UseCoupon.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var coupon = Coupons().FirstOrDefault(x => x[0] == r.serialNumber);
                if (coupon == null || !account.UsedCoupons.Add(coupon[0])) throw new Fail(Results.BadParameter);
                PostReward(account, DefaultValueDefine.PostString_Event, int.Parse(coupon[1]), int.Parse(coupon[2]));
                return new UseCoupon.Response { playerNotice = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.MailBox) };
            });

            // A new title takes one title ticket; the answer carries the tickets left.
            On<ChangeCharacterTitle.Request>(ChangeCharacterTitle.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                int code = TitleTicket, tickets;
                if (!character.Worthes.TryGetValue(code, out tickets) || tickets < 1) throw new Fail(Results.NotEnoughPoint);
                character.Worthes[code] = --tickets;
                character.Data.basicInfo.title = r.title ?? string.Empty;
                character.Data.basicInfo.titleColorKey = r.colorKey;
                return new ChangeCharacterTitle.Response { characterTitleTicket = new Worth(code, tickets) };
            });

            On<DeleteCharacterTitle.Request>(DeleteCharacterTitle.ProtocolCode, (c, r) =>
            {
                var basic = CharacterOf(c, r).Data.basicInfo;
                basic.title = string.Empty;
                basic.titleColorKey = 0;
                return new DeleteCharacterTitle.Response();
            });
        }

        static int TitleTicket { get { return World.Table("Item").Values.Where(i => i[13] == "CharacterTitleTicket").Select(i => int.Parse(i[0])).First(); } }

        // serial;item code;amount, a line each (# a comment).
        static string[][] Coupons()
        {
            return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "coupons.txt")).Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split(';')).ToArray();
        }
    }
}
