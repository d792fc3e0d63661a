/*
 * Wraps the achievement completion message as a Game-namespace NetworkEvent with its own request
 * and response types.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Complete achievement request; the server dispatches on this code and version.
/// </summary>
public sealed class CompleteAchievementEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement.Request, PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement.Response>
{
	public CompleteAchievementEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CompleteAchievement.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        // This enum member must match the request type above; a mismatch would send this payload
        // under another message's code.
        get { return eProtocolCode.CompleteAchievement; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
