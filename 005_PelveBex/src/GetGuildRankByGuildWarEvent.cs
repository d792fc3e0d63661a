using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get guild rank by guild war point request; the server dispatches on this code and version.
/// </summary>
public sealed class GetGuildRankByGuildWarEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildWarPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildWarPoint.Response>
{
	public GetGuildRankByGuildWarEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildWarPoint.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetGuildRankByGuildWarPoint; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
