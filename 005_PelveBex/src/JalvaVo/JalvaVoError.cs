/*
 * Two internal error enums: PartyErr with values 1 to 11 and RankError with values 1 to 4. Because
 * both start at 1, a default value of 0 matches no member.
 */
namespace JalvaVo
{
    internal enum PartyErr
    {
        PACKET_PARSE_ERR = 1,
        NOT_ENTER_PARTY = 2,
        NOT_LOGIN_USER = 3,
        DOUBLE_LOGIN_USER = 4,
        MAX_USER_NUM_WRONG = 5,
        USER_STATE_MISMATCH = 6,
        PARTY_NOT_EXIST = 7,
        PARTY_ALREADY_ENTER = 8,
        PARTY_AUTH_KEY_MISS_MATCH = 9,
        PARTY_PLAY_ALREADY_START = 10,
        PARTY_IS_FULL = 11,
    }
    internal enum RankError
    {
        PACKET_PARSE_ERR = 1,
        CALCULATE_PVP_RANK_ERR = 2,
        NOT_EXIST_NICK_ERR = 3,
        PVP_GAME_KEY_ERR = 4,
    }
}
