using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Send trophy request; the server dispatches on this code and version.
/// </summary>
public sealed class SendTrophyEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SendTrophy.Request, PelveBex.EvilOfDarkness.Protocol.Game.SendTrophy.Response>
{
	public SendTrophyEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SendTrophy.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SendTrophy; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
