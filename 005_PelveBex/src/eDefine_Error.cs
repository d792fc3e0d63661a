using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>Results the dungeon entrance tells apart; the numbers are those of eResultCode.</summary>
public enum eDefine_Error
{
	OK = (int)eResultCode.R_SUCCESS,
	SERVER_INCORRECT_DUNGEON_ENTRY = (int)eResultCode.SERVER_INCORRECT_DUNGEON_ENTRY,
	CLIENT_NOT_OPENED_STAGE = (int)eResultCode.CLIENT_NOT_OPENED_STAGE,
}
