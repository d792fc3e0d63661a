using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Delete guild request; the server dispatches on this code and version.
/// </summary>
public sealed class DeleteGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild.Response>
{
	public DeleteGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.DeleteGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
