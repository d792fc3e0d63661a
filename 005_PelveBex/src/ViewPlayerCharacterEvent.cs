using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// View player character request; the server dispatches on this code and version.
/// </summary>
public sealed class ViewPlayerCharacterEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Request, PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Response>
{
	public ViewPlayerCharacterEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ViewPlayerCharacter; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
