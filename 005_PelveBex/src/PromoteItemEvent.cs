using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Promote item request; the server dispatches on this code and version.
/// </summary>
public sealed class PromoteItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.PromoteItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.PromoteItem.Response>
{
	public PromoteItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.PromoteItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.PromoteItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
