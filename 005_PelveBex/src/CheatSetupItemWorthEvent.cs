/*
 * Pairs the Cheat SetupItemWorth request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * CheatSetupItemWorth at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupItemWorthEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth.Response>
{
	public CheatSetupItemWorthEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupItemWorth; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
