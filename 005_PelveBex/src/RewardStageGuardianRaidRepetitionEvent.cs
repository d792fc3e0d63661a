using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage guardian raid repetition request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageGuardianRaidRepetitionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuardianRaidRepetition.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuardianRaidRepetition.Response>
{
	public RewardStageGuardianRaidRepetitionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuardianRaidRepetition.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageGuardianRaidRepetition; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
