using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Stage result occupation war request; the server dispatches on this code and version.
/// </summary>
public sealed class StageResultOccupationWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.StageResultOccupationWar.Request, PelveBex.EvilOfDarkness.Protocol.Game.StageResultOccupationWar.Response>
{
	public StageResultOccupationWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.StageResultOccupationWar.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.StageResultOccupationWar; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
