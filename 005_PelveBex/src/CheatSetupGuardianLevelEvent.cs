/*
 * Pairs the request and response types from the Cheat SetupGuardianLevel namespace as a network
 * event. The constructor puts an empty Request in the inherited request field, and the overrides
 * report code CheatSetupGuardianLevel, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupGuardianLevelEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel.Response>
{
	public CheatSetupGuardianLevelEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupGuardianLevel; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
