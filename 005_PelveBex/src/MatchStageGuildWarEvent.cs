using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Match stage guild war async request; the server dispatches on this code and version.
/// </summary>
public sealed class MatchStageGuildWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Response>
{
	public MatchStageGuildWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.MatchStageGuildWarAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
