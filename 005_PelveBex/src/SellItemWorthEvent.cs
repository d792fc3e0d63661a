using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Sell item worth request; the server dispatches on this code and version.
/// </summary>
public sealed class SellItemWorthEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth.Request, PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth.Response>
{
	public SellItemWorthEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SellItemWorth; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
