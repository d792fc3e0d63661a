using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Match stage arena async request; the server dispatches on this code and version.
/// </summary>
public sealed class MatchStageArenaAsyncEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync.Request, PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync.Response>
{
	public MatchStageArenaAsyncEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.MatchStageArenaAsync; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
