/// { 펫 등급
public enum EPetGrade
{
    /// <summary>
    /// eNormal is 0, so an unset grade reads as normal.
    /// </summary>
    eNormal,
    eRare,
}
