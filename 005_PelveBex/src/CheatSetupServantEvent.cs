/*
 * Pairs the Cheat SetupServant request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code
 * CheatSetupServant, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupServantEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupServant.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupServant.Response>
{
	public CheatSetupServantEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupServant.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupServant; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
