using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get recommend guilds request; the server dispatches on this code and version.
/// </summary>
public sealed class GetRecommendGuildsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds.Response>
{
	public GetRecommendGuildsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetRecommendGuilds; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
