/// <summary>
/// Holds a character's and guardian's levels (int) and experience totals (long), all four set once
/// by the constructor from its arguments.
/// </summary>
public class PreviousExperienceInfo
{
	public int characterLevel;
	public int guardianLevel;
	public long characterExperience;
	public long guardianExperience;

	public PreviousExperienceInfo(int characterLevel, int guardianLevel, long characterExperience, long guardianExperience)
	{
		this.characterLevel = characterLevel;
		this.guardianLevel = guardianLevel;
		this.characterExperience = characterExperience;
		this.guardianExperience = guardianExperience;
	}
}
