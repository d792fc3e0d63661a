using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get friends request; the server dispatches on this code and version.
/// </summary>
public sealed class GetFriendsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response>
{
	public GetFriendsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetFriends; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
