/*
 * Pairs the Game BuyAvatarItem request and response types as a network event. The constructor puts
 * an empty Request in the inherited request field, and the overrides report code BuyAvatarItem,
 * version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class BuyAvatarItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Response>
{
	public BuyAvatarItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.BuyAvatarItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
