using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Sell item equipment request; the server dispatches on this code and version.
/// </summary>
public sealed class SellItemEquipmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Request, PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Response>
{
	public SellItemEquipmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SellItemEquipment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
