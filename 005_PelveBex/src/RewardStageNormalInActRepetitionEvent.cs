using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage normal in act repetition request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageNormalInActRepetitionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition.Response>
{
	public RewardStageNormalInActRepetitionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageNormalInActRepetition.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageNormalInActRepetition; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
