using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage guild war async party squad request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageGuildWarPartySquadEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuildWarAsyncPartySquad.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuildWarAsyncPartySquad.Response>
{
	public GetStageGuildWarPartySquadEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuildWarAsyncPartySquad.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageGuildWarAsyncPartySquad; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
