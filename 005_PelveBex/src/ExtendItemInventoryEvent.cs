using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Extend item inventory request; the server dispatches on this code and version.
/// </summary>
public sealed class ExtendItemInventoryEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory.Request, PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory.Response>
{
	public ExtendItemInventoryEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ExtendItemInventory; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
