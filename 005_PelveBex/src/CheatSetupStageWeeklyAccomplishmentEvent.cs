/*
 * Matches the other cheat stage setup events, differing only in the weekly accomplishment request
 * and response types and in its enum member.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Setup stage weekly accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class CheatSetupStageWeeklyAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageWeeklyAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageWeeklyAccomplishment.Response>
{
	public CheatSetupStageWeeklyAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageWeeklyAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageWeeklyAccomplishment; }
    }

    public override short ProtocolVersion
    {
        // The version is set per event, not shared: this one stays 1 while the guild name, guild
        // creation and lobby events return 2.
        get { return 1; }
    }  
}
