/// <summary>
/// How drops are picked within a group. OneOfMembers picks one member, Independently rolls each
/// member, and Sequence falls through the members in order.
/// </summary>
public enum eItemDropRateCalcInGroupType
{
	/// <summary>
	/// 사용X
	/// </summary>
	None = 0x00,

	/// <summary>
	/// 그룹 내 1개 아이템 선택
	/// Sub 그룹 내 요소는 항상 배타적. 그룹들 각각은 OR
	/// </summary>
	OneOfMembers,

	/// <summary>
	/// 그룹 내 개별 확률로 최대 Select Count 개 아이템 선택
	/// 다른 그룹들에 대해서도 독립
	/// </summary>
	Independently,

	/// <summary>
	/// 그룹 내 요소 순차 확률, 상위값은 하위값이 미당첨시 확률체크, 단 각 그룹별로는 그룹의 SelectCount만큼 당첨 시도
	/// </summary>
	Sequence
}
