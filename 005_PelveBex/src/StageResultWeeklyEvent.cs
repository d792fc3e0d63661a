using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result weekly request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultWeeklyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly.Response>
{
	public StageResultWeeklyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultWeekly; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
