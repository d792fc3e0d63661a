using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Toggle potion request; the server dispatches on this code and version.
/// </summary>
public sealed class TogglePotionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.TogglePotion.Request, PelveBex.EvilOfDarkness.Protocol.Game.TogglePotion.Response>
{
	public TogglePotionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.TogglePotion.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.TogglePotion; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
