using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Check guild membership request; the server dispatches on this code and version.
/// </summary>
public sealed class CheckGuildMembershipEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Response>
{
	public CheckGuildMembershipEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheckGuildMembership; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
