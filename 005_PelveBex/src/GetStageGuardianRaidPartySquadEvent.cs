using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage guardian raid party squad request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageGuardianRaidPartySquadEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad.Response>
{
	public GetStageGuardianRaidPartySquadEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageGuardianRaidPartySquad; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
