/*
 * Maps a gacha type to the route of its matching lotto shop with one switch of ten cases.
 */
using PelveBex.EvilOfDarkness;
namespace PelveBex.EvilOfDarkness
{
    public static class Route
    {
        public static eRoute GetRouteByGachaType(eGachaType gachaType)
        {
            // A gacha type with no case, including a value outside the enum, falls through the
            // switch and returns eRoute.None, so callers can test for None and no exception is
            // raised.
            eRoute route = eRoute.None;
            switch (gachaType)
            {
                case eGachaType.Equipment:
                    route = eRoute.EquipmentLottoShop;
                    break;

                case eGachaType.Runestone:
                    route = eRoute.RuneStoneLottoShop;
                    break;

                case eGachaType.Admission:
                    route = eRoute.AdmissionLottoShop;
                    break;

                case eGachaType.Gold:
                    route = eRoute.GoldLottoShop;
                    break;

                case eGachaType.AvatarEnchant:
                    route = eRoute.AvatarEnchantLottoShop;
                    break;

                // AvatarEnchantS maps to its own shop route, separate from AvatarEnchant.
                case eGachaType.AvatarEnchantS:
                    route = eRoute.AvatarEnchantSLottopShop;
                    break;

                case eGachaType.Potion:
                    route = eRoute.PotionLottoShop;
                    break;

                case eGachaType.RiftStone:
                    route = eRoute.RiftStoneLottoShop;
                    break;

                case eGachaType.TitleTicket:
                    route = eRoute.TitleTicketLottoShop;
                    break;

                case eGachaType.Material:
                    route = eRoute.MaterialLottoShop;
                    break;
            }
            return route;
        }
    }
}
