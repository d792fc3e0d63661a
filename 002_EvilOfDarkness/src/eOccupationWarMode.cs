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
}
