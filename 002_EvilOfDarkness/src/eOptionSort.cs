/// <summary>
/// Option sorts: None -1, then CharacterRef 1, BaseRef 2, AbilityRef 3; the default value zero has
/// no named member.
/// </summary>
public enum eOptionSort
{
	None = -1,
	CharacterRef = 1,
	BaseRef,
	AbilityRef
}
