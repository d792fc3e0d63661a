/// <summary>
/// eNone is minus one, so the default value zero means eStartCounting, not eNone.
/// </summary>
public enum E_OccupationPlayState
{
    eNone = -1,
    eStartCounting,
    eGamePlaying
}
