using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get facebook friends request; the server dispatches on this code and version.
/// </summary>
public sealed class GetFacebookFriendsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends.Response>
{
	public GetFacebookFriendsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetFacebookFriends; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
