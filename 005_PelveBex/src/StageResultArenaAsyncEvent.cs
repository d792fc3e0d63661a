using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result arena async request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultArenaAsyncEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultArenaAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultArenaAsync.Response>
{
	public StageResultArenaAsyncEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultArenaAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultArenaAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
