using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset guild skill request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetGuildSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill.Response>
{
	public ResetGuildSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetGuildSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetGuildSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
