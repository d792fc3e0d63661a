/// <summary>
/// eNone equals eFirst_Join, so both names compare equal at zero.
/// </summary>
public enum ENetReJoinState
{
    eFirst_Join,
    eRePlay_Join,
    eNone = eFirst_Join
}
