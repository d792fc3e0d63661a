namespace JalvaVo
{
    /// <summary>
    /// CS_PING and SC_PING reuse 10001 and 10002, the same as the chat master's SM_PING and
    /// MS_PING, so these codes are unique only within this enum.
    /// </summary>
    enum eRankProtocol
    {
        // PVP RANK SERVER
        CS_PING = 10001,
        SC_PING = 10002,
        // PVP RANK
        CS_PVP_RANK_UPDATE = 31001,
        SC_PVP_RANK_UPDATE = 31002,
        CS_PVP_NICK_RANK = 31003,			// 해당유저 주변 랭킹 받기
		SC_PVP_NICK_RANK = 31004,
        CS_PVP_RANGE_RANK = 31005,			// 1 ~ 100 등 랭킹 정보 받기
		SC_PVP_RANGE_RANK = 31006,
        CS_PVP_FRIEND_RANK = 31007,			// 친구 랭크
		SC_PVP_FRIEND_RANK = 31008,
        CS_PVP_LAST_WEEK_RANK = 31009,      //지난주 랭커
		SC_PVP_LAST_WEEK_RANK = 31010,
		CS_PVP_MYNICK_RANK = 31011,         // 나의 주간 랭커 정보  
		SC_PVP_MYNICK_RANK = 31012,

        // 초월 솔로 랭크
        CS_TRANSCEND_SOLO_RANK_UPDATE = 31101,
        SC_TRANSCEND_SOLO_RANK_UPDATE = 31102,
        CS_TRANSCEND_SOLO_NICK_RANK = 31103,
        SC_TRANSCEND_SOLO_NICK_RANK = 31104,
        CS_TRANSCEND_SOLO_RANGE_RANK = 31105,
        SC_TRANSCEND_SOLO_RANGE_RANK = 31106,

        // 초월 파티 랭크
        CS_TRANSCEND_PARTY_RANK_UPDATE = 31201,
        SC_TRANSCEND_PARTY_RANK_UPDATE = 31202,
        CS_TRANSCEND_PARTY_NICK_RANK = 31203,
        SC_TRANSCEND_PARTY_NICK_RANK = 31204,
        CS_TRANSCEND_PARTY_RANGE_RANK = 31205,
        SC_TRANSCEND_PARTY_RANGE_RANK = 31206,
        /// <summary>
        /// The occupation record pair sits at 31207 and 31208, right after the transcend party
        /// block, not in a block of its own.
        /// </summary>
        CS_OCCUPATION_RECORD = 31207,
        SC_OCCUPATION_RECORD = 31208,

    }
}

namespace WelraRel
{
    /// <summary>
    /// RP_SC_RANK_PING is 1 and each member counts up in order, so add new ones only at the end.
    /// </summary>
    public enum RP_RankEnum
    {
        RP_RANK_BASE = 0,

        //PVP RANK
        RP_SC_RANK_PING,

        RP_SC_PVP_RANK_UPDATE,

        RP_SC_PVP_RANK,
        RP_SC_PVP_MY_RANK,

        RP_SC_PVP_NICK_RANK,
        RP_SC_PVP_RANGE_RANK,
        RP_SC_PVP_FRIEND_RANK,
        RP_SC_PVP_LAST_WEEK_RANK,
        RP_SC_PVP_MYNICK_RANK,

        RP_SC_TRANSCEND_SOLO_RANK_UPDATE,       // 초월 솔로 갱신 정보 받아오기
        RP_SC_TRANSCEND_SOLO_NICK_RANK,         // 초월 솔로 현재 랭크 주변 정보
        RP_SC_TRANSCEND_SOLO_RANGE_RANK,        // 초월 솔로 랭크 범위 정보

        RP_SC_TRANSCEND_PARTY_RANK_UPDATE,      // 초월 파티 갱신 정보 받아오기
        RP_SC_TRANSCEND_PARTY_NICK_RANK,        // 초월 파티 현재 랭크 주변 정보
        RP_SC_TRANSCEND_PARTY_RANGE_RANK,       // 초월 파티 랭크 범위 정보

        RP_SC_OCCUPATION_RECORD,                // 점령전 파워 올리기~
    }
}
