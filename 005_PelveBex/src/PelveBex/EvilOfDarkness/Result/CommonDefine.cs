namespace PelveBex.EvilOfDarkness.Result
{
	public static class CommonDefine
	{
		/// <summary>
		/// Game-server results of the player data request. The failure messages are the text rows
		/// named after their codes (PlayerDataResult2001 to 2005); 607 is shown as "607 Error".
		/// </summary>
		public enum ResultOfGame
		{
			SUCCESS = 0,
			FAIL_NO_EXIST_UPDATE_INFORMATION_DB = 607,
			FAIL_NON_EXISTING_PLAYER_ACCESS_INFORMATION_DB = 2001,
			FAIL_NO_INFORMATION_ABOUT_THE_PLAYER = 2002,
			FAIL_NO_INFORMATION_ABOUT_THE_PLAYER_CHARACTER = 2003,
			FAIL_NON_EXISTING_PLAYER_CURRENCY = 2004,
			FAIL_NON_EXISTING_BINGOCARD = 2005,
		}
	}
}
