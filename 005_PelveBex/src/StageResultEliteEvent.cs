using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result elite request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultEliteEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite.Response>
{
	public StageResultEliteEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultElite; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
