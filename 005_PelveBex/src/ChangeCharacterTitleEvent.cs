using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change character title request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeCharacterTitleEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeCharacterTitle.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeCharacterTitle.Response>
{
	public ChangeCharacterTitleEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeCharacterTitle.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeCharacterTitle; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
