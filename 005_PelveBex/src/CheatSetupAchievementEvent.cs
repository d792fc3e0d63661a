/*
 * Pairs the Cheat SetupAchievement request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * CheatSetupAchievement at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupAchievementEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement.Response>
{
	public CheatSetupAchievementEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupAchievement.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupAchievement; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
