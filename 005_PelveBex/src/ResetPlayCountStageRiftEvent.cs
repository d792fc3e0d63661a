using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset play count stage rift request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetPlayCountStageRiftEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageRift.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageRift.Response>
{
	public ResetPlayCountStageRiftEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetPlayCountStageRift.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetPlayCountStageRift; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
