/// <summary>
/// Completed is 0 and is also used once a member has left the guild.
/// </summary>
public enum eGuildJoinState
{
	/// <summary>
	/// 길드가입 완료, 길드에서 나감
	/// </summary>
	Completed = 0,

	/// <summary>
	/// 길드 가입 요청
	/// </summary>
	Requested,

	/// <summary>
	/// 길드 가입 승인
	/// </summary>
	Approved,

	/// <summary>
	/// 길드 가입 거부
	/// </summary>
	Refused,
	NONE,
	// names callers use for the members above
	JOINED = Completed,
	WAIT = Requested,
}
