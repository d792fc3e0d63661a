/*
 * Integer codes for a chat network protocol: error codes, server kinds and message identifiers,
 * plus RP_Enum in WelraRel, a separate ordinal list whose names mirror the SC_ codes. Message
 * codes are grouped into numbered bands by prefix, and each CS_ code has its SC_ counterpart
 * exactly one higher. Nothing here converts between eChatProtocol values and RP_Enum ordinals, so
 * the two numberings are independent.
 */
namespace JalvaVo
{
    /// <summary>
    /// Error values start at 10001, so the default value 0 of an eChatErrCode field matches no
    /// member.
    /// </summary>
    public enum eChatErrCode
    {
        CHANNEL_NOT_EXIST = 10001,
        CHANNEL_IS_FULL = 10002,
    }

    public enum eChatServerType
    {
        /// <summary>
        /// Each value from 0 to 4 is written out, so reordering the members keeps their numbers.
        /// </summary>
        ChatMaster_None_Company = 0,										// 프로세스 구분자
        ChatMaster_In_Company = 1,										    // 회사 서버.
        ChatMaster_Out_Google = 2,											// 구글 서버.
        ChatMaster_In_Google = 3,											// 구글 서버.
        ChatMaster_SoftLayer_Tokyo = 4,
    }

    public enum eChatProtocol
    {
        /// <summary>
        /// Ping and echo form request/reply pairs at 1 to 4; the hex literals equal decimal 1, 2, 3
        /// and 4.
        /// </summary>
        RQ_PING = 0x0001,
        RP_PING = 0x0002,
        RQ_ECHO = 0x0003,
        RP_ECHO = 0x0004,

        /// <summary>
        /// A separate pair at 100 and 101, set apart from the codes in the 10000 range.
        /// </summary>
        CS_SERVER_STATE = 100,
        SC_SERVER_STATE = 101,

        // 챗서버
        SM_PING = 10001,
        /// <summary>
        /// SM_, MS_, CM_ and MC_ codes fill 10001 to 10029 without gaps; the three-member system
        /// message group at 10023 to 10025 shifts the pairing, so an SM_ code is not reliably odd
        /// (SM_SET_USER_STATE is 10026).
        /// </summary>
        MS_PING = 10002,

        SM_REGIST_CHAT_SERVER = 10003,
        MS_REGIST_CHAT_SERVER = 10004,
        SM_UNREGIST_CHAT_SERVER = 10005,
        MS_UNREGIST_CHAT_SERVER = 10006,

        SM_REGIST_GUILD_CHAT_SERVER = 10007,
        MS_REGIST_GUILD_CHAT_SERVER = 10008,
        SM_UNREGIST_GUILD_CHAT_SERVER = 10009,
        MS_UNREGIST_GUILD_CHAT_SERVER = 10010,

        SM_REGIST_GUILD = 10011,
        MS_REGIST_GUILD = 10012,
        SM_UNREGIST_GUILD = 10013,
        MS_UNREGIST_GUILD = 10014,

        SM_REGIST_USER = 10015,
        MS_REGIST_USER = 10016,
        SM_UNREGIST_USER = 10017,
        MS_UNREGIST_USER = 10018,

        SM_RELAY = 10019,
        MS_RELAY = 10020,

        CM_CHAT_SERVER_LIST = 10021,
        MC_CHAT_SERVER_LIST = 10022,

        CM_SEND_SYSTEM_MSG = 10023,
        MC_SEND_SYSTEM_MSG = 10024,
        MS_SEND_SYSTEM_MSG = 10025,

        SM_SET_USER_STATE = 10026,
        MS_SET_USER_STATE = 10027,

        SM_GUILD_CHAT = 10028,
        MS_GUILD_CHAT = 10029,

        /// <summary>
        /// Client/server codes run from 11001 to 11032; the join and leave groups add a third code
        /// after the reply, e.g. CS_CHANNEL_JOIN 11009, SC_CHANNEL_JOIN 11010, SC_CHANNEL_JOIN_USER
        /// 11011.
        /// </summary>
        CS_PING = 11001,
        SC_PING = 11002,

        CS_CHAT_SERVER_LIST = 11003,
        SC_CHAT_SERVER_LIST = 11004,

        CS_REGIST = 11005,
        SC_REGIST = 11006,
        CS_UNREGIST = 11007,
        SC_UNREGIST = 11008,

        CS_CHANNEL_JOIN = 11009,
        SC_CHANNEL_JOIN = 11010,
        SC_CHANNEL_JOIN_USER = 11011,

        CS_CHANNEL_LEAVE = 11012,
        SC_CHANNEL_LEAVE = 11013,
        SC_CHANNEL_LEAVE_USER = 11014,

        CS_CHANNEL_CHAT = 11015,
        SC_CHANNEL_CHAT = 11016,

        CS_WHISPER = 11017,
        SC_WHISPER = 11018,

        CS_CHANNEL_DATA = 11019,    // cach해놔야하니까 서버에서 다시 보내지는 않을거다.
        SC_CHANNEL_DATA = 11020,    //채널 데이터 가져갈때 만들어놓은 시간 지나면 클라에서 리퀘하지 보낸다
        CS_CHANNEL_INFO = 11021,    //11019_챗내용 캐쉬해놨다가 가져가서 본다
        SC_CHANNEL_INFO = 11022,

        CS_USER_MOVE = 11023,
        SC_USER_MOVE = 11024,
        CS_USER_DATA = 11025,       // 서버의 데이터 달라는것.
        SC_USER_DATA = 11026,       // 운영의 보여줌 챗 유저 이동 길드정보 정보.

        CS_GUILD_CHANNEL_JOIN = 11027,
        SC_GUILD_CHANNEL_JOIN = 11028,

        CS_GUILD_CHANNEL_LEAVE = 11029,
        SC_GUILD_CHANNEL_LEAVE = 11030,

        CS_GUILD_CHAT = 11031,
        SC_GUILD_CHAT = 11032,

        CS_PARTY_INVITE = 22000,
        SC_PARTY_INVITE = 22001,

        CS_USER_STATE = 22002,
        SC_USER_STATE = 22003,

        CS_SEND_SYSTEM_MSG = 22004,
        SC_SEND_SYSTEM_MSG = 22005,

        CS_OCCUPATION_INVITE = 22006,
        SC_OCCUPATION_INVITE = 22007,

        CS_SET_USER_STATE = 22008,
        SC_SET_USER_STATE = 22009,
        SC_USER_SET_USER_STATE = 22010,

        /// <summary>
        /// The system message and block-user groups each take four consecutive codes, one per
        /// prefix CM_, MC_, MS_ and SC_, e.g. 23006 to 23009.
        /// </summary>
        CM_SYSTEM_MSG = 23000,
        MC_SYSTEM_MSG = 23001,
        MS_SYSTEM_MSG = 23002,
        SC_SYSTEM_MSG = 23003,

        CS_NOTIFY_MSG = 23004,
        SC_NOTIFY_MSG = 23005,

        CM_SYSTEM_BLOCK_USER = 23006,
        MC_SYSTEM_BLOCK_USER = 23007,
        MS_SYSTEM_BLOCK_USER = 23008,
        SC_SYSTEM_BLOCK_USER = 23009,
    }
}

namespace WelraRel
{
    /// <summary>
    /// Ordinals, not wire codes: after RP_BASE = 0 each member is one more than the one before, so
    /// RP_SC_WHISPER is 8 while SC_WHISPER is 11018, and inserting a member renumbers every member
    /// after it.
    /// </summary>
    public enum RP_Enum
    {
        /// <summary>
        /// The explicit -100 keeps this member outside the run from 0 to 21 that the other members
        /// fill.
        /// </summary>
        RP_ChannelInfo = -100,
        RP_BASE = 0,
        RP_PING,
        RP_SC_CHAT_SERVER_LIST,
        RP_SC_CHANNEL_JOIN,
        RP_SC_CHANNEL_JOIN_USER,
        RP_SC_CHANNEL_LEAVE,
        RP_SC_CHANNEL_LEAVE_USER,
        RP_SC_CHANNEL_CHAT,
        RP_SC_WHISPER,
        RP_SC_USER_MOVE,
        RP_SC_USER_DATA,
        RP_SC_PARTY_INVITE,
        RP_SC_OCCUPATION_INVITE,
        RP_SC_USER_STATE,
        RP_SC_SEND_SYSTEM_MSG,
        RP_SC_GUILD_CHAT,
        RP_SC_SYSTEM_MSG,
        RP_SC_NOTIFY_MSG,
        RP_SC_SYSTEM_BLOCK_USER,
        RP_SC_SET_USER_STATE,
        RP_SC_USER_SET_USER_STATE,
        RP_SC_SERVER_STATE,
    }
}
