/*
 * Codes for an occupation match protocol, plus two ordinal lists in WelraRel: one whose names
 * mirror SC_ replies and one that names kinds of in-match data. Protocol codes sit in the bands
 * 40001 to 40004, 41001 to 41002 and 42001 to 42047, and each CS_ code has its SC_ counterpart one
 * higher. The WelraRel enums are numbered implicitly from their base member, so their values
 * depend only on member order.
 */
using WelraRel;

namespace JalvaVo
{
    /// <summary>
    /// Declared without an access modifier, so this enum is internal to its assembly.
    /// </summary>
    enum eOccupationProtocol
    {
        CS_PING = 40001,
        SC_PING = 40002,

        CS_OCCUPATION_SERVER_LIST = 40003,
        SC_OCCUPATION_SERVER_LIST = 40004,

        CS_OCCUPATION_SERVER_STATE = 41001,
        SC_OCCUPATION_SERVER_STATE = 41002,

        /// <summary>
        /// Several requests are followed by extra SC_ codes that have no CS_ partner, e.g.
        /// CS_OCCUPATION_TEAM_JOIN 42003, its reply 42004, then 42005 to 42007.
        /// </summary>
        CS_OCCUPATION_LOGIN = 42001,
        SC_OCCUPATION_LOGIN = 42002,

        CS_OCCUPATION_TEAM_JOIN = 42003,
        SC_OCCUPATION_TEAM_JOIN = 42004,
        SC_USER_OCCUPATION_TEAM_JOIN = 42005,
        SC_OCCUPATION_TEAM_COMPLETE = 42006,
        SC_OCCUPATION_TEAM_BREAK = 42007,

        CS_OCCUPATION_TEAM_LEAVE = 42008,
        SC_OCCUPATION_TEAM_LEAVE = 42009,
        SC_USER_OCCUPATION_TEAM_LEAVE = 42010,

        CS_OCCUPATION_TEAM_KICK = 42011,
        SC_OCCUPATION_TEAM_KICK = 42012,
        SC_USER_OCCUPATION_TEAM_KICK = 42013,

        CS_OCCUPATION_TEAM_READY = 42014,
        SC_OCCUPATION_TEAM_READY = 42015,
        SC_USER_OCCUPATION_TEAM_READY = 42016,
        SC_OCCUPATION_TEAM_READY_COMPLETE = 42017,

        CS_OCCUPATION_MATCHING_START = 42018,
        SC_OCCUPATION_MATCHING_START = 42019,

        CS_OCCUPATION_MATCHING_CANCEL = 42020,
        SC_OCCUPATION_MATCHING_CANCEL = 42021,

        CS_OCCUPATION_MATCHING = 42022,
        SC_OCCUPATION_MATCHING = 42023,
        SC_OCCUPATION_MATCHING_COMPLETE = 42024,
        SC_USER_OCCUPATION_MATCHING_COMPLETE = 42025,

        CS_OCCUPATION_READY_COMPLETE = 42026,
        SC_OCCUPATION_READY_COMPLETE = 42027,
        SC_USER_OCCUPATION_READY_COMPLETE = 42028,

        /// <summary>
        /// This code has no CS_ partner; it sits between the ready group and the countdown group,
        /// whose CS_ code is 42030.
        /// </summary>
        SC_OCCUPATION_STATR_COUNTDOWN = 42029,

        CS_OCCUPATION_COUNTDOWN_COMPLETE = 42030,
        SC_OCCUPATION_COUNTDOWN_COMPLETE = 42031,
        SC_OCCUPATION_START = 42032,

        CS_OCCUPATION_PLAY_DATA = 42033,
        SC_OCCUPATION_PLAY_DATA = 42034,

        CS_OCCUPATION_PLAY_RESULT = 42035,
        SC_OCCUPATION_PLAY_RESULT = 42036,

        CS_OCCUPATION_TEAM_CREATE = 42037,
        SC_OCCUPATION_TEAM_CREATE = 42038,

        CS_OCCUPATION_DAMAGE = 42039,
        SC_OCCUPATION_DAMAGE = 42040,
        SC_USER_OCCUPATION_DAMAGE = 42041,

        CS_OCCUPATION_KILL = 42042,
        SC_OCCUPATION_KILL = 42043,
        SC_USER_OCCUPATION_KILL = 42044,

        CS_OCCUPATION_STATE = 42045,
        SC_OCCUPATION_STATE = 42046,
        SC_USER_OCCUPATION_STATE = 42047,
    }
}

namespace WelraRel
{
    /// <summary>
    /// Names overlap only partly with eOccupationProtocol: this list has no member for the damage,
    /// kill, matching-cancel or countdown-complete codes, and it adds members such as
    /// RP_SC_INVITE_OCCUPATION_CREATE that have no same-named code there.
    /// </summary>
    public enum RP_OccupationEnum
    {
        RP_OCCUPATION_BASE = 0,
        /// <summary>
        /// The only RQ_ member; counted from RP_OCCUPATION_BASE it has the value 1.
        /// </summary>
        RQ_CG_OCCUPATIONPING,
        RP_SC_OCCUPATIONPING,
        RP_SC_OCCUPATION_SERVER_LIST,
        RP_SC_OCCUPATION_LOGIN,

        RP_SC_OCCUPATION_TEAM_JOIN,
        RP_SC_USER_OCCUPATION_TEAM_JOIN,
        RP_SC_OCCUPATION_TEAM_COMPLETE,
        RP_SC_OCCUPATION_TEAM_BREAK,

        RP_SC_OCCUPATION_TEAM_LEAVE,
        RP_SC_USER_OCCUPATION_TEAM_LEAVE,

        /// <summary>
        /// Placed after the leave pair, so it is 11 and the kick pair that follows becomes 12 and
        /// 13.
        /// </summary>
        RP_SC_USER_OCCUPATION_TEAM_BREAK,

        RP_SC_OCCUPATION_TEAM_KICK,
        RP_SC_USER_OCCUPATION_TEAM_KICK,

        RP_SC_OCCUPATION_TEAM_READY,
        RP_SC_USER_OCCUPATION_TEAM_READY,
        RP_SC_OCCUPATION_TEAM_READY_COMPLETE,

        RP_SC_OCCUPATION_MATCHING_START,
        RP_SC_USER_OCCUPATION_TEAM_COMPLETE,

        RP_SC_OCCUPATION_MATCHING,
        RP_SC_OCCUPATION_MATCHING_COMPLETE,
        RP_SC_USER_OCCUPATION_MATCHING_COMPLETE,

        RP_SC_OCCUPATION_START,
        RP_SC_OCCUPATION_LEAVE,
        RP_SC_USER_OCCUPATION_LEAVE,

        RP_SC_OCCUPATION_READY_COMPLETE,
        RP_SC_USER_OCCUPATION_READY_COMPLETE,
        RP_SC_OCCUPATION_START_COUNTDOWN,
        RP_SC_OCCUPATION_PLAY_START,

        RP_SC_OCCUPATION_PLAY_DATA,

        RP_SC_OCCUPATION_TEAM_CREATE,

        RP_SC_USER_OCCUPATION_STATE,

        RP_SC_OCCUPATION_PLAY_RESULT,

        /// <summary>
        /// These four and the kick pair after them take the values 33 to 38, the last in the list.
        /// </summary>
        RP_SC_INVITE_OCCUPATION_CREATE,
        RP_SC_INVITE_OCCUPATION_JOIN,
        RP_SC_ING_OCCUPATION_JOIN,
        RP_SC_USER_ING_OCCUPATION_JOIN,

        RP_SC_OCCUPATION_KICK,
        RP_SC_USER_OCCUPATION_KICK,
    }

    /// <summary>
    /// eNone at -1 lies outside the run that starts at 0 with eSend_Test, so it gives a value that
    /// no data kind uses.
    /// </summary>
    public enum ENet_OccupationData
    {
        eNone = -1,

        // 받는 데이터.
        eSend_Test = 0,
        /// <summary>
        /// eSend_MakeEntityKey is 1 and each later member is one higher, e.g. eSend_EntityActMove
        /// is 6 and eSend_AddLife is 16.
        /// </summary>
        eSend_MakeEntityKey,

        eSend_CreatePlayer,
        eSend_QuestPlayerInfo,
        eSend_QuestGamePlayTime,            // 투기장전용 꺼.
        eSend_AnswerGamePlayTime,


        /// <summary>
        /// Names shared with E_PARTYDATA do not share values: this member is 6 here but 17 there.
        /// </summary>
        eSend_EntityActMove,                // 엔터티 옴직임.
        eSend_DamageUIData,                 // 전투 데미지 처리.
        eSend_LifeChangeData,               // 생명력 변동.

        eSend_EntityDieData,


        eSend_ReviveStartData,              // 부활 카운트 시작.
        eSend_OptionCreate,                 // 아이템.
        eSend_EffectCreate,                 // 이펙트
        eSend_RemoveEffect,                 // 제거 할 하나의 이펙트.

        eSend_BombbitCreateData,            // 폭탄토끼 생성하기.
        eSend_OptionBuffData,               // 버프 아이템.

        /// <summary>
        /// Last member, value 16; appending a new member after it leaves every earlier value
        /// unchanged.
        /// </summary>
        eSend_AddLife,
    }
}
