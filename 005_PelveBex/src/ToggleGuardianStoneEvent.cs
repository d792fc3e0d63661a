using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle guardian stone request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleGuardianStoneEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleGuardianStone.Response>
{
	public ToggleGuardianStoneEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleGuardianStone.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleGuardianStone; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
