/// <summary>
/// Mission reset periods. None is 0.
/// </summary>
public enum eMissionPeriodType
{
	None,
	Daily,		// 일간
	Weekly,		// 주간
	Monthly,		// 월간
	Achievement,
	// names callers use for the members above
	Day = Daily,
	Week = Weekly,
	Month = Monthly,
}
