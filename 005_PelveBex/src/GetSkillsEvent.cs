using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get skills request; the server dispatches on this code and version.
/// </summary>
public sealed class GetSkillsEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetSkills.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetSkills.Response>
{
	public GetSkillsEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetSkills.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetSkills; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
