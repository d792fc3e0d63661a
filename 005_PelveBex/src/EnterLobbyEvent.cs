using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter lobby request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterLobbyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterLobby.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterLobby.Response>
{
	public EnterLobbyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterLobby.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterLobby; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
