using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Complete story request; the server dispatches on this code and version.
/// </summary>
public sealed class CompleteStoryEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory.Request, PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory.Response>
{
	public CompleteStoryEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CompleteStory.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CompleteStory; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
