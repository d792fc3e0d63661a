using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Setup stage rift accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class CheatSetupStageRiftAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageRiftAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageRiftAccomplishment.Response>
{
	public CheatSetupStageRiftAccomplishmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageRiftAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageRiftAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
