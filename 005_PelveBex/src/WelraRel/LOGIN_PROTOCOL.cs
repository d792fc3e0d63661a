using JalvaVo;

namespace WelraRel
{
    /// <summary>
    /// State server message ids, the wire ids of eChatProtocol.
    /// </summary>
    public static class LOGIN_PROTOCOL
    {
        public const int RQ_SC_SERVER_STATE = (int)eChatProtocol.CS_SERVER_STATE;
        public const int SC_SERVER_STATE = (int)eChatProtocol.SC_SERVER_STATE;
    }
}
