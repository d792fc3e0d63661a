using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Use coupon request; the server dispatches on this code and version.
/// </summary>
public sealed class UseCouponEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.UseCoupon.Request, PelveBex.EvilOfDarkness.Protocol.Game.UseCoupon.Response>
{
	public UseCouponEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.UseCoupon.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.UseCoupon; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
