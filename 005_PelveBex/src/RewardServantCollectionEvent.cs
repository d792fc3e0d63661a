using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Reward servant collection request; the server dispatches on this code and version.
/// </summary>
public sealed class RewardServantCollectionEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.RewardServantCollection.Request, PelveBex.EvilOfDarkness.Protocol.Game.RewardServantCollection.Response>
{
	public RewardServantCollectionEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.RewardServantCollection.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.RewardServantCollection; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
