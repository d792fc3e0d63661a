using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage normal accomplishments in act request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageNormalAccomplishmentsInActEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Response>
{
	public GetStageNormalAccomplishmentsInActEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageNormalAccomplishmentsInAct.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageNormalAccomplishmentsInAct; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
