using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle item request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response>
{
	public ToggleItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
