using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Attend guild request; the server dispatches on this code and version.
/// </summary>
public sealed class AttendGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild.Response>
{
	public AttendGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.AttendGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.AttendGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
