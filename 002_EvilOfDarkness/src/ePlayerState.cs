/// <summary>
/// Player states with every value pinned explicitly from 0 through 10, so reordering the members
/// keeps their numbers.
/// </summary>
public enum ePlayerState
{
	Actived    = 0,
	Day7       = 1,
	Day30      = 2,
	Forever    = 3,
	Withdraw   = 4,
	EternalSanction = 5,
	SevenSanction = 6,
	ThirtySanction = 7,
	eTemporaryChargedPenalty1 = 8,
	eTemporaryChargedPenalty2 = 9,
	eTemporaryChargedPenalty3 = 10,
}
