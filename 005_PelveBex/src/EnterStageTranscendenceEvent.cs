using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage transcendence request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageTranscendenceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Response>
{
	public EnterStageTranscendenceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageTranscendence.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageTranscendence; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
