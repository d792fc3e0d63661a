using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get recommand friends request; the server dispatches on this code and version.
/// </summary>
public sealed class GetRecommandFriendsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends.Response>
{
	public GetRecommandFriendsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetRecommandFriends.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetRecommandFriends; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
