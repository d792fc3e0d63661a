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
	Lord,
	SubLord,
	BOSS,
	Common,
	Invalid,
	Officer,
	GuildRequested,
	NORMAL,
	// names callers use for the members above
	None = NotMember,
	ELDER = Elder,
	GuildMaster = Master,
	eMaster = Master,
}
