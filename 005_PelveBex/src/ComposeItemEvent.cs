using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Compose item request; the server dispatches on this code and version.
/// </summary>
public sealed class ComposeItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ComposeItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ComposeItem.Response>
{
	public ComposeItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ComposeItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ComposeItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
