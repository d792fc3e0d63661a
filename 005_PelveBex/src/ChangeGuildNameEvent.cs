using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change guild name request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeGuildNameEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName.Response>
{
	public ChangeGuildNameEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeGuildName; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
