using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage guild war async request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageGuildWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuildWarAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuildWarAsync.Response>
{
	public EnterStageGuildWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuildWarAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageGuildWarAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
