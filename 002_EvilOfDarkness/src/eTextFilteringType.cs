/// <summary>
/// 텍스트 필터링에 사용되는 방식
/// </summary>
public enum eTextFilteringType
{
	/// <summary>
	/// 0 is Invalid. Forbidden and Slang follow.
	/// </summary>
	Invalid = 0,

	Forbidden,

	Slang,
	ePopup,
	ChattingLanguage,
}
