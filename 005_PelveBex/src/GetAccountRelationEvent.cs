/*
 * Pairs the Authentication GetAccountRelation request and response types as a network event. The
 * constructor puts an empty Request in the inherited request field, and the overrides report code
 * GetAccountRelations, plural, at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class GetAccountRelationEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.GetAccountRelation.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.GetAccountRelation.Response>
{
	public GetAccountRelationEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.GetAccountRelation.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetAccountRelations; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
