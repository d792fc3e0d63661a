using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Delete character title request; the server dispatches on this code and version.
/// </summary>
public sealed class DeleteCharacterTitleEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.DeleteCharacterTitle.Request, PelveBex.EvilOfDarkness.Protocol.Game.DeleteCharacterTitle.Response>
{
	public DeleteCharacterTitleEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.DeleteCharacterTitle.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.DeleteCharacterTitle; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
