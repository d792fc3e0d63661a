/*
 * Pairs the request and response types from the Cheat SetupCharacterLevel namespace as a network
 * event. The constructor puts an empty Request in the inherited request field, and the overrides
 * report code CheatSetupCharacterLevel, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupCharacterLevelEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel.Response>
{
	public CheatSetupCharacterLevelEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupCharacterLevel; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
