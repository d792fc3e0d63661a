using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Request join guild request; the server dispatches on this code and version.
/// </summary>
public sealed class RequestJoinGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild.Response>
{
	public RequestJoinGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RequestJoinGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
