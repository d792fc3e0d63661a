/// <summary>
/// Member values match player counts. For example, Party3 = 3. 0 is Invalid.
/// </summary>
public enum ePartyPlayMode
{
	Invalid = 0,
	Single,
	Party2,
	Party3,
	Party4,
	// the transcendence window's play alone and in party (its matching window sends 2 for the party of two)
	Party = Party2,
	Solo = Single,
}
