using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset guardian skill request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetGuardianSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill.Response>
{
	public ResetGuardianSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetGuardianSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
