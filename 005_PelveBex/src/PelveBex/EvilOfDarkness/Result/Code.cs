namespace PelveBex.EvilOfDarkness.Result
{
	/// <summary>
	/// Game-server results of the guild requests; 0 is success, failures take the 3600 block.
	/// </summary>
	public enum Code
	{
		SUCCESS = Common.SUCCESS,
		ERROR_DB_SAVE = 3601,
		ERROR_MEMBERSHIP_IS_NOT_GUILD,
		GUILD_ONLY_MASTER_CAN_CHANGE_DESCRIPTION,
		ERROR_FAILED_CHANGE_GUILD_DESCRIPTION,
		ERROR_INVALID_GUILD_DESCRIPION_LENGTH,
		ERROR_FAILED_GET_REQUEST_JOIN_GUILDS,
		ERROR_FAILED_GET_RECOMMEND_GUILDS,
	}
}
