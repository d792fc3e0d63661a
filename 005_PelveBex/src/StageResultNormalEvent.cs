using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result normal request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultNormalEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal.Response>
{
	public StageResultNormalEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultNormal; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
