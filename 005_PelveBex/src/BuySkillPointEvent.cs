/*
 * Pairs the Game BuySkillPoint request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code BuySkillPoint,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuySkillPointEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Response>
{
	public BuySkillPointEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuySkillPoint; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
