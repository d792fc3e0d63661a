using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Imbue lorvitor item request; the server dispatches on this code and version.
/// </summary>
public sealed class ImbueLorvitorItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ImbueLorvitorItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ImbueLorvitorItem.Response>
{
	public ImbueLorvitorItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ImbueLorvitorItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ImbueLorvitorItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
