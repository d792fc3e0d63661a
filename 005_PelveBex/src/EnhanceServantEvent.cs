using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Enhance servant request; the server dispatches on this code and version.
/// </summary>
public sealed class EnhanceServantEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Response>
{
	public EnhanceServantEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EnhanceServant; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
