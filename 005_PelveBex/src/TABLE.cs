/// <summary>
/// Table kinds that the chat window names through TABLE.
/// </summary>
public static class TABLE
{
	/// <summary>The chat filter is the ban-word list of chatting language.</summary>
	public enum eTextFilteringType
	{
		CHAT = global::eTextFilteringType.ChattingLanguage,
	}

	/// <summary>
	/// Text-table codes of the chat window's texts. The table's numbers for these names are not in the
	/// sources, so they take a block of their own (9906xxx).
	/// </summary>
	public static class eTextRef
	{
		public const int CloakedTaboo = 9906001;
		public const int CahatBoxChannelChengeText = 9906002;
		public const int ChatBoxTotalTab = 9906003;
		public const int ChatBoxWhisperTab = 9906004;
		public const int ChatBoxPartyTab = 9906005;
		public const int ChatBoxGuildTab = 9906006;
		public const int ChatingMacro = 9906007;
		public const int ChatingDescription_1 = 9906008;
		public const int ChatingServerLoddingText = 9906009;
		public const int OverChattingInputTime = 9906010;
	}
}
