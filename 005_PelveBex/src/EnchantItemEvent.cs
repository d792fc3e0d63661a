using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enchant item request; the server dispatches on this code and version.
/// </summary>
public sealed class EnchantItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnchantItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnchantItem.Response>
{
	public EnchantItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnchantItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnchantItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
