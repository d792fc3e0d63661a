using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle avatar item request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleAvatarItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Response>
{
	public ToggleAvatarItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleAvatarItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
