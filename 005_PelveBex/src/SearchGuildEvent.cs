using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Search guild request; the server dispatches on this code and version.
/// </summary>
public sealed class SearchGuildEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild.Request, PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild.Response>
{
	public SearchGuildEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SearchGuild; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
