using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get attendance continue reward request; the server dispatches on this code and version.
/// </summary>
public sealed class GetAttendanceContinueRewardEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward.Response>
{
	public GetAttendanceContinueRewardEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetAttendanceContinueReward; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
