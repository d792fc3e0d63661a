using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage guardian raid request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageGuardianRaidEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid.Response>
{
	public EnterStageGuardianRaidEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageGuardianRaid; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
