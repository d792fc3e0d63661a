using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Setup stage normal act record request; the server dispatches on this code and version.
/// </summary>
public sealed class CheatSetupStageNormalActRecordEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalActRecord.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalActRecord.Response>
{
	public CheatSetupStageNormalActRecordEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageNormalActRecord.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageNormalActRecord; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
