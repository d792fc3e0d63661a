using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Save combat power request; the server dispatches on this code and version.
/// </summary>
public sealed class SaveCombatPowerEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response>
{
	public SaveCombatPowerEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.SaveCombatPower; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
