using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get enabled missions request; the server dispatches on this code and version.
/// </summary>
public sealed class GetEnabledMissionsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledMissions.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledMissions.Response>
{
	public GetEnabledMissionsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetEnabledMissions.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetEnabledMissions; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
