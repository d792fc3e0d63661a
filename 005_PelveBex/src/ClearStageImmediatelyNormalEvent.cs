using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Clear stage immediately normal request; the server dispatches on this code and version.
/// </summary>
public sealed class ClearStageImmediatelyNormalEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal.Request, PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal.Response>
{
	public ClearStageImmediatelyNormalEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ClearStageImmediatelyNormal.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ClearStageImmediatelyNormal; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
