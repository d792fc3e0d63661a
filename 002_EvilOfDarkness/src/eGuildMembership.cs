/// <summary>
/// Membership levels, counted from NotMember = 0.
/// </summary>
public enum eGuildMembership
{
	NotMember = 0,
	Banished,
	Withdrawal,
	Member,
	Elder,
	Master,
	Invalid = -1,       // below the ranks: the guild windows send a player of a rank above it (and above GuildRequested) to the member view
	GuildRequested = -2,
	// names callers use for the members above
	None = NotMember,
	ELDER = Elder,
	GuildMaster = Master,
	eMaster = Master,
	Lord = Master,
	BOSS = Master,
	SubLord = Elder,
	Officer = Elder,
	Common = Member,
	NORMAL = Member,
}
