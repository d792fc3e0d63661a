/// <summary>
/// Account states, with explicit values from 0 to 4.
/// </summary>
public enum ePlayerState
{
	Actived    = 0,
	Day7       = 1,
	Day30      = 2,
	Forever    = 3,
	Withdraw   = 4
}
