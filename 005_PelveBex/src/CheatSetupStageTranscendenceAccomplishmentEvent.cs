/*
 * Pairs the cheat-namespace setup-stage-transcendence-accomplishment request and response types
 * with their protocol code at version 1. The constructor creates the request object, so a new
 * event already holds a request whose fields can be set directly.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Setup stage transcendence accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class CheatSetupStageTranscendenceAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageTranscendenceAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageTranscendenceAccomplishment.Response>
{
	public CheatSetupStageTranscendenceAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageTranscendenceAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageTranscendenceAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
