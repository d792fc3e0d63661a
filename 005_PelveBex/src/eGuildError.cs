/// <summary>
/// Guild failures of the game server, numbered after the guild block of Result.Code.
/// </summary>
public enum eGuildError
{
	eGuildError_JoinedGuildUnitMember = 3608,
}
