using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset play count stage elite request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetPlayCountStageEliteEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite.Response>
{
	public ResetPlayCountStageEliteEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageElite.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetPlayCountStageElite; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
