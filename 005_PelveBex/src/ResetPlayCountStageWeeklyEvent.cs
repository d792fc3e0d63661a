using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset play count stage weekly request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetPlayCountStageWeeklyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Response>
{
	public ResetPlayCountStageWeeklyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageWeekly.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetPlayCountStageWeekly; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
