/*
 * Pairs the Game BuyPremiumPackage request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * BuyPremiumPackage at version 3.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyPremiumPackageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Response>
{
	public BuyPremiumPackageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyPremiumPackage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyPremiumPackage; }
    }

    public override short ProtocolVersion
    {
        get { return 3; }
    }  
}
