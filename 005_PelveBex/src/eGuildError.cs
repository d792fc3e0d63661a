public enum eGuildError
{
	eGuildError_JoinedGuildUnitMember,
}
