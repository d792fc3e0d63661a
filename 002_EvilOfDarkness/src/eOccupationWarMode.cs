/// <summary>
/// The tens digit is the mode (1 normal, 2 guild) and the units digit is the team size. For
/// example, 23 is guild 3 versus 3.
/// </summary>
public enum eOccupationWarMode
{
	eNone = -1,

	eNormalMode_2vs2 = 12,  // Non Guild Normal 2:2
	eNormalMode_3vs3 = 13,  // Non Guild Normal 3:3
	eNormalMode_4vs4 = 14,  // Non Guild Normal 4:4

	eGuildMode_2vs2 = 22,   // Guild Mode 2:2
	eGuildMode_3vs3 = 23,   // Guild Mode 3:3
	eGuildMode_4vs4 = 24,   // Guild Mode 4:4
	TDM2S2 = 25,
	TDM3S2 = 26,
	TDM4S2 = 27,
	oneLeagerThreeUnitHumanVsFiveUnitHuman = 28,
	TDM2S2_CHANGE = 29,
	TDM3S2_CHANGE = 30,
	TDM4S2_CHANGE = 31,
	eMax = 32,
	oneLeagerFiveUnitHumanVsFiveUnitHuman = 33,
	oneLeagerFourUnitHumanVsFiveUnitHuman = 34,
	twoLeagerFiveUnitHumanVsSixUnitHuman = 35,
	twoLeagerFourUnitHumanVsSixUnitHuman = 36,
	twoLeagerThreeUnitHumanVsSixUnitHuman = 37,
	EOM_1VS1 = 38,
	EOM_2VS2 = 39,
	EOM_3VS3 = 40,
	e2Vs2 = 41,
	e3Vs3 = 42,
	e4Vs4 = 43,
	// names callers use for the members above
	None = eNone,
	none = eNone,
}
