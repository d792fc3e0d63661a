/// <summary>
/// eSingle_Normal is 0, so an unset mode reads as the single normal mode.
/// </summary>
public enum ENetworkGameMode
{
    eSingle_Normal,
    eMulty_Transcendence,
    eOccupationMode,
    eNetVillage,
    // names callers use for the members above
    Local = eSingle_Normal,
}
