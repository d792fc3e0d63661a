/// <summary>
/// ePvPZone is explicitly zero, so the default is ePvPZone, not eNoneZone.
/// </summary>
public enum E_TeamZone
{
    eNoneZone = -1,
    ePvPZone = 0,
    eBlueZone,
    eRedZone,

}
