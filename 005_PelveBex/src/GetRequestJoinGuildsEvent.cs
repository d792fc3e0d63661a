using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get request join guilds request; the server dispatches on this code and version.
/// </summary>
public sealed class GetRequestJoinGuildsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetRequestJoinGuilds.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetRequestJoinGuilds.Response>
{
	public GetRequestJoinGuildsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetRequestJoinGuilds.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetRequestJoinGuilds; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
