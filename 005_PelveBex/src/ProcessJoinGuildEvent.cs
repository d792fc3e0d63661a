using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Process join guild request; the server dispatches on this code and version.
/// </summary>
public sealed class ProcessJoinGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild.Response>
{
	public ProcessJoinGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ProcessJoinGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
