/// <summary>
/// Achievement progress states, ordered from None to Completed.
/// </summary>
public enum eAchievementState
{
	None,
	Activated,
	Succeeded,
	RequestComplete,
	PrividedReward,
	Completed,
	Received,
	// names callers use for the members above
	Complete = Succeeded,
}
