using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get shop buy counts request; the server dispatches on this code and version.
/// </summary>
public sealed class GetShopBuyCountsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Response>
{
	public GetShopBuyCountsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetShopBuyCounts.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetShopBuyCounts; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
