using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward act clear grade request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardActClearGradeEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardActClearGrade.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardActClearGrade.Response>
{
	public RewardActClearGradeEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardActClearGrade.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardActClearGrade; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
