/*
 * Pairs the Game BuyServantPiece request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * BuyServantPiece, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyServantPieceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyServantPiece.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyServantPiece.Response>
{
	public BuyServantPieceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyServantPiece.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyServantPiece; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
