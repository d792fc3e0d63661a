using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get current server datetime request; the server dispatches on this code and version.
/// </summary>
public sealed class GetCurrentServerDatetimeEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetCurrentServerDatetime.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetCurrentServerDatetime.Response>
{
	public GetCurrentServerDatetimeEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetCurrentServerDatetime.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetCurrentServerDatetime; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
