/*
 * Defines the message shapes for the occupation mode's network traffic. All server replies derive
 * from RP_OCCUPATION_BASE, which carries a protocol number and an error code, and add only public
 * fields with no behaviour of their own. RPOccupationReceveData pairs a reply held as that base
 * type with an RP_OccupationEnum tag, so mixed replies can share one collection and be cast back
 * by tag. Most reply kinds come in two forms: a plain one, often with no extra fields, and a USER_
 * one carrying nicknames, team numbers or user-data bytes. RQ_CG_OCCUPATIONPING is the only
 * request shape here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Net.Sockets;
using EodNet;


namespace WelraRel
{
    /// <summary>
    /// <br> / </br> <br> 메시지 시작 </br>
    /// </summary>
    public class OccupationMsg
    {
        public OccupationMsg()
        {
        }
    }

    /// <summary>
    /// <br> / </br> <br> 클라이언트 연결 상태에 대한 정보</br>
    /// </summary>
    public class RP_OCCUPATION_BASE : UnityEngine.Object
    {
        public const int DATA_ERROR = -1; // a reply too short to read
        /// <summary>
        /// Holds the protocol number, which is 0 until something fills it in.
        /// </summary>
        public int prtocol;
        public int err_code;
        public RP_OCCUPATION_BASE()
        {
        }
    }

    /// <summary>
    /// <br> / </br> <br> 패킷을 받았을때 전달 받은 구조 </br>
    /// </summary>
    public class RPOccupationReceveData
    {
        /// <summary>
        /// Held as the base type; the concrete class follows rp_Enum. For example, an rp_Enum of
        /// RP_SC_OCCUPATION_PLAY_RESULT means rp_Base is an RP_SC_OCCUPATION_PLAY_RESULT.
        /// </summary>
        public RP_OCCUPATION_BASE rp_Base;
        public RP_OccupationEnum rp_Enum; //받은 패킷의 종류.
    }

    /// <summary>
    /// Not derived from RP_OCCUPATION_BASE, so this request has no protocol number or error code,
    /// only the tick.
    /// </summary>
    public class RQ_CG_OCCUPATIONPING
    {
        public int tick;
    }
    /// <summary>
    /// The ping is an int, while the server tick is a long.
    /// </summary>
    public class RP_SC_OCCUPATIONPING : RP_OCCUPATION_BASE
    {
        public int mPing;
        public long mServerTick;
    }

    /// <summary>
    /// Describes one server endpoint as an IP string and a port, plus an inclusive-looking min/max
    /// step pair whose bounds the code does not check against each other.
    /// </summary>
    public class OccupationServerInfo
    {
        public int mPort;
        public string mIP = string.Empty;
        public int mOccupationStepMin;
        public int mOccupationStepMax;
    }
    public class RP_SC_OCCUPATION_SERVER_LIST : RP_OCCUPATION_BASE
    {
        /// <summary>
        /// Created empty at construction, so a reply with no servers yields an empty list and never
        /// null.
        /// </summary>
        public LinkedList<OccupationServerInfo> mOccupationServerList = new LinkedList<OccupationServerInfo>();
    }

    public class RP_SC_OCCUPATION_LOGIN : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_OCCUPATION_TEAM_JOIN : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_TEAM_JOIN : RP_OCCUPATION_BASE
    {
        public string mLeader = string.Empty;
        public string mNick = string.Empty;
        public int mTeamNo;
        public byte[] mUserData;
    }
    public class RP_SC_OCCUPATION_TEAM_COMPLETE : RP_OCCUPATION_BASE
    {
        public int mTeamNo;
        public string mLeader = string.Empty;
    }
    public class RP_SC_OCCUPATION_TEAM_BREAK : RP_OCCUPATION_BASE
    {
        public int mTeamNo;
    }
    public class RP_SC_OCCUPATION_TEAM_LEAVE : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_TEAM_LEAVE : RP_OCCUPATION_BASE
    {
        public int mTeamNo;
        public string mNick = string.Empty;
    }

    public class RP_SC_USER_OCCUPATION_TEAM_BREAK : RP_OCCUPATION_BASE
    {
        public int mTeamNo;
    }

    public class RP_SC_OCCUPATION_TEAM_KICK : RP_OCCUPATION_BASE
    {
        public string mKickNick = string.Empty;
    }
    public class RP_SC_USER_OCCUPATION_TEAM_KICK : RP_OCCUPATION_BASE
    {
        public int mTeamNo;
        public string mKickNick = string.Empty;
    }
    public class RP_SC_OCCUPATION_TEAM_READY : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_TEAM_READY : RP_OCCUPATION_BASE
    {
        public string mNick = string.Empty;
    }
    public class RP_SC_OCCUPATION_TEAM_READY_COMPLETE : RP_OCCUPATION_BASE
    {
    }

    public class RP_SC_OCCUPATION_MATCHING_START : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_TEAM_COMPLETE : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_OCCUPATION_MATCHING : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_OCCUPATION_MATCHING_COMPLETE : RP_OCCUPATION_BASE
    {
        public int mTeam;
    }
    public class RP_SC_USER_OCCUPATION_MATCHING_COMPLETE : RP_OCCUPATION_BASE
    {
        public int mTeam;
        public string mLeader = string.Empty;
        public string mNick = string.Empty;
        public byte[] mUserData;
    }
    public class RP_SC_OCCUPATION_START : RP_OCCUPATION_BASE
    {
        public long mServerTicks;
    }
    public class RP_SC_OCCUPATION_LEAVE : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_LEAVE : RP_OCCUPATION_BASE
    {
        public string mNick = string.Empty;
        public string mRoomMaster = string.Empty;
    }
    public class RP_SC_OCCUPATION_READY_COMPLETE : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_OCCUPATION_START_COUNTDOWN : RP_OCCUPATION_BASE
    {
    }
    public class RP_SC_USER_OCCUPATION_READY_COMPLETE : RP_OCCUPATION_BASE
    {
        public string mNick = string.Empty;
    }
    public class RP_SC_OCCUPATION_PLAY_START : RP_OCCUPATION_BASE
    {
    }
    /// <summary>
    /// The raw payload bytes are not decoded by this class; mData stays null until it is assigned.
    /// </summary>
    public class RP_SC_OCCUPATION_PLAY_DATA : RP_OCCUPATION_BASE
    {
        public byte[] mData;
        public string mNick = string.Empty;
        /// <summary>
        /// Starts at -1 rather than 0, so a filled-in zero can be told apart from an unset field.
        /// </summary>
        public int mEnumValue = -1;
    }

    public class RP_SC_OCCUPATION_TEAM_CREATE : RP_OCCUPATION_BASE
    {
        /// <summary>
        /// Carries the new team's number and its leader under the field name mLeder.
        /// </summary>
        public int mTeamNo;
        public string mLeder = string.Empty;
    }

    /// <summary>
    /// One set of counters per team. The ready and win-add counts are ints, while the keep counts
    /// are floats, so they can hold fractional accumulated values.
    /// </summary>
    public class RP_SC_USER_OCCUPATION_STATE : RP_OCCUPATION_BASE
    {
        public int mRedTeamOccupationReadyCnt;
        public int mBlueTeamOccupationReadyCnt;
        public float mRedTeamOccupationKeepCnt;
        public float mBlueTeamOccupationKeepCnt;
        public int mRedTeamOccupationWinAddCnt;
        public int mBlueTeamOccupationWinAddCnt;
    }

    /// <summary>
    /// mTeam is the player's own team and mWinTeam is the winning team, so comparing the two gives
    /// this player's outcome. The per-player totals below are each paired with a rank.
    /// </summary>
    public class RP_SC_OCCUPATION_PLAY_RESULT : RP_OCCUPATION_BASE
    {
        public string mNick = string.Empty;
        public int mWinTeam;
        public int mTeam;
        public int mDamageAcc = 0;		// 가한 피해량 누적치
        public int mDamageRank = 0;		// 가한 피해량 순위
        public int mKillAcc = 0;			// 적 처치 수 누적치 ( 복귀에 쓸 기여도 )
        public int mKillRank = 0;			// 적 처치 수 순위
        public float mKeepAcc = 0;		// 거점 점령 수 누적치
        public int mKeepRank = 0;			// 거점 점령 수 순위
    }

    /// <summary>
    /// Unlike most string fields in this file, mRoomMaster has no initializer and stays null until
    /// assigned.
    /// </summary>
    public class RP_SC_INVITE_OCCUPATION_CREATE : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mRoomMaster;
        public int mAuthKey;
    }

    public class RP_SC_INVITE_OCCUPATION_JOIN : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mRoomMaster;
    }

    public class RP_SC_ING_OCCUPATION_JOIN : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mRoomMaster;
    }
    /// <summary>
    /// The joining user's details arrive as a raw byte array in mUserData, like the team-join and
    /// matching-complete user variants.
    /// </summary>
    public class RP_SC_USER_ING_OCCUPATION_JOIN : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mNick;
        public byte[] mUserData;
    }

    /// <summary>
    /// Carries the same three fields as RP_SC_USER_OCCUPATION_KICK; only the class differs.
    /// </summary>
    public class RP_SC_OCCUPATION_KICK : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mNick;
        public string mRoomMaster;
    }

    public class RP_SC_USER_OCCUPATION_KICK : RP_OCCUPATION_BASE
    {
        public int mOccupationNo;
        public string mNick;
        public string mRoomMaster;
    }
}
