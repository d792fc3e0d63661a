using JalvaVo;

namespace EodGame
{
    /// <summary>
    /// Ranking message ids as the rank client names them, each the wire id of eRankProtocol.
    /// </summary>
    enum EodPacketType
    {
        CS_OCCUPATION_RECORD = (int)eRankProtocol.CS_OCCUPATION_RECORD,
        CS_PVP_FRIEND_RANK = (int)eRankProtocol.CS_PVP_FRIEND_RANK,
        CS_PVP_LAST_WEEK_RANK = (int)eRankProtocol.CS_PVP_LAST_WEEK_RANK,
        CS_PVP_MYNICK_RANK = (int)eRankProtocol.CS_PVP_MYNICK_RANK,
        CS_PVP_NICK_RANK = (int)eRankProtocol.CS_PVP_NICK_RANK,
        CS_PVP_RANGE_RANK = (int)eRankProtocol.CS_PVP_RANGE_RANK,
        CS_PVP_RANK_UPDATE = (int)eRankProtocol.CS_PVP_RANK_UPDATE,
        CS_RANK_PING = (int)eRankProtocol.CS_PING,
        CS_TRANSCEND_PARTY_NICK_RANK = (int)eRankProtocol.CS_TRANSCEND_PARTY_NICK_RANK,
        CS_TRANSCEND_PARTY_RANGE_RANK = (int)eRankProtocol.CS_TRANSCEND_PARTY_RANGE_RANK,
        CS_TRANSCEND_PARTY_RANK_UPDATE = (int)eRankProtocol.CS_TRANSCEND_PARTY_RANK_UPDATE,
        CS_TRANSCEND_SOLO_NICK_RANK = (int)eRankProtocol.CS_TRANSCEND_SOLO_NICK_RANK,
        CS_TRANSCEND_SOLO_RANGE_RANK = (int)eRankProtocol.CS_TRANSCEND_SOLO_RANGE_RANK,
        CS_TRANSCEND_SOLO_RANK_UPDATE = (int)eRankProtocol.CS_TRANSCEND_SOLO_RANK_UPDATE,
        SC_OCCUPATION_RECORD = (int)eRankProtocol.SC_OCCUPATION_RECORD,
        SC_PVP_FRIEND_RANK = (int)eRankProtocol.SC_PVP_FRIEND_RANK,
        SC_PVP_LAST_WEEK_RANK = (int)eRankProtocol.SC_PVP_LAST_WEEK_RANK,
        SC_PVP_MYNICK_RANK = (int)eRankProtocol.SC_PVP_MYNICK_RANK,
        SC_PVP_NICK_RANK = (int)eRankProtocol.SC_PVP_NICK_RANK,
        SC_PVP_RANGE_RANK = (int)eRankProtocol.SC_PVP_RANGE_RANK,
        SC_PVP_RANK_UPDATE = (int)eRankProtocol.SC_PVP_RANK_UPDATE,
        SC_RANK_PING = (int)eRankProtocol.SC_PING,
        SC_TRANSCEND_PARTY_NICK_RANK = (int)eRankProtocol.SC_TRANSCEND_PARTY_NICK_RANK,
        SC_TRANSCEND_PARTY_RANGE_RANK = (int)eRankProtocol.SC_TRANSCEND_PARTY_RANGE_RANK,
        SC_TRANSCEND_PARTY_RANK_UPDATE = (int)eRankProtocol.SC_TRANSCEND_PARTY_RANK_UPDATE,
        SC_TRANSCEND_SOLO_NICK_RANK = (int)eRankProtocol.SC_TRANSCEND_SOLO_NICK_RANK,
        SC_TRANSCEND_SOLO_RANGE_RANK = (int)eRankProtocol.SC_TRANSCEND_SOLO_RANGE_RANK,
        SC_TRANSCEND_SOLO_RANK_UPDATE = (int)eRankProtocol.SC_TRANSCEND_SOLO_RANK_UPDATE,
    }
}
