/// <summary>
/// Text-table codes of the friend and message windows' texts.
/// The table's numbers for these names are not in the sources, so they take a block of their own (9901xxx).
/// </summary>
public enum ETextDataKeys
{
	MESSAGE_DELETE_FAILURE = 9901001,
	MESSAGE_DELETE_MESSAGE,
	UI_CHARACTER_LEVEL,
	UI_FRIEND_BUTTON_CONSENT,
	UI_FRIEND_BUTTON_DELETE,
	UI_FRIEND_BUTTON_EQUIPMENT,
	UI_FRIEND_BUTTON_GIFT,
	UI_FRIEND_BUTTON_LASTLOGIN,
	UI_FRIEND_BUTTON_REFUSE,
	UI_FRIEND_LABEL_DAY,
	UI_FRIEND_LABEL_HOUR,
	UI_FRIEND_LABEL_MUNITE,
	UI_GUARDIANLEVEL,
	UI_WAIT,
}
