using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Login request using typed input; the server dispatches on this code and version.
/// </summary>
public sealed class LoginUserByInputEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Response>
{
	public LoginUserByInputEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.LoginUserByInput; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
