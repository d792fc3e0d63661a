/// <summary>
/// Guild reward kinds from None at -1, so WinReward is 0 and GUILD_RANKING is 5.
/// </summary>
public enum eGuildRewardType
{
	None = -1,
	WinReward,
	LoseReward,
	SeasonReward,
	ContributeReward,
	GUILD_CONTRIBUTE,
	GUILD_RANKING,
}
