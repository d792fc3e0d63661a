using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage arena async request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageArenaAsyncEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync.Response>
{
	public EnterStageArenaAsyncEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageArenaAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
