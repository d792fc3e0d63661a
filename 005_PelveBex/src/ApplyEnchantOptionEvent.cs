using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Apply enchant option request; the server dispatches on this code and version.
/// </summary>
public sealed class ApplyEnchantOptionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ApplyEnchantOption.Request, PelveBex.EvilOfDarkness.Protocol.Game.ApplyEnchantOption.Response>
{
	public ApplyEnchantOptionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ApplyEnchantOption.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ApplyEnchantOption; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
