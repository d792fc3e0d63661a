/// <summary>
/// DurationTime is 0. ThisMinute fires once per use.
/// </summary>
public enum eOptionUseTiming
{
	DurationTime = 0,	// 특정 기간동안만 유지되는 옵션
	ThisMinute			// 사용하는 순식간에 실행시키고 날리는 옵션 ex) 마나흡수 (Use 당 단 1회 발동)
}
