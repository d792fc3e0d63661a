/*
 * Pairs the Cheat SetupQuest request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code CheatSetupQuest,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupQuestEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Response>
{
	public CheatSetupQuestEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupQuest.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupQuest; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
