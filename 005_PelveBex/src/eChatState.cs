/// <summary>
/// Operator notice kinds; Broadcast sends eSystem as a system message and the others as notify
/// messages.
/// </summary>
public enum eChatState
{
	eAnnouncement,
	eEvent,
	eSystem,
}
