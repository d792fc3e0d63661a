using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage arena async weekly request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageArenaAsyncWeeklyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageArenaAsyncWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageArenaAsyncWeekly.Response>
{
	public RewardStageArenaAsyncWeeklyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageArenaAsyncWeekly.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageArenaAsyncWeekly; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
