/// <summary>
/// Coupon kinds 0 to 2, with None as the default zero.
/// </summary>
public enum eCouponType
{
	None,
	OneTime,
	Common
}
