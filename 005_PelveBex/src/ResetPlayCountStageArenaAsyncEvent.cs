using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset play count stage arena async request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetPlayCountStageArenaAsyncEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageArenaAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageArenaAsync.Response>
{
	public ResetPlayCountStageArenaAsyncEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageArenaAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetPlayCountStageArenaAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
