using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Equip runestone request; the server dispatches on this code and version.
/// </summary>
public sealed class EquipRuneStoneEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EquipRunestone.Request, PelveBex.EvilOfDarkness.Protocol.Game.EquipRunestone.Response>
{
	public EquipRuneStoneEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.EquipRunestone.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.EquipRunestone; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
