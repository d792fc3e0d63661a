/// <summary>
/// Basic starts at 1, so 0 is not a defined member. None is -1.
/// </summary>
public enum eAttendanceType
{
	None = -1,
	Basic = 1,		// 일일
	Continue,	// 연속
	ComeBack,	// 복귀
	Event7,		// 이벤트7
	Event14,		// 이벤트14
	HotTime,
	Monthly,
	Disable,
	NoRewards,
}
