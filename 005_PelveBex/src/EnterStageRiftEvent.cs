using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enter stage rift request; the server dispatches on this code and version.
/// </summary>
public sealed class EnterStageRiftEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift.Response>
{
	public EnterStageRiftEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnterStageRift.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnterStageRift; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
