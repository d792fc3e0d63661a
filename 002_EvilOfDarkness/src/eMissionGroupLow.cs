/// <summary>
/// Low mission groups: Invalid 0, then Group_1 to Group_6 as 1 to 6.
/// </summary>
public enum eMissionGroupLow
{
	Invalid = 0,

	Group_1,

	Group_2,

	Group_3,

	Group_4,

	Group_5,

	Group_6
};
