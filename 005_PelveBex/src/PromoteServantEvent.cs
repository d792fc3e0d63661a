using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Promote servant request; the server dispatches on this code and version.
/// </summary>
public sealed class PromoteServantEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant.Request, PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant.Response>
{
	public PromoteServantEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.PromoteServant; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
