using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get servants request; the server dispatches on this code and version.
/// </summary>
public sealed class GetServantsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetServants.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetServants.Response>
{
	public GetServantsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetServants.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetServants; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
