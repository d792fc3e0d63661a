/*
 * Pairs the Game BuyGacha request and response types as a network event: an empty Request is
 * created in the inherited request field, and the overrides report code BuyGacha, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyGachaEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Response>
{
	public BuyGachaEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyGacha.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyGacha; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
