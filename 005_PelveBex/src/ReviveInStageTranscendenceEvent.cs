using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Revive in stage transcendence request; the server dispatches on this code and version.
/// </summary>
public sealed class ReviveInStageTranscendenceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageTranscendence.Request, PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageTranscendence.Response>
{
	public ReviveInStageTranscendenceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageTranscendence.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ReviveInStageTranscendence; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
