using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Request friend by nickname request; the server dispatches on this code and version.
/// </summary>
public sealed class RequestFriendByNicknameEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RequestFriendByNickname.Request, PelveBex.EvilOfDarkness.Protocol.Game.RequestFriendByNickname.Response>
{
	public RequestFriendByNicknameEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RequestFriendByNickname.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RequestFriendByNickname; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
