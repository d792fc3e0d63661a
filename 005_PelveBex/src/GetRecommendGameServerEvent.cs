/*
 * Pairs the request and response types from the Authentication GetRecommendGameServer namespace as
 * a network event. The constructor puts an empty Request in the inherited request field, and the
 * overrides report code GetRecommendGameServer, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class GetRecommendGameServerEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.GetRecommendGameServer.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.GetRecommendGameServer.Response>
{
	public GetRecommendGameServerEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.GetRecommendGameServer.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetRecommendGameServer; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
