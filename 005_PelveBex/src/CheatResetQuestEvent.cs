/*
 * Pairs the Cheat ResetQuest request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code CheatResetQuest,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatResetQuestEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Response>
{
	public CheatResetQuestEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.ResetQuest.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatResetQuest; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
