/// <summary>
/// Constant list of Google Play Games Achievement IDs and related methods.
/// Generation Language: C#
/// </summary>
public static class GPGSIds {

	//Name: login google
	public const string achievement_login_google = "ACHIEVEMENT_LOGIN_GOOGLE_ID";
	
	//Name: clear first stage
	public const string achievement_clear_first_stage = "ACHIEVEMENT_CLEAR_FIRST_STAGE_ID";
	
	//Name: make player
	public const string achievement_make_player = "ACHIEVEMENT_MAKE_PLAYER_ID";

	//Name: Power
	public const string leaderboard_power = "LEADERBOARD_POWER_ID";
	
	//Name: Pick up my first item
	public const string achievement_get_first_item = "ACHIEVEMENT_GET_FIRST_ITEM_ID";
	
	//Name: finish_tutorials
	public const string achievement_finish_tutorials = "ACHIEVEMENT_FINISH_TUTORIALS_ID";
}
