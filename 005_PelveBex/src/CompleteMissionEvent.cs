using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Complete mission request; the server dispatches on this code and version.
/// </summary>
public sealed class CompleteMissionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CompleteMission.Request, PelveBex.EvilOfDarkness.Protocol.Game.CompleteMission.Response>
{
	public CompleteMissionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CompleteMission.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CompleteMission; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
