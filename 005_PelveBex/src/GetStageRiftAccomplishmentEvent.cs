using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage rift accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageRiftAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageRiftAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageRiftAccomplishment.Response>
{
	public GetStageRiftAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageRiftAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageRiftAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
