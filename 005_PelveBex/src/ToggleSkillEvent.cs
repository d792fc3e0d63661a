using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle skill request; the server dispatches on this code and version.
/// </summary>
public sealed class ToggleSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Response>
{
	public ToggleSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ToggleSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
