/// <summary>
/// Constant starts at 0. None is -1.
/// </summary>
public enum eOptionValueType
{
	None = -1,
	Constant = 0,   //상수
	Percent,        //퍼센트
	Ability,	//어빌리티 (고유 옵션)
	State,
}
