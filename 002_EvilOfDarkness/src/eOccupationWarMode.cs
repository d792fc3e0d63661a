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
	eMax = 25,
	// names callers use for the members above
	None = eNone,
	none = eNone,
	// the team sizes the war window (EodUIOccupationWarWindow: 2, 3, 4, the normal modes room or entry, the others room only),
	// the matching window (EodUIOccupationBattleMatching: its players a team), a rejoin and an invitation (team types 2, 3, 4) name
	TDM2S2 = eNormalMode_2vs2,
	TDM3S2 = eNormalMode_3vs3,
	TDM4S2 = eNormalMode_4vs4,
	TDM2S2_CHANGE = eGuildMode_2vs2,
	TDM3S2_CHANGE = eGuildMode_3vs3,
	TDM4S2_CHANGE = eGuildMode_4vs4,
	oneLeagerThreeUnitHumanVsFiveUnitHuman = eNormalMode_2vs2,
	oneLeagerFourUnitHumanVsFiveUnitHuman = eNormalMode_3vs3,
	oneLeagerFiveUnitHumanVsFiveUnitHuman = eNormalMode_4vs4,
	twoLeagerThreeUnitHumanVsSixUnitHuman = eGuildMode_2vs2,
	twoLeagerFourUnitHumanVsSixUnitHuman = eGuildMode_3vs3,
	twoLeagerFiveUnitHumanVsSixUnitHuman = eGuildMode_4vs4,
	EOM_1VS1 = eNormalMode_2vs2,
	EOM_2VS2 = eNormalMode_3vs3,
	EOM_3VS3 = eNormalMode_4vs4,
	e2Vs2 = eNormalMode_2vs2,
	e3Vs3 = eNormalMode_3vs3,
	e4Vs4 = eNormalMode_4vs4,
}
