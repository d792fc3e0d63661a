using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Revive in stage request; the server dispatches on this code and version.
/// </summary>
public sealed class ReviveInStageEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage.Request, PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage.Response>
{
	public ReviveInStageEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStage.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ReviveInStage; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
