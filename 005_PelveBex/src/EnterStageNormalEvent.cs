using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage normal request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageNormalEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Response>
{
	public EnterStageNormalEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageNormal; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
