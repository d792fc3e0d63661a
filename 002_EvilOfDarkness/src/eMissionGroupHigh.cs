/// <summary>
/// High mission groups: Invalid 0, then Group_1 to Group_8 as 1 to 8.
/// </summary>
public enum eMissionGroupHigh
{
	Invalid = 0,

	Group_1,

	Group_2,

	Group_3,

	Group_4,

	Group_5,

	Group_6,

	Group_7,

	Group_8,
}
