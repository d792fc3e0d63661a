using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Login request using an auth number; the server dispatches on this code and version.
/// </summary>
public sealed class LoginUserByAuthNumberEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Response>
{
	public LoginUserByAuthNumberEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.LoginUserByAuthNumber; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
