/*
 * Pairs the request and response types from the Cheat SetupStageEliteAccomplishment namespace as a
 * network event. Construction puts an empty Request in the inherited request field, and the
 * overrides report protocol code CheatSetupStageEliteAccomplishment at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupStageEliteAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteAccomplishment.Response>
{
	public CheatSetupStageEliteAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageEliteAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
