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
	Invalid,
	GuildRequested,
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
