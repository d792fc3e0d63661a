using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance skill request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Response>
{
	public EnhanceSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
