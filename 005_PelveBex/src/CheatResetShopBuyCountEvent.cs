/*
 * Pairs the Cheat ResetShopBuyCount request and response types as a network event. The constructor
 * puts an empty Request in the inherited request field, and the overrides report code
 * CheatResetShopBuyCount at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatResetShopBuyCountEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.ResetShopBuyCount.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.ResetShopBuyCount.Response>
{
	public CheatResetShopBuyCountEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.ResetShopBuyCount.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatResetShopBuyCount; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
