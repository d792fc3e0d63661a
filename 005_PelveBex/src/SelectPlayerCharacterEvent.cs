using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Select player character request; the server dispatches on this code and version.
/// </summary>
public sealed class SelectPlayerCharacterEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Request, PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Response>
{
	public SelectPlayerCharacterEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SelectPlayerCharacter; }
    }

    public override short ProtocolVersion
    {
        get { return 2; }
    }  
}
