using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward stage guild war async weekly request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardStageGuildWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuildWarAsyncWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuildWarAsyncWeekly.Response>
{
	public RewardStageGuildWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardStageGuildWarAsyncWeekly.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardStageGuildWarAsyncWeekly; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
