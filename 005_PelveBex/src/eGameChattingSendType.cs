/// <summary>
/// sendType of a chat line: received lines are 1 (EodChatServerManager), lines this client sends are 2 (EodUIChatting).
/// </summary>
public enum eGameChattingSendType
{
	eSend = 2,
}
