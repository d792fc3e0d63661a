using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get player data request; the server dispatches on this code and version.
/// </summary>
public sealed class GetPlayerDataEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Response>
{
	public GetPlayerDataEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetPlayerData; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
