using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Clear stage immediately elite request; the server dispatches on this code and version.
/// </summary>
public sealed class ClearStageImmediatelyEliteEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite.Response>
{
	public ClearStageImmediatelyEliteEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyElite.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ClearStageImmediatelyElite; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
