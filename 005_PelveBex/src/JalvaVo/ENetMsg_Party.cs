/*
 * Codes for a party protocol, plus two lists in WelraRel: an ordinal list that mirrors the SC_
 * replies and a list of in-game party data kinds. Protocol codes use the bands 20001 to 20004 and
 * 21001 to 21030, and each CS_ code has its SC_ counterpart one higher. The WelraRel lists are
 * numbered implicitly from 0, so their values follow member order.
 */
namespace JalvaVo
{
    enum ePartyProtocol
    {
        CS_PING = 20001,
        SC_PING = 20002,

        CS_PARTY_SERVER_LIST = 20003,
        SC_PARTY_SERVER_LIST = 20004,

        CS_PARTY_SERVER_STATE = 21001,
        SC_PARTY_SERVER_STATE = 21002,

        CS_PARTY_LOGIN = 21003,
        SC_PARTY_LOGIN = 21004,

        /// <summary>
        /// A request can be followed by further SC_ codes, e.g. CS_PARTY_JOIN 21005, SC_PARTY_JOIN
        /// 21006, SC_USER_PARTY_JOIN 21007 and SC_PARTY_COMPLETE 21008.
        /// </summary>
        CS_PARTY_JOIN = 21005,
        SC_PARTY_JOIN = 21006,
        SC_USER_PARTY_JOIN = 21007,
        SC_PARTY_COMPLETE = 21008,

        CS_PARTY_LEAVE = 21009,
        SC_PARTY_LEAVE = 21010,
        SC_USER_PARTY_LEAVE = 21011,

        CS_PARTY_READY_COMPLETE = 21012,
        SC_PARTY_READY_COMPLETE = 21013,
        SC_USER_PARTY_READY_COMPLETE = 21014,

        /// <summary>
        /// This code has no CS_ partner; it fills 21015, between the ready-complete group and the
        /// play-data pair.
        /// </summary>
        SC_PARTY_PLAY_START = 21015,

        CS_PARTY_PLAY_DATA = 21016,
        SC_PARTY_PLAY_DATA = 21017,

        CS_INVITE_PARTY_CREATE = 21018,
        SC_INVITE_PARTY_CREATE = 21019,

        CS_INVITE_PARTY_JOIN = 21020,
        SC_INVITE_PARTY_JOIN = 21021,

        CS_ING_PARTY_JOIN = 21022,
        SC_ING_PARTY_JOIN = 21023,
        SC_USER_ING_PARTY_JOIN = 21024,

        CS_PARTY_KICK = 21025,
        SC_PARTY_KICK = 21026,
        SC_USER_PARTY_KICK = 21027,

        CS_PARTY_CLEAR = 21028,
        SC_PARTY_CLEAR = 21029,
        SC_USER_PARTY_CLEAR = 21030,
    }
}

namespace WelraRel
{
    /// <summary>
    /// RP_CONNECT and RP_DISCONNECT, at 1 and 2, have no counterpart in ePartyProtocol, which moves
    /// RP_SC_PING to 3.
    /// </summary>
    public enum RP_PartyEnum
    {
        RP_PARTY_BASE = 0,
        RP_CONNECT,
        RP_DISCONNECT,

        RP_SC_PING,

        RP_SC_PARTY_SERVER_LIST,

        RP_SC_PARTY_LOGIN,

        RP_SC_PARTY_JOIN,
        RP_SC_USER_PARTY_JOIN,
        RP_SC_PARTY_COMPLETE,

        RP_SC_PARTY_LEAVE,
        RP_SC_USER_PARTY_LEAVE,

        RP_SC_PARTY_READY_COMPLETE,
        RP_SC_USER_PARTY_READY_COMPLETE,

        RP_SC_PARTY_PLAY_START,

        RP_SC_PARTY_PLAY_DATA,

        RP_SC_INVITE_PARTY_CREATE,
        RP_SC_INVITE_PARTY_JOIN,
        RP_SC_ING_PARTY_JOIN,
        RP_SC_USER_ING_PARTY_JOIN,
        RP_SC_PARTY_KICK,
        RP_SC_USER_PARTY_KICK,

        RP_SC_PARTY_CLEAR,
        RP_SC_USER_PARTY_CLEAR,
    }

    /// <summary>
    /// eNone is -1, and the data kinds run from 0 to 42 in the order they are declared.
    /// </summary>
    public enum E_PARTYDATA
    {
        eNone = -1,
        // 받는 데이터
        eSend_RequestPartyManagerUserInfo = 0,
        eSend_PartyManagerUserInfo,
        eSend_EndPartyManagerUserInfo,

        eSend_RequestMasterPosition,
        eSend_AnswerMasterPosition,

        eSend_RequestOtherCreatePlyerInfo,
        eSend_CreatePlayerInfo,

        eSend_TranscendenceSceneIndexInfo,

        // 인게임 첫 진입 후 20프로 체크용...
        eSend_InGameReadyCheckInfo,
        eSend_InGameReadyAnswerInfo,

        // 네트워크 몬스터 엔터티 인포.
        eSend_EntityKeyInfo,

        eSend_TriggerEnter,

        // 초월경우  .트리거 발동 상태.
        eSend_RequestRejoinTriggerUsedState,
        eSend_AnswerRejoinTriggerUsedState,

        // 재 조인 상태에서 게임 시작 상태
        eSend_MonsterActiveState,
        eSend_EndMonsterActiveState,

        // 몬스터 행동.
        eSend_ActivateEntity,

        // 몬스터 이동.
        eSend_EntityActMove,
        eSend_EntityActMoveList,

        eSend_LifeChangeData,
        eSend_DamageUIData,

        eSend_EntityDieData,

        // 게임 끝날때 지연 시간 줄 이기 위해.
        eSend_EndGameNetOverTime,
        /// <summary>
        /// eSend_BossCreate is 23; adding a member anywhere above it shifts its value and every
        /// value after it.
        /// </summary>
        eSend_BossCreate,

        // 몬스터 그룹 인덱스 데이터.
        eSend_RemoveMonsterGroupIndexData,

        // 버프 데이터.
        eSend_OptionBuffData,
        eSend_AddLife,

        // 폭탄토끼 생성하기.
        eSend_BombbitCreateData,

        eSend_ReviveStartData,

        // 아이템 매트릭스 발동시.
        eSend_MatrixModeStart,

        eSend_OptionCreate,

        // 이펙트.
        eSend_EffectCreate,
        eSend_RemoveEffect,

        // 클리어타임.
        eSend_SetClearTime,

        // 서번트.
        eSend_ServantCreate,
        eSend_ServantRemove,

        // 서번트 라이프 서버 리퀘스트.
        eSend_RequestServantLifeinfo,
        eSend_AnswerServantLifeinfo,

        // 서번트 상태 체크.(공용)
        eSend_RequestIsServantAlive,

        // 포커스 아웃.
        eSend_OutFocus,
        eSend_ReFocusQuest,
        eSend_ReFocusAllow,
        /// <summary>
        /// Last member, value 42.
        /// </summary>
        eSend_ReFocusSucces,
    }
}
