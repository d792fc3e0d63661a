public enum eTextRefineryType
{
	ChannelSelect_ChannelStateFree,
	ChannelSelect_ChannelStateSlow,
	ChannelSelect_ChannelStateBusy,
	ChannelSelect_ChannelStateCheck,
}
