using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage guardian raid accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageGuardianRaidAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment.Response>
{
	public GetStageGuardianRaidAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageGuardianRaidAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
