using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get enabled achievements request; the server dispatches on this code and version.
/// </summary>
public sealed class GetEnabledAchievementsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledAchievements.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledAchievements.Response>
{
	public GetEnabledAchievementsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledAchievements.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetEnabledAchievements; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
