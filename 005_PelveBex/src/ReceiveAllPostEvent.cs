using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Receive all post request; the server dispatches on this code and version.
/// </summary>
public sealed class ReceiveAllPostEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ReceiveAllPost.Request, PelveBex.EvilOfDarkness.Protocol.Game.ReceiveAllPost.Response>
{
	public ReceiveAllPostEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ReceiveAllPost.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ReceiveAllPost; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
