/// <summary>
/// Quest states: None 0, Activated 1, Completed 2.
/// </summary>
public enum eQuestState
{
	None,
	Activated,
	Completed
}
