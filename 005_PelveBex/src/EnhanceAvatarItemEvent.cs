using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance avatar item request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceAvatarItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem.Response>
{
	public EnhanceAvatarItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceAvatarItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceAvatarItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
