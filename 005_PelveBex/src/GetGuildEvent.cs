using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get guild request; the server dispatches on this code and version.
/// </summary>
public sealed class GetGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response>
{
	public GetGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
