using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance guardian stone request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceGuardianStoneEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Response>
{
	public EnhanceGuardianStoneEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceGuardianStone; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
