using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset shop servant piece request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetShopServantPieceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetShopServantPiece.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetShopServantPiece.Response>
{
	public ResetShopServantPieceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetShopServantPiece.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetShopServantPiece; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
