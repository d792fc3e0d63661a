using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Use potion request; the server dispatches on this code and version.
/// </summary>
public sealed class UsePotionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.UsePotion.Request, PelveBex.EvilOfDarkness.Protocol.Game.UsePotion.Response>
{
	public UsePotionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.UsePotion.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.UsePotion; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
