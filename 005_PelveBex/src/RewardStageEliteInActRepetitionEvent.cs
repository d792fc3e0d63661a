using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage elite in act repetition request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageEliteInActRepetitionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition.Response>
{
	public RewardStageEliteInActRepetitionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageEliteInActRepetition.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageEliteInActRepetition; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
