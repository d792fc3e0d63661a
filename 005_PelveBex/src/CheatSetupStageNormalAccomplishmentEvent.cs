/*
 * Binds the Cheat-namespace SetupStageNormalAccomplishment request and response types to a single
 * protocol code and version by overriding NetworkEvent.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Setup stage normal accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class CheatSetupStageNormalAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalAccomplishment.Response>
{
	public CheatSetupStageNormalAccomplishmentEvent()
	{
		// Each instance gets its own empty request in the inherited field, so callers always fill
		// a non-null object.
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageNormalAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
