/// 펫 직업 타입
public enum EpetJobType
{
    /// <summary>
    /// eAttack is 0, so an unset job reads as attack.
    /// </summary>
    eAttack,
    eDefense,
    eAssist,
    eHelp,

}
