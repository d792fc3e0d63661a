/// <summary>
/// Middle achievement groups: Invalid is 0, and Group_1 through Group_6 are 1 to 6.
/// </summary>
public enum eAchievementGroupMid
{
	Invalid = 0,
	Group_1,
	Group_2,
	Group_3,
	Group_4,
	Group_5,
	Group_6,
};
