/// <summary>
/// Text-table codes of the server list slot's texts.
/// The table's numbers for these names are not in the sources, so they take a block of their own (9908xxx).
/// </summary>
public enum eTextRefineryType
{
	ChannelSelect_ChannelStateFree = 9908001,
	ChannelSelect_ChannelStateSlow,
	ChannelSelect_ChannelStateBusy,
	ChannelSelect_ChannelStateCheck,
}
