using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Get servant collection reward infos request; the server dispatches on this code and version.
/// </summary>
public sealed class GetServantCollectionRewardInfosEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos.Request, PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos.Response>
{
	public GetServantCollectionRewardInfosEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.GetServantCollectionRewardInfos; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
