/// <summary>
/// Enum whose only member, SINGLE, takes ePartyPlayMode.Single's value.
/// </summary>
public enum PartyPlayMode
{
	SINGLE = ePartyPlayMode.Single,
}
