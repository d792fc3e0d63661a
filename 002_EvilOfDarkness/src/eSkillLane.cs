/// <summary>
/// None is 0 and means the skill is not used.
/// </summary>
public enum eSkillLane
{
	None = 0,		// 사용안함
	Active,			// 액티브
	Sequence,		// 연계
	Main,
	Sub,
}
