using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>Failure codes the PvP window tells apart; the numbers are those of eResultCode.</summary>
public enum EodResultCode
{
	PVP_NOT_RESET_PERMISSION = eResultCode.PVP_NOT_RESET_PERMISSION,
	INSUFFICIENT_WORTH_DIAMOND = eResultCode.INSUFFICIENT_WORTH_DIAMOND,
	OTHER_FATIGUE_CONSUMPTION_ERROR = eResultCode.OTHER_FATIGUE_CONSUMPTION_ERROR,
	NOT_WEEKLY_RANKING_REWARD = eResultCode.NOT_WEEKLY_RANKING_REWARD,
}
