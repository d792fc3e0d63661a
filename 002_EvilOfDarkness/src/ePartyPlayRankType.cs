/// <summary>
/// Party ranking criteria: Invalid 0, then DamageScore 1 through Fairly 4.
/// </summary>
public enum ePartyPlayRankType
{
	Invalid = 0,
	DamageScore,
	KillCount,
	OccupationScore,
	Fairly
}
