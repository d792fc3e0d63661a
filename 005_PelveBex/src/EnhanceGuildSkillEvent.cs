using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance guild skill request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceGuildSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill.Response>
{
	public EnhanceGuildSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuildSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceGuildSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
