/// <summary>
/// Set kinds in separate bands, 1 to 6, 101 to 105 and 201 to 203, plus eNone at -1.
/// </summary>
public enum eSetItemType
{
	eNone = -1,
	eAssult = 1,
	eExact = 2,
	eCrition = 3,
	eTimeless = 4,
	eVampire = 5,
	eSacred = 6,
	eSaintSet = 101,
	eIronSet = 102,
	eGuardianSet = 103,
	eEclipseSet = 104,
	eImmortalSet = 105,
	eEmerald = 201,
	eTopaz = 202,
	eRuby = 203
}
