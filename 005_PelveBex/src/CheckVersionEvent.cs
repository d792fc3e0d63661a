/*
 * Pairs the Authentication CheckVersion request and response types as a network event. The
 * constructor puts an empty Request in the inherited request field, and the overrides report code
 * CheckVersion at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheckVersionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.CheckVersion.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.CheckVersion.Response>
{
	public CheckVersionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.CheckVersion.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheckVersion; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
