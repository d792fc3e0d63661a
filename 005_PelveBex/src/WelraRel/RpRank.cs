/*
 * Defines the data carried by rank-server responses. Each response class derives from
 * RP_RANK_BASE, which adds a protocol number and an error code, and holds either one player's
 * entry or a list of entries. PvpUserData, TranscendUserData, TranscendPartyData with its
 * RqTranscendPartyUserData members, and OccupationRecord are entry types reused across several
 * responses. List fields start as empty LinkedLists and strings as string.Empty, so enumerating
 * them or concatenating them on a fresh instance does not throw. Single-entry fields and byte
 * arrays start null unless noted.
 */
using System;
using System.Collections.Generic;
using WelraRel;
using EodNet;

namespace WelraRel
{
    public class PvpUserData
    {
        public string nick = string.Empty;
        public int char_code;
        public int lv;
        public int gd_lv;
        public byte[] inven_data;
        public int point;
        public int win_continue_cur;
        public int win_continue_max;
        public int win_tot;
        public int loss_tot;
        /// <summary>
        /// A long, unlike the int counters beside it; ExRankClient prints it at the head of each
        /// friend-rank log line.
        /// </summary>
        public long rank_no;
        public int grade;
        public int win_point;
        public int bonus_point;
    }

    public class RankPartyMsg
    {
    }

    /// <summary>
    /// Deriving from UnityEngine.Object makes every response a Unity object type. Nothing in this
    /// file interprets err_code; it is carried as is.
    /// </summary>
    public class RP_RANK_BASE : UnityEngine.Object
    {
        public int prtocol;
        public int err_code;
    }

    /// <summary>
    /// Pairs a response with an RP_RankEnum value, the same pairing ExRankClient passes to
    /// AddRankRecevePacket.
    /// </summary>
    public class RPRankReceveData
    {
        public RP_RANK_BASE rp_Base;
        public RP_RankEnum rp_Enum;
    }

    /// <summary>
    /// Unlike the responses, this does not derive from RP_RANK_BASE.
    /// </summary>
    public class RankRQ_CG_PING
    {
        public int tick;
    }

    public class RP_SC_RANK_PING : RP_RANK_BASE
    {
        public int mPing;
        public long mServerTick;
    }

    public class RP_SC_PVP_RANK_UPDATE : RP_RANK_BASE
    {
        public PvpUserData mMyRank;
    }

    public class RP_SC_PVP_RANK : RP_RANK_BASE
    {
        public PvpUserData mMyRank;
        public LinkedList<PvpUserData> mRanks = new LinkedList<PvpUserData>();
    }

    public class RP_SC_PVP_MY_RANK : RP_RANK_BASE
    {
        public PvpUserData mMyRank;
    }

    public class RP_SC_PVP_NICK_RANK : RP_RANK_BASE
    {
        public PvpUserData mRank;
    }

    public class RP_SC_PVP_RANGE_RANK : RP_RANK_BASE
    {
        /// <summary>
        /// The range bounds are ints, while each entry's rank_no is a long.
        /// </summary>
        public int mBeginNo;
        public int mEndNo;
        public LinkedList<PvpUserData> mRanks = new LinkedList<PvpUserData>();
    }

    public class RP_SC_PVP_FRIEND_RANK : RP_RANK_BASE
    {
        public LinkedList<PvpUserData> mRanks = new LinkedList<PvpUserData>();
    }

    public class RP_SC_PVP_LAST_WEEK_RANK : RP_RANK_BASE
    {
        public PvpUserData mRank;
    }

    public class RP_SC_PVP_MYNICK_RANK : RP_RANK_BASE
    {
        public PvpUserData mRank;
        public System.DateTime mCalcPvpRankBegin;
        public System.DateTime mCalcPvpRankEnd;
    }

    public class RP_SC_TRANSCEND_SOLO_RANK_UPDATE : RP_RANK_BASE
    {
        public string mNick = string.Empty;
        /// <summary>
        /// These start at -1 rather than 0 until a response fills them.
        /// </summary>
        public int mClass = -1;
        public int mCharCode = -1;
        public long mRank = -1;
    }

    public class RP_SC_TRANSCEND_SOLO_NICK_RANK : RP_RANK_BASE
    {
        public string mNick = string.Empty;
        public long mNickRank = -1;
        public int mCharClass;
        /// <summary>
        /// Starts null, unlike mMyRankData in the range response, which is preallocated.
        /// </summary>
        public TranscendUserData mTranscendUserData;
    }

    public class RP_SC_TRANSCEND_SOLO_RANGE_RANK : RP_RANK_BASE
    {
        public int mBegin;
        public int mEnd;
        public string mNick = string.Empty;
        public long mNickRank = -1;
        public int mCharClass;
        public TranscendUserData mMyRankData = new TranscendUserData();
        public LinkedList<TranscendUserData> mRanks = new LinkedList<TranscendUserData>();
    }

    public class RP_SC_TRANSCEND_PARTY_RANK_UPDATE : RP_RANK_BASE
    {
        public long mResultRank;
        /// <summary>
        /// Holds member names only, as strings, not full member entries.
        /// </summary>
        public LinkedList<string> mPartyMembers = new LinkedList<string>();
    }

    public class RP_SC_TRANSCEND_PARTY_RANGE_RANK : RP_RANK_BASE
    {
        public int mBegin;
        public int mEnd;
        public LinkedList<TranscendPartyData> mRanks = new LinkedList<TranscendPartyData>();
    }

    public class RP_SC_TRANSCEND_PARTY_NICK_RANK : RP_RANK_BASE
    {
        /// <summary>
        /// Starts null; ExRankClient dereferences it to reach party_members, so a response must set
        /// it.
        /// </summary>
        public TranscendPartyData mRank;
        public string mPartyNick = string.Empty;
    }

    public class RqTranscendPartyUserData
    {
        public string nick = string.Empty;
        public int char_code;
        public int lv;
        public int gd_lv;
        /// <summary>
        /// Has no initializer, so it stays null until filled; ExRankClient reads its Length for
        /// each party member.
        /// </summary>
        public byte[] inven_data;
    }

    public class TranscendPartyData
    {
        public int step;
        public int play_time;
        public long rank;

        /// <summary>
        /// Starts as an empty list, so a party with no members enumerates without error.
        /// </summary>
        public LinkedList<RqTranscendPartyUserData> party_members = new LinkedList<RqTranscendPartyUserData>();
    }

    public class TranscendUserData
    {
        public string nick = string.Empty;
        public int char_code;
        public int lv;
        public int gd_lv;
        public byte[] inven_data;
        public int step;
        public int play_time;
        public long rank_no;
    }

    public class RP_SC_OCCUPATION_RECORD : RP_RANK_BASE
    {
        /// <summary>
        /// One record per match size; each may be null, since none has an initializer.
        /// </summary>
        public OccupationRecord record_2vs2;
        public OccupationRecord record_3vs3;
        public OccupationRecord record_4vs4;
    }

    /// <summary>
    /// Damage, kill, death and keep figures each come in Acc, Max and Avg forms; keep values are
    /// float and the others int, so the int averages hold whole numbers only.
    /// </summary>
    public class OccupationRecord
    {
        public string mNick = string.Empty;
        public int mType;
        public int mPlay;
        public int mWin;
        public int mLose;
        public int mWinContinue;
        public int mLoseContinue;
        public int mDamageAcc;
        public int mKillAcc;
        public int mDeathAcc;
        public float mKeepAcc;
        public int mDamageMax;
        public int mKillMax;
        public int mDeathMax;
        public float mKeepMax;
        public int mDamageAvg;
        public int mKillAvg;
        public int mDeathAvg;
        public float mKeepAvg;
    }
}
