using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance item request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceItemEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem.Response>
{
	public EnhanceItemEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceItem.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceItem; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
