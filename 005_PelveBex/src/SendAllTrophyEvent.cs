using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Send all trophy request; the server dispatches on this code and version.
/// </summary>
public sealed class SendAllTrophyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy.Request, PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy.Response>
{
	public SendAllTrophyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SendAllTrophy; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
