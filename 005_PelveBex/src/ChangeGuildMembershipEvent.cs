using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change guild membership request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeGuildMembershipEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMembership.Response>
{
	public ChangeGuildMembershipEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMembership.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeGuildMembership; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
