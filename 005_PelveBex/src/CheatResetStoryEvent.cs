/*
 * Pairs the Cheat ResetStory request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code CheatResetStory,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatResetStoryEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetStory.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetStory.Response>
{
	public CheatResetStoryEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.ResetStory.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatResetStory; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
