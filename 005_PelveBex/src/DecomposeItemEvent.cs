using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Decompose item request; the server dispatches on this code and version.
/// </summary>
public sealed class DecomposeItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem.Response>
{
	public DecomposeItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.DecomposeItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.DecomposeItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
