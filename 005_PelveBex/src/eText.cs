/// <summary>
/// Text-table codes of window and debug texts.
/// The table's numbers for these names are not in the sources, so they take a block of their own (9904xxx).
/// </summary>
public static class eText
{
	public const int Debug_DataLoadFail = 9904001;
	public const int Debug_ProtocolFail = 9904002;
	public const int GameFriendManager_LabelBtnGiftAll = 9904003;
	public const int GameFriendManager_LabelFriendCountFormat = 9904004;
	public const int PresentBoxDesc_3 = 9904005;
	public const int PresentBoxDesc_4 = 9904006;
	public const int PresentBoxDesc_5 = 9904007;
	public const int UI_Mission = 9904008;
}
