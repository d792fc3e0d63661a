using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get avatar items request; the server dispatches on this code and version.
/// </summary>
public sealed class GetAvatarItemsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetAvatarItems.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetAvatarItems.Response>
{
	public GetAvatarItemsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetAvatarItems.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetAvatarItems; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
