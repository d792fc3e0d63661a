/// <summary>
/// User-state codes sent to the chat server (CmdSetUserState); 2 is the lobby, as the invite slots read it.
/// </summary>
public static class UserState
{
	public const int Lobby = 2;
}
