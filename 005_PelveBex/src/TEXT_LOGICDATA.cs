/// <summary>
/// Text-table codes of the stage-entry messages. 232 is the text the stage windows show for result
/// 2061 (not enough admission).
/// </summary>
public static class TEXT_LOGICDATA
{
	public const int NotEnoughAdmission = 232;
	public const int AlreadyCompleteElite = 233;
	public const int AlreadyCompleteWeekly = 234;
	public const int AlreadyCompleteRift = 235;
	public const int DungeonList_DayOfWeekNotEnter = 236;
}
