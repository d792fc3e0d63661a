using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Complete tutorial request; the server dispatches on this code and version.
/// </summary>
public sealed class CompleteTutorialEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CompleteTutorial.Request, PelveBex.EvilOfDarkness.Protocol.Game.CompleteTutorial.Response>
{
	public CompleteTutorialEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CompleteTutorial.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CompleteTutorial; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
