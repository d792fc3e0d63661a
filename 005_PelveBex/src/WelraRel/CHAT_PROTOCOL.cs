/*
 * Gives the chat protocol's message ids as int constants under the names the chat code uses, each
 * copied from an eChatProtocol member. Code such as ChatServer switches on them and writes them as
 * message ids. Because they are const, their values are compiled into the code that reads them, so
 * a change to eChatProtocol reaches other assemblies only when those are rebuilt.
 */
using JalvaVo;

namespace WelraRel
{
    /// <summary>
    /// Chat message ids as the chat client names them, each the wire id of eChatProtocol.
    /// </summary>
    public static class CHAT_PROTOCOL
    {
        /// <summary>
        /// RP_ECHO and RP_PING are the replies to RQ_ECHO and RQ_PING. Those enum members keep
        /// their RQ_ and RP_ names.
        /// </summary>
        public const int RP_ECHO = (int)eChatProtocol.RP_ECHO;
        public const int RP_PING = (int)eChatProtocol.RP_PING;
        /// <summary>
        /// Requests map to the enum's CS_ members under RQ_ names, and the underscores differ in
        /// places, as RQ_CHANNELCHAT for CS_CHANNEL_CHAT.
        /// </summary>
        public const int RQ_CHANNELCHAT = (int)eChatProtocol.CS_CHANNEL_CHAT;
        public const int RQ_CHANNELJOIN = (int)eChatProtocol.CS_CHANNEL_JOIN;
        public const int RQ_CHANNELLEAVE = (int)eChatProtocol.CS_CHANNEL_LEAVE;
        public const int RQ_CHANNEL_DATA = (int)eChatProtocol.CS_CHANNEL_DATA;
        public const int RQ_CHANNEL_INFO = (int)eChatProtocol.CS_CHANNEL_INFO;
        public const int RQ_CHAT_SERVER_LIST = (int)eChatProtocol.CS_CHAT_SERVER_LIST;
        public const int RQ_ECHO = (int)eChatProtocol.RQ_ECHO;
        public const int RQ_GUILD_CHAT = (int)eChatProtocol.CS_GUILD_CHAT;
        public const int RQ_OCCUPATION_INVITE = (int)eChatProtocol.CS_OCCUPATION_INVITE;
        public const int RQ_PARTY_INVITE = (int)eChatProtocol.CS_PARTY_INVITE;
        public const int RQ_PING = (int)eChatProtocol.RQ_PING;
        /// <summary>
        /// This is a second ping. RQ_SC_PING is CS_PING and is answered with SC_PING, unlike
        /// RQ_PING, which is answered with RP_PING.
        /// </summary>
        public const int RQ_SC_PING = (int)eChatProtocol.CS_PING;
        public const int RQ_SEND_NOTIFY_MSG = (int)eChatProtocol.CS_NOTIFY_MSG;
        public const int RQ_SEND_SYSTEM_MSG = (int)eChatProtocol.CS_SEND_SYSTEM_MSG;
        public const int RQ_SET_USER_STATE = (int)eChatProtocol.CS_SET_USER_STATE;
        public const int RQ_USER_DATA = (int)eChatProtocol.CS_USER_DATA;
        public const int RQ_USER_MOVE = (int)eChatProtocol.CS_USER_MOVE;
        public const int RQ_USER_STATE = (int)eChatProtocol.CS_USER_STATE;
        public const int RQ_WHISPER = (int)eChatProtocol.CS_WHISPER;
        /// <summary>
        /// Server messages keep their SC_ enum names, except that the channel chat, join and leave
        /// ones drop the underscore.
        /// </summary>
        public const int SC_CHANNELCHAT = (int)eChatProtocol.SC_CHANNEL_CHAT;
        public const int SC_CHANNELJOIN = (int)eChatProtocol.SC_CHANNEL_JOIN;
        public const int SC_CHANNELJOIN_USER = (int)eChatProtocol.SC_CHANNEL_JOIN_USER;
        public const int SC_CHANNELLEAVE = (int)eChatProtocol.SC_CHANNEL_LEAVE;
        public const int SC_CHANNELLEAVE_USER = (int)eChatProtocol.SC_CHANNEL_LEAVE_USER;
        public const int SC_CHANNEL_INFO = (int)eChatProtocol.SC_CHANNEL_INFO;
        public const int SC_CHAT_SERVER_LIST = (int)eChatProtocol.SC_CHAT_SERVER_LIST;
        public const int SC_GUILD_CHAT = (int)eChatProtocol.SC_GUILD_CHAT;
        public const int SC_NOTIFY_MSG = (int)eChatProtocol.SC_NOTIFY_MSG;
        public const int SC_OCCUPATION_INVITE = (int)eChatProtocol.SC_OCCUPATION_INVITE;
        public const int SC_PARTY_INVITE = (int)eChatProtocol.SC_PARTY_INVITE;
        public const int SC_PING = (int)eChatProtocol.SC_PING;
        public const int SC_SET_USER_STATE = (int)eChatProtocol.SC_SET_USER_STATE;
        public const int SC_SYSTEM_BLOCK_USER = (int)eChatProtocol.SC_SYSTEM_BLOCK_USER;
        public const int SC_SYSTEM_MSG = (int)eChatProtocol.SC_SYSTEM_MSG;
        public const int SC_USER_DATA = (int)eChatProtocol.SC_USER_DATA;
        public const int SC_USER_MOVE = (int)eChatProtocol.SC_USER_MOVE;
        /// <summary>
        /// SC_USER_SET_USER_STATE tells the other members of a channel about a state change, while
        /// SC_SET_USER_STATE answers the sender.
        /// </summary>
        public const int SC_USER_SET_USER_STATE = (int)eChatProtocol.SC_USER_SET_USER_STATE;
        public const int SC_USER_STATE = (int)eChatProtocol.SC_USER_STATE;
        public const int SC_WHISPER = (int)eChatProtocol.SC_WHISPER;
    }
}
