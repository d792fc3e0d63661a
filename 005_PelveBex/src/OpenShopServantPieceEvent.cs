using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Open shop servant piece request; the server dispatches on this code and version.
/// </summary>
public sealed class OpenShopServantPieceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.OpenShopServantPiece.Request, PelveBex.EvilOfDarkness.Protocol.Game.OpenShopServantPiece.Response>
{
	public OpenShopServantPieceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.OpenShopServantPiece.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.OpenShopServantPiece; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
