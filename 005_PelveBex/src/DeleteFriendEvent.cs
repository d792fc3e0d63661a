using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Delete friend request; the server dispatches on this code and version.
/// </summary>
public sealed class DeleteFriendEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend.Request, PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend.Response>
{
	public DeleteFriendEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.DeleteFriend.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.DeleteFriend; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
