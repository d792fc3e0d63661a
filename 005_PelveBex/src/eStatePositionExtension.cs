/// <summary>
/// The UI unit of a state position is named as the state itself.
/// </summary>
public static class eStatePositionExtension
{
	public static string InToString(this eStatePosition state)
	{
		return state.ToString();
	}
}
