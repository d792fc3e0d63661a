/// <summary>
/// Table keys of the chat window: its ban-word filter type and its text-table codes.
/// The table's numbers for the texts are not in the sources, so they take a block of their own (9905xxx).
/// </summary>
public static class TABLE
{
	public enum eTextFilteringType
	{
		CHAT = global::eTextFilteringType.ChattingLanguage,
	}

	public static class eTextRef
	{
		public const int CahatBoxChannelChengeText = 9905001;
		public const int ChatBoxGuildTab = 9905002;
		public const int ChatBoxPartyTab = 9905003;
		public const int ChatBoxTotalTab = 9905004;
		public const int ChatBoxWhisperTab = 9905005;
		public const int ChatingDescription_1 = 9905006;
		public const int ChatingMacro = 9905007;
		public const int ChatingServerLoddingText = 9905008;
		public const int CloakedTaboo = 9905009;
		public const int OverChattingInputTime = 9905010;
	}
}
