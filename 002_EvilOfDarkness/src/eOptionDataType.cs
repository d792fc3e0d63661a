/// <summary>
/// Constant starts at 1. None is -1.
/// </summary>
public enum eOptionDataType
{
	None = -1,
	Constant = 1,   //상수
	Percent,        //퍼센트
	State,           //상태
	GENERAL_RATIO,
	Rate,
	BaseOption,
	TotalOption,
	// names callers use for the members above
	Percentage = Percent,
	Per = Percent,
	edt_Percent = Percent,
	PERCENT = Percent,
	rate = Rate,
	optionValuePercent = Percent,
}
