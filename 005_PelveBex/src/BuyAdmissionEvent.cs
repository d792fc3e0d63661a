/*
 * Pairs the Game BuyAdmission request and response types as a network event: construction puts an
 * empty Request in the inherited request field, and the overrides report code BuyAdmission,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyAdmissionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission.Response>
{
	public BuyAdmissionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyAdmission.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyAdmission; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
