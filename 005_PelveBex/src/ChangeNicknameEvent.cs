using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Change nickname request; the server dispatches on this code and version.
/// </summary>
public sealed class ChangeNicknameEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname.Request, PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname.Response>
{
	public ChangeNicknameEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.ChangeNickname; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
