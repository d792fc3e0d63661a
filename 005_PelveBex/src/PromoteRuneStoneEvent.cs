using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Promote runestone request; the server dispatches on this code and version.
/// </summary>
public sealed class PromoteRuneStoneEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone.Request, PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone.Response>
{
	public PromoteRuneStoneEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.PromoteRunestone.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.PromoteRunestone; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
