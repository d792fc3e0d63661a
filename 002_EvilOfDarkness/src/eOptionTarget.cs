/// <summary>
/// Option targets with explicit values: Myself 0, Enemy 1.
/// </summary>
public enum eOptionTarget
{
	Myself = 0,
	Enemy = 1
}
