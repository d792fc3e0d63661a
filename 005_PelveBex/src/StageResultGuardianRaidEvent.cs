using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result guardian raid request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultGuardianRaidEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuardianRaid.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuardianRaid.Response>
{
	public StageResultGuardianRaidEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultGuardianRaid.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultGuardianRaid; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
