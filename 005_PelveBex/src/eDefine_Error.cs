using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>Results the dungeon entrance tells apart; the numbers are those of eResultCode.</summary>
public enum eDefine_Error
{
	OK = eResultCode.R_SUCCESS,
	SERVER_INCORRECT_DUNGEON_ENTRY = eResultCode.SERVER_INCORRECT_DUNGEON_ENTRY,
	CLIENT_NOT_OPENED_STAGE = eResultCode.CLIENT_NOT_OPENED_STAGE,
}
