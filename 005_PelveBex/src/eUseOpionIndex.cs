public enum eUseOpionIndex
{
    eRune = 0,      // 1 최작 룬.
    ePassive = 1,   // 2 초기화된 패시브스킬.
    eItem = 2,	    // 3 아이템.
    eItemBox = 3,   // 4 아이템박스.

    /// <summary>
    /// eSkill stays far above the 0 to 3 indices, so it never overlaps them.
    /// </summary>
    eSkill = 1000000000,   // 스킬에 경우.
}
