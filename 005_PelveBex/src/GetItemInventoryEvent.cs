using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get item inventory request; the server dispatches on this code and version.
/// </summary>
public sealed class GetItemInventoryEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory.Response>
{
	public GetItemInventoryEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetItemInventory.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetItemInventory; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
