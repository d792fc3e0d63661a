using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage occupation war request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageOccupationWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar.Response>
{
	public EnterStageOccupationWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageOccupationWar.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageOccupationWar; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
