using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Create guild request; the server dispatches on this code and version.
/// </summary>
public sealed class CreateGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild.Response>
{
	public CreateGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CreateGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
