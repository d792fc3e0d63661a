public enum PartyPlayMode
{
	SINGLE,
}
