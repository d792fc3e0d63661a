/*
 * Pairs the Game BuyLevelupPackage request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * BuyLevelupPackage at version 3.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyLevelupPackageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Response>
{
	public BuyLevelupPackageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyLevelupPackage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyLevelupPackage; }
    }

    public override short ProtocolVersion
    {
        get { return 3; }
    }  
}
