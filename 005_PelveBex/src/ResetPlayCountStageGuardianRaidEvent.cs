using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset play count stage guardian raid request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetPlayCountStageGuardianRaidEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid.Response>
{
	public ResetPlayCountStageGuardianRaidEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageGuardianRaid.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetPlayCountStageGuardianRaid; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
