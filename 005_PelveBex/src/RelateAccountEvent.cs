using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Request to relate accounts; the server dispatches on this code and version.
/// </summary>
public sealed class RelateAccountEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Response>
{
	public RelateAccountEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RelateAccount; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
