using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get request friends request; the server dispatches on this code and version.
/// </summary>
public sealed class GetRequestFriendsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Response>
{
	public GetRequestFriendsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetRequestFriends; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
