/// <summary>
/// Only -1 and 1 are defined, so the value can act as a sign multiplier.
/// </summary>
public enum eOptionAdjustType
{
	Minus = -1, //감소타입
	Plus = 1    //증가타입
}
