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
	Master
}
