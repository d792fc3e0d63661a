public enum EActiveState
{
	Hit,
}
