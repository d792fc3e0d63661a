using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Clear stage rift wave request; the server dispatches on this code and version.
/// </summary>
public sealed class ClearStageRiftWaveEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ClearStageRiftWave.Request, PelveBex.EvilOfDarkness.Protocol.Game.ClearStageRiftWave.Response>
{
	public ClearStageRiftWaveEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ClearStageRiftWave.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ClearStageRiftWave; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
