/*
 * Ties the GetStageTranscendenceAccomplishment request and response types to one network event,
 * whose constructor builds the request object and whose overridden properties report the fixed
 * protocol code and version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get stage transcendence accomplishment request; the server dispatches on this code and version.
/// </summary>
public sealed class GetStageTranscendenceAccomplishmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetStageTranscendenceAccomplishment.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetStageTranscendenceAccomplishment.Response>
{
	public GetStageTranscendenceAccomplishmentEvent()
	{
		// Fills the inherited request field, so it already holds an empty request object once the
		// event exists.
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetStageTranscendenceAccomplishment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetStageTranscendenceAccomplishment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
