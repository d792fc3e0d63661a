/*
 * Pairs the Game BuyPackage request and response types as a network event. The constructor puts an
 * empty Request in the inherited request field, and the overrides report code BuyPackage, version
 * 3.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyPackageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Response>
{
	public BuyPackageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyPackage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyPackage; }
    }

    public override short ProtocolVersion
    {
        get { return 3; }
    }  
}
