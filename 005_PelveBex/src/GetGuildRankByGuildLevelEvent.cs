using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get guild rank by guild level request; the server dispatches on this code and version.
/// </summary>
public sealed class GetGuildRankByGuildLevelEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildLevel.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildLevel.Response>
{
	public GetGuildRankByGuildLevelEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildLevel.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetGuildRankByGuildLevel; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
