using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle servant request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleServantEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleServant.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleServant.Response>
{
	public ToggleServantEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleServant.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleServant; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
