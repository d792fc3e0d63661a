using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Craft item request; the server dispatches on this code and version.
/// </summary>
public sealed class CraftItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CraftItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.CraftItem.Response>
{
	public CraftItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CraftItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CraftItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
