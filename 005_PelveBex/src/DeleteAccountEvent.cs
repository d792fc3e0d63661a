/*
 * Pairs the Authentication DeleteAccount request and response types as a network event. The
 * constructor puts an empty Request in the inherited request field, and the overrides report code
 * DeleteAccount at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class DeleteAccountEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount.Response>
{
	public DeleteAccountEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.DeleteAccount.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.DeleteAccount; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
