/// <summary>
/// Channel of a chat line as the chat slots show it (CChattingMsgInfo.chattingType); whisper and guild
/// keep the numbers the chat server manager gives received lines.
/// </summary>
public enum eGameChattingType
{
	eGlobal = 0,
	eWhisper = 1,
	eGuild = 3,
	eWorld = 4,
}
