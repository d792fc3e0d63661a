/// <summary>
/// Item states with explicit values: Actived 0, WaitForDelete 1.
/// </summary>
public enum eItemState
{
	Actived = 0,
	WaitForDelete = 1
}
