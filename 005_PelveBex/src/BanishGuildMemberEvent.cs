using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Banish guild member request; the server dispatches on this code and version.
/// </summary>
public sealed class BanishGuildMemberEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember.Request, PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember.Response>
{
	public BanishGuildMemberEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BanishGuildMember; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
