using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result guild war async request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultGuildWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuildWarAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuildWarAsync.Response>
{
	public StageResultGuildWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuildWarAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultGuildWarAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
