using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reset character skill request; the server dispatches on this code and version.
/// </summary>
public sealed class ResetCharacterSkillEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill.Request, PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill.Response>
{
	public ResetCharacterSkillEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ResetCharacterSkill; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
