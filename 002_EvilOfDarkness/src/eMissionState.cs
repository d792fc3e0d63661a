/// <summary>
/// Mission states, starting at None = 0. Reward requested comes before reward provided, which comes
/// before completed.
/// </summary>
public enum eMissionState
{
	None,
	/// <summary>
	/// 활성화
	/// </summary>
	Activated,

	/// <summary>
	/// 실패
	/// </summary>
	Failed,

	/// <summary>
	/// 성공
	/// </summary>
	Succeeded,

	/// <summary>
	/// 리워드 요청 완료
	/// </summary>
	RequestComplete,

	/// <summary>
	/// 리워드 지급 완료
	/// </summary>
	PrividedReward,

	/// <summary>
	/// 완료
	/// </summary>
	Completed,
	Received,
	// names callers use for the members above
	Complete = Succeeded,
}
