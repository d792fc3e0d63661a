using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage weekly request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageWeeklyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Response>
{
	public EnterStageWeeklyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageWeekly; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
