using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>Failure codes the guild window tells apart; the numbers are those of eResultCode.</summary>
public enum eGuildError
{
	eGuildError_JoinedGuildUnitMember = eResultCode.GUILD_JOINED_GUILD_UNIT_MEMBER,
}
