using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get guardian stones request; the server dispatches on this code and version.
/// </summary>
public sealed class GetGuardianStonesEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetGuardianStones.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetGuardianStones.Response>
{
	public GetGuardianStonesEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetGuardianStones.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetGuardianStones; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
