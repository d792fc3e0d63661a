using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle lock item request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleLockItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response>
{
	public ToggleLockItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleLockItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
