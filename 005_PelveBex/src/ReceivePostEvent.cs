using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Receive post request; the server dispatches on this code and version.
/// </summary>
public sealed class ReceivePostEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost.Request, PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost.Response>
{
	public ReceivePostEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ReceivePost.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ReceivePost; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
