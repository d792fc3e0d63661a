/*
 * Pairs the request and response types from the Cheat SetupStageEliteActRecord namespace as a
 * network event. The constructor puts an empty Request in the inherited request field, and the
 * overrides report code CheatSetupStageEliteActRecord, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupStageEliteActRecordEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteActRecord.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteActRecord.Response>
{
	public CheatSetupStageEliteActRecordEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupStageEliteActRecord.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupStageEliteActRecord; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
