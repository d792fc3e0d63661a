using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Guild shop purchase request; the server dispatches on this code and version.
/// </summary>
public sealed class PurchaseAtGuildShopEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop.Request, PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop.Response>
{
	public PurchaseAtGuildShopEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.PurchaseAtGuildShop.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.PurchaseAtGuildShop; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
