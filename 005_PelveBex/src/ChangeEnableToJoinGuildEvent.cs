using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change enable to join guild request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeEnableToJoinGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response>
{
	public ChangeEnableToJoinGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeEnableToJoinGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
