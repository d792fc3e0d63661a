/*
 * Defines the message objects the chat client hands around after a packet arrives, as plain
 * classes with public fields and no behavior. Each message class derives from RP_BASE, whose
 * mErrCode ExChatClient checks before queuing many of them. RPReceveData pairs one message with
 * the RP_Enum value naming its type. Messages that carry several entries, such as ServerState,
 * ChatServerInfo, ChatUserInfo, ChannelInfo or ChatUserState, hold them in LinkedList fields
 * created empty, so a fresh message has an empty list rather than null.
 */
using System;
using System.Collections.Generic;

namespace WelraRel
{
    /// <summary>
    /// Holds one received message as its base type. rp_Enum tells the consumer which derived class
    /// to cast rp_Base to.
    /// </summary>
    public class RPReceveData
    {
        public RP_BASE rp_Base;
        public RP_Enum rp_Enum;
    }

    internal class EodChatMsg
    {
        public EodChatMsg()
        {

        }

    }

    #region 베이스

    /// <summary>
    /// 모든 메세지 처리에 베이스
    /// </summary>
    public class RP_BASE
    {
        /// <summary>
        /// ExChatClient drops many message types when this is above zero, so it accepts both 0 and
        /// negative values.
        /// </summary>
        public int mErrCode;
    }

    /// <summary>
    /// 채널 정보
    /// </summary>
    public class RP_ChannelInfo : RP_BASE
    {
        public int mChannel;
    }


    /// <summary>
    /// ECHO 처리에 필요한 msg
    /// </summary>
    public class RP_PING : RP_BASE
    {
        public int mPing;
    }

    public class RP_ECHO : RP_BASE
    {
        public int mPing;
        public byte[] mBody;
    }

    #endregion


    #region 채팅서버 서버 상태

    /// <summary>
    /// 서버 상태 정보
    /// </summary>
    public class ServerState
    {
        public string         m_server_name    = string.Empty;
        /// <summary>
        /// Defaults to -1, so a field left unfilled reads -1 rather than 0.
        /// </summary>
        public int            m_user_num       = -1;
        public string         m_server_open    = string.Empty;
        public int            m_TagNStateType  = -1;
    }

    /// <summary>
    /// 서버 상태 송신
    /// </summary>
    public class RP_SC_SERVER_STATE : RP_BASE
    {
        public LinkedList<ServerState> mList = new LinkedList<ServerState>();
    }

    #endregion

    #region 채널 접속

    /// <summary>
    /// 채팅 서버 리스트를 가져오는 RP
    /// </summary>
    public class RP_SC_CHAT_SERVER_LIST : RP_BASE
    {
        /// <summary>
        /// Created empty, so a reply with no servers yields an empty list rather than null.
        /// </summary>
        public LinkedList<ChatServerInfo> mList = new LinkedList<ChatServerInfo>();
    }




    /// <summary>
    /// 채널 정보를 가집
    /// </summary>
    [Serializable]
    public class ChatServerInfo
    {
        public string mIP;
        public int mPort;
        public int mFirstChannelNo;
        public int mLastChannelNo;
    }


    /// <summary>
    /// 채널 참여 RP
    /// </summary>
    public class RP_SC_CHANNEL_JOIN : RP_BASE
    {
        /// <summary>
        /// Starts at -1, so a join whose channel was never set can be told apart from channel 0.
        /// </summary>
        public int mChannelNo = -1;
        public LinkedList<ChatUserInfo> mList = new LinkedList<ChatUserInfo>();
    }


    /// <summary>
    /// 채널 참여 유저 정보
    /// </summary>
    public class ChatUserInfo
    {
        public byte[] mData;
		
		public string mNick;
		public string mGuild;

		public int mX;
		public int mY;
		public int mZ;

		public int mDirect;
		public int mSpeed;
        public int mIndex;

        public int mAtkSpeed;
        public int mActCode;

        public int mState;
        public int mChannelNo;
    }

    /// <summary>
    /// Wraps a single ChatUserInfo, created up front so mUser is not null on a fresh message.
    /// </summary>
    public class RP_SC_CHANNEL_JOIN_USER : RP_BASE
    {
        public ChatUserInfo mUser = new ChatUserInfo();
    }

    public class RP_SC_CHANNEL_LEAVE : RP_BASE
    {
    }

    public class RP_SC_CHANNEL_LEAVE_USER : RP_BASE
    {
        public string mNick;
    }

    #endregion

    #region 채팅
    public class RP_SC_CHANNEL_CHAT : RP_BASE
    {
        public string mSender;
        public string mMsg;
        public string mOpt;
    }

    public class RP_SC_WHISPER : RP_BASE
    {
        public string mSender;
        public string mMsg;
        public string mOpt;
    }

    #endregion  


    #region 채널 정보

    //init, 채널에 관한 정보
    public class ChannelInfo
    {
        public int mChannelNo;
        public int mUserCount;
        public string mIP;
        public int mPort;
    }
    public class RP_SC_CHANNEL_INFO : RP_BASE
    {
        public LinkedList<ChannelInfo> mChannels = new LinkedList<ChannelInfo>();
    }

    #endregion

    #region 유저 무브

    /// <summary>
    /// Carries the same fields as ChatUserInfo except mData, placed directly on the message.
    /// </summary>
    public class RP_SC_USER_MOVE : RP_BASE
    {
        public string mNick;
        public string mGuild;
        public int mX;
        public int mY;
        public int mZ;
        public int mDirect;
        public int mSpeed;
        public int mIndex;
        public int mAtkSpeed;
        public int mActCode;
        public int mState;
        public int mChannelNo;
    }

    public class RP_SC_USER_DATA : RP_BASE
    {
        public string mNick;
        public byte[] mData;
    }

    #endregion

    #region 길드 채팅
    public class RP_SC_GUILD_CHAT : RP_BASE
    {
        public string mNick;
        public string mMsg;
    }
    #endregion

    #region 파티 초대

    /// <summary>
    /// 파티 초대를 받았을때
    /// </summary>
    public class RP_SC_PARTY_INVITE : RP_BASE
    {
        public string mGameServerIP;
        public int mGameServerPort;

        public int mPartyNo;
        public int mPartyStep;

        public int mAuthKey;

        public string mNick;
        public string mInviteNick;

        public int mGroup;
    }

    #endregion
    #region 점령전 초대

    /// <summary>
    /// 점령전 초대를 받았을때
    /// </summary>
    public class RP_SC_OCCUPATION_INVITE : RP_BASE
    {
        public string mOccupationServerIP;
        public int mOccupationServerPort;

        public int mTeamNo;
        public int mType;

        public string mNick;
        public string mInviteNick;
    }

    #endregion

    #region 유저 상태 값 바꾸기

    /// <summary>
    /// 유저 상태값 바꾸기( 채팅 서버에 )
    /// </summary>
    public class RP_SC_SET_USER_STATE : RP_BASE
    {
        public int mChannelUserState;
    }

    /// <summary>
    /// Unlike RP_SC_SET_USER_STATE, this message names a user by mNick, which starts as an empty
    /// string rather than null.
    /// </summary>
    public class RP_SC_USER_SET_USER_STATE : RP_BASE
    {
        public int mState;
        public string mNick = string.Empty;
    }

    public class ChatUserState
    {
        public int mState;
        public int mChannelNo;
        public string mNick = string.Empty;
    }
    /// <summary>
    /// Batch form: one ChatUserState per user, each with its own channel number.
    /// </summary>
    public class RP_SC_USER_STATE : RP_BASE
    {
        public LinkedList<ChatUserState> states = new LinkedList<ChatUserState>();
    }

    #endregion

    #region 파티 초대 가능한 서버인가??

    /// <summary>
    /// 파티초대 가능한 서버인가??
    /// </summary>
    public class RP_SC_PARTY_INVITE_ABLE : RP_BASE
    {

    }

    #endregion

    #region 시스템 공지

    /// <summary>
    /// 시스템 메시지를 요청
    /// </summary>
    public class RP_SC_SEND_SYSTEM_MSG : RP_BASE
    {
        public int mType;
        public string mMsg = string.Empty;
    }

    /// <summary>
    /// 시스템 메시지
    /// </summary>
    public class RP_SC_SYSTEM_MSG : RP_BASE
    {
        public int mType;
        public int mArea;
        public int mCondition;

        /* 전광판 */
        public int mScrollDirect;
        public int mScrollSpeed;
        public int mScrollRepeat;
        public int mScrollKeep;
        public int mScrollTerm;
        /* 전광판 */

        public string mMsg = string.Empty;
    }

    #endregion

    #region 알림 메시지

    /// <summary>
    /// 알림 메시지
    /// </summary>
    public class RP_SC_NOTIFY_MSG : RP_BASE
    {
        /// <summary>
        /// Has exactly the same fields as RP_SC_SYSTEM_MSG. ExChatClient keeps the two apart by
        /// queuing them under different RP_Enum tags.
        /// </summary>
        public int mType;
        public int mArea;
        public int mCondition;

        /* 전광판 */
        public int mScrollDirect;
        public int mScrollSpeed;
        public int mScrollRepeat;
        public int mScrollKeep;
        public int mScrollTerm;
        /* 전광판 */

        public string mMsg = string.Empty;
    }

    #endregion


    /// <summary>
    /// mNick and mExpireTime default to empty strings, so a fresh instance has no null text fields.
    /// </summary>
    public class RP_SC_SYSTEM_BLOCK_USER : RP_BASE
    {
        public int    mPlayerState;
        public string mNick = string.Empty;
        public string mExpireTime = string.Empty;
    }
}
