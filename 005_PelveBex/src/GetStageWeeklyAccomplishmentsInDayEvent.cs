using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage weekly accomplishments in day request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageWeeklyAccomplishmentsInDayEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Response>
{
	public GetStageWeeklyAccomplishmentsInDayEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageWeeklyAccomplishmentsInDay.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageWeeklyAccomplishmentsInDay; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
