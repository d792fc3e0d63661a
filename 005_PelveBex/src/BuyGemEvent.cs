/*
 * Pairs the Game BuyGem request and response types as a network event: an empty Request is created
 * in the inherited request field, and the overrides report code BuyGem at version 2.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyGemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Response>
{
	public BuyGemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyGem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyGem; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
