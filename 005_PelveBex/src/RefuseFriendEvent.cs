using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Refuse friend request; the server dispatches on this code and version.
/// </summary>
public sealed class RefuseFriendEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend.Request, PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend.Response>
{
	public RefuseFriendEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RefuseFriend; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
