using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage weekly repetition request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageWeeklyRepetitionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageWeeklyRepetition.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageWeeklyRepetition.Response>
{
	public RewardStageWeeklyRepetitionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageWeeklyRepetition.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageWeeklyRepetition; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
