using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Accept friend request; the server dispatches on this code and version.
/// </summary>
public sealed class AcceptFriendEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend.Request, PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend.Response>
{
	public AcceptFriendEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.AcceptFriend; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
