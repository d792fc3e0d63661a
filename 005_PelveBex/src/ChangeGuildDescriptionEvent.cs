using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change guild description request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeGuildDescriptionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildDescription.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildDescription.Response>
{
	public ChangeGuildDescriptionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildDescription.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeGuildDescription; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
