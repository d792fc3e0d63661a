/*
 * Pairs the Cheat SetupMission request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code
 * CheatSetupMission, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupMissionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Response>
{
	public CheatSetupMissionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupMission; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
