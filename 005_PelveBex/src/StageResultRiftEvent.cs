using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result rift request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultRiftEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultRift.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultRift.Response>
{
	public StageResultRiftEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultRift.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultRift; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
