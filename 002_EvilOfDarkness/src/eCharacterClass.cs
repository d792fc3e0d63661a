/// <summary>
/// Classes 0 to 5 are explicit, Monster is 100, None is -1 and All is -2.
/// </summary>
public enum eCharacterClass
{
	Berserker = 0,
	DemonHunter = 1,
	Archon = 2,
	Knight = 3,
	DogNpc = 4,
	PeapleNpc =5,

	Monster = 100,
	None = -1,
	All = -2
}
