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
	Invalid = Withdrawal,       // the guild windows send a player ranked above it (and above GuildRequested), a member, to the member view
	GuildRequested = Withdrawal,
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
	NORMAL = NotMember,         // the membership the guild window sets once the player has left its guild (guild id 0)
}
