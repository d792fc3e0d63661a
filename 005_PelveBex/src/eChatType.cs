/// <summary>
/// chattingType of a chat line as EodChatServerManager and EodUIChatting mark it (0 total, 1 whisper,
/// 2 party, 3 guild; the guild system lines follow); eSend is the sendType of lines this client sends.
/// </summary>
public enum eChatType
{
	eSend = 2,
	CT_NORMAL = 0,
	CT_WHISPER = 1,
	CT_GUILD = 3,
	CT_PARTY = 2,
	SYSTEM_GUILD_JOIN_INFO = 4,
	SYSTEM_GUILD_LEAVE_INFO = 5,
}
