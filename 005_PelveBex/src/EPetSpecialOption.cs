/// { 펫 특수 능력
public enum EPetSpecialOption
{
    /// <summary>
    /// eNone is -1 so that eAddShield is 0 and the options count from there.
    /// </summary>
    eNone = -1,
    eAddShield,
    eAddHp,
    eAddStamina,
}
