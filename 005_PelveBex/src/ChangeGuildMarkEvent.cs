using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change guild mark request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeGuildMarkEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response>
{
	public ChangeGuildMarkEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeGuildMark; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
