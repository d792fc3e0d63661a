using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Check guild name request; the server dispatches on this code and version.
/// </summary>
public sealed class CheckGuildNameEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName.Request, PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName.Response>
{
	public CheckGuildNameEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheckGuildName; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
