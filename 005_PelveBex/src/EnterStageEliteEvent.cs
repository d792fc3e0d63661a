using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage elite request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageEliteEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Response>
{
	public EnterStageEliteEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageElite; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
