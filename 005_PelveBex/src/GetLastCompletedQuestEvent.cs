using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get last completed quest request; the server dispatches on this code and version.
/// </summary>
public sealed class GetLastCompletedQuestEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetLastCompletedQuest.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetLastCompletedQuest.Response>
{
	public GetLastCompletedQuestEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetLastCompletedQuest.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetLastCompletedQuest; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
