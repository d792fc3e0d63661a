public enum PartyPlayMode
{
	SINGLE = (int)ePartyPlayMode.Single,
}
