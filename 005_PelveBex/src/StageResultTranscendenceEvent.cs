using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result transcendence request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultTranscendenceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultTranscendence.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultTranscendence.Response>
{
	public StageResultTranscendenceEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultTranscendence.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultTranscendence; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
