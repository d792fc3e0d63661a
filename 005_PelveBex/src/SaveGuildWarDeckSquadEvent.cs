using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Save guild war deck squad request; the server dispatches on this code and version.
/// </summary>
public sealed class SaveGuildWarDeckSquadEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SaveGuildWarDeckSquad.Request, PelveBex.EvilOfDarkness.Protocol.Game.SaveGuildWarDeckSquad.Response>
{
	public SaveGuildWarDeckSquadEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SaveGuildWarDeckSquad.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SaveGuildWarDeckSquad; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
