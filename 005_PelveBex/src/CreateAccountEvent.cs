/*
 * Pairs the Authentication CreateAccount request and response types as a network event. The
 * constructor puts an empty Request in the inherited request field, and the overrides report code
 * CreateAccount at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CreateAccountEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Response>
{
	public CreateAccountEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CreateAccount; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
