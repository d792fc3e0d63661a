/*
 * Ties the account existence check to the Authentication protocol namespace rather than Game,
 * while still using the shared NetworkEvent base and code enum.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Check account existance request; the server dispatches on this code and version.
/// </summary>
public sealed class CheckAccountExistanceEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Request, PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Response>
{
	public CheckAccountExistanceEvent()
	{
		// A new Request per instance keeps one check's fields separate from another's.
		request = new PelveBex.EvilOfDarkness.Protocol.Authentication.CheckAccountExistance.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheckAccountExistance; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
