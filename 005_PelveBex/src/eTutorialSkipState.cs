/// <summary>
/// Tutorial skip results; eOK is the only member, with value 0.
/// </summary>
public enum eTutorialSkipState
{
	eOK,
}
