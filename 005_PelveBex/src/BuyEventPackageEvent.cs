/*
 * Pairs the Game BuyEventPackage request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * BuyEventPackage at version 2.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyEventPackageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage.Response>
{
	public BuyEventPackageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyEventPackage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyEventPackage; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
