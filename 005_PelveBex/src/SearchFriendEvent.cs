using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Search friend request; the server dispatches on this code and version.
/// </summary>
public sealed class SearchFriendEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request, PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Response>
{
	public SearchFriendEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SearchFriend.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SearchFriend; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
