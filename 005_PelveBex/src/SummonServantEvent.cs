using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Summon servant request; the server dispatches on this code and version.
/// </summary>
public sealed class SummonServantEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SummonServant.Request, PelveBex.EvilOfDarkness.Protocol.Game.SummonServant.Response>
{
	public SummonServantEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SummonServant.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SummonServant; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
