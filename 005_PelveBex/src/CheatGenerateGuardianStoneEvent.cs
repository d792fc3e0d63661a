/*
 * Pairs the request and response types from the Cheat GenerateGuardianStone namespace as a network
 * event. The constructor puts an empty Request in the inherited request field, and the overrides
 * report code CheatGenerateGuardianStone, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatGenerateGuardianStoneEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Response>
{
	public CheatGenerateGuardianStoneEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateGuardianStone.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatGenerateGuardianStone; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
