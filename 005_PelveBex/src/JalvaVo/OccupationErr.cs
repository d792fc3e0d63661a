/*
 * An internal error enum whose eleven members repeat PartyErr's names and values 1 to 11 one for
 * one, so the value 0 matches no member.
 */
using WelraRel;

namespace JalvaVo
{
    internal enum OccupationErr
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
}
