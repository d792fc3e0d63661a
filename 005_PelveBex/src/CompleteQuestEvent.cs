using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Complete quest request; the server dispatches on this code and version.
/// </summary>
public sealed class CompleteQuestEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CompleteQuest.Request, PelveBex.EvilOfDarkness.Protocol.Game.CompleteQuest.Response>
{
	public CompleteQuestEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CompleteQuest.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CompleteQuest; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
