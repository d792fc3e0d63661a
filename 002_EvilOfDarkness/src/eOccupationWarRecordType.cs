/// <summary>
/// Win and defeat record kinds: Invalid 0, then the accumulated and straight counts as 1 to 4.
/// </summary>
public enum eOccupationWarRecordType
{
	Invalid = 0,

	AccumulateWin,

	AccumulateDefeat,

	StraightWin,

	StraightDefeat
}
