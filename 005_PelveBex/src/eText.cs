/// <summary>
/// Text-table codes of window and debug texts.
/// </summary>
public static class eText
{
	public const int Debug_DataLoadFail = 1;
	public const int Debug_ProtocolFail = 2;
	public const int GameFriendManager_LabelBtnGiftAll = 3;
	public const int GameFriendManager_LabelFriendCountFormat = 4;
	public const int PresentBoxDesc_3 = 5;
	public const int PresentBoxDesc_4 = 6;
	public const int PresentBoxDesc_5 = 7;
	public const int UI_Mission = 8;
}
