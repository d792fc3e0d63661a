/*
 * Binds the change-representative-character request and response types to one protocol code at
 * version 1. The constructor creates the request object, so it is set on every instance from
 * construction on and callers only fill in its fields.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change representative character request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeRepresentativeCharacterEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter.Response>
{
	public ChangeRepresentativeCharacterEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeRepresentativeCharacter; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
