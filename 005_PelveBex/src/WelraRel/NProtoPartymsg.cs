//CS::Party MESSAGE RP
namespace WelraRel
{
    public class PartyMsg
    {
    }
    /// <summary>
    /// Base for reply objects: handlers store the packet id in prtocol, and set err_code to 1 when
    /// reading the reply fails.
    /// </summary>
    public class RP_PARTY_BASE
    {
        public const int DATA_ERROR = -1; // a reply too short to read
        public int prtocol;
        public int err_code;
    }
    public class RPPartyReceveData
    {
        public RP_PARTY_BASE rp_Base;
        public RP_PartyEnum rp_Enum;
    }

    public class RQ_CG_PING
    {
        public int tick;
    }
    public class RP_SC_PING : RP_PARTY_BASE
    {
        public int mPing = 0;
        public long mServerTick;
    }

    /// <summary>
    /// Server entry from the list reply; GetPartyServerInfo picks it when the requested step lies
    /// between mPartyStepMin and mPartyStepMax, both ends included.
    /// </summary>
    public class PartyServerInfo
    {
        public string mIP = string.Empty;
        public int mPort;
        public int mPartyStepMin;
        public int mPartyStepMax;
    }
}
