using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Call friend in stage request; the server dispatches on this code and version.
/// </summary>
public sealed class CallFriendInStageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CallFriendInStage.Request, PelveBex.EvilOfDarkness.Protocol.Game.CallFriendInStage.Response>
{
	public CallFriendInStageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CallFriendInStage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CallFriendInStage; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
