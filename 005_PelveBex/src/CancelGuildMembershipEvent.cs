using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Cancel guild membership request; the server dispatches on this code and version.
/// </summary>
public sealed class CancelGuildMembershipEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Response>
{
	public CancelGuildMembershipEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CancelGuildMembership; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
