/// <summary>
/// Direction of a chat line (CChattingMsgInfo.sendType): the chat server manager marks received lines 1.
/// </summary>
public enum eGameChattingSendType
{
	eSend = 0,
	eReceive = 1,
}
