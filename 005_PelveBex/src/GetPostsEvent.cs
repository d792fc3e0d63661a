using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get posts request; the server dispatches on this code and version.
/// </summary>
public sealed class GetPostsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.Response>
{
	public GetPostsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetPosts; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
