using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Revive in stage guardian raid request; the server dispatches on this code and version.
/// </summary>
public sealed class ReviveInStageGuardianRaidEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid.Request, PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid.Response>
{
	public ReviveInStageGuardianRaidEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageGuardianRaid.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ReviveInStageGuardianRaid; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
