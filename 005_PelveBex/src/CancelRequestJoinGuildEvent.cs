using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Cancel request join guild request; the server dispatches on this code and version.
/// </summary>
public sealed class CancelRequestJoinGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CancelRequestJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.CancelRequestJoinGuild.Response>
{
	public CancelRequestJoinGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CancelRequestJoinGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CancelRequestJoinGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
