/*
 * Defines the server-to-client party reply packets. Each is a plain field holder derived from
 * RP_PARTY_BASE, and the party client passes it into the receive queue. Several types have no
 * fields and serve only as distinct packet kinds. The others carry a party number, nicknames, a
 * room master and raw byte payloads.
 */
using System.Collections.Generic;

namespace WelraRel
{
    public class RP_SC_PARTY_SERVER_LIST : RP_PARTY_BASE
    {
        /// <summary>
        /// Starts as an empty list, so iterating a reply that lists no servers runs zero times
        /// instead of failing on null.
        /// </summary>
        public LinkedList<PartyServerInfo> mPartyServerList = new LinkedList<PartyServerInfo>();
    }

    public class RP_SC_PARTY_LOGIN : RP_PARTY_BASE
    {

    }

    public class RP_SC_PARTY_JOIN : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mRoomMaster;
    }

    public class RP_SC_USER_PARTY_JOIN : RP_PARTY_BASE
    {
        public string mNick = string.Empty;
        /// <summary>
        /// Null by default; the client drops the join notice unless this array is non-null and
        /// non-empty.
        /// </summary>
        public byte[] mUserData;
    }

    /// <summary>
    /// Also the packet type for play-end and play-reward callbacks, which the client queues under
    /// this same tag.
    /// </summary>
    public class RP_SC_PARTY_COMPLETE : RP_PARTY_BASE
    {

    }

    public class RP_SC_PARTY_LEAVE : RP_PARTY_BASE
    {

    }

    public class RP_SC_USER_PARTY_LEAVE : RP_PARTY_BASE
    {
        public string mNick = string.Empty;
        public string mRoomMaster = string.Empty;
    }

    public class RP_SC_PARTY_READY_COMPLETE : RP_PARTY_BASE
    {

    }

    public class RP_SC_USER_PARTY_READY_COMPLETE : RP_PARTY_BASE
    {
        public string mNick = string.Empty;
    }

    public class RP_SC_PARTY_PLAY_START : RP_PARTY_BASE
    {

    }

    public class RP_SC_PARTY_PLAY_DATA : RP_PARTY_BASE
    {
        public string mNick = string.Empty;
        public int mEnumValue = -1;
        public byte[] mData;
    }

    public class RP_SC_INVITE_PARTY_CREATE : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mRoomMaster;
        public int mAuthKey;
    }

    public class RP_SC_INVITE_PARTY_JOIN : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mRoomMaster;
    }

    public class RP_SC_ING_PARTY_JOIN : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mRoomMaster;
    }

    public class RP_SC_USER_ING_PARTY_JOIN : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mNick;
        /// <summary>
        /// Unlike mUserData in RP_SC_USER_PARTY_JOIN, this array is queued by the client with no
        /// null or length check.
        /// </summary>
        public byte[] mUserData;
    }

    public class RP_SC_PARTY_KICK : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mNick;
        public string mRoomMaster;
    }
    
    public class RP_SC_USER_PARTY_KICK : RP_PARTY_BASE
    {
        public int mPartyNo;
        public string mNick;
        public string mRoomMaster;
    }

    public class RP_SC_PARTY_CLEAR : RP_PARTY_BASE
    {
    }
    public class RP_SC_USER_PARTY_CLEAR : RP_PARTY_BASE
    {
        public int mPartyNo;   
        public int mEnttyKey;
    }
}
