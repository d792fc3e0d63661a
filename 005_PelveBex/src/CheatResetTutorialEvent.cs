/*
 * Pairs the Cheat ResetTutorial request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * CheatResetTutorial at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatResetTutorialEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetTutorial.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetTutorial.Response>
{
	public CheatResetTutorialEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.ResetTutorial.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatResetTutorial; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
