using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Request friend request; the server dispatches on this code and version.
/// </summary>
public sealed class RequestFriendEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Request, PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Response>
{
	public RequestFriendEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RequestFriend; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
