using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Check playing states request; the server dispatches on this code and version.
/// </summary>
public sealed class CheckPlayingStatesEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request, PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response>
{
	public CheckPlayingStatesEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheckPlayingStates; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
