/*
 * Pairs the Game BuyGold request and response types as a network event: an empty Request is
 * created in the inherited request field, and the overrides report code BuyGold, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyGoldEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyGold.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyGold.Response>
{
	public BuyGoldEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyGold.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyGold; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
