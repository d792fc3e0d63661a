using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage elite accomplishments in act request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageEliteAccomplishmentsInActEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Response>
{
	public GetStageEliteAccomplishmentsInActEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageEliteAccomplishmentsInAct.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageEliteAccomplishmentsInAct; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
