/// <summary>
/// Guild war deck roles: None 0, Attack 1, Defense 2.
/// </summary>
public enum eGuildWarDeckType
{
	None = 0,
	Attack,
	Defense
}
