using PelveBex;

/// <summary>
/// One server the client talks to: its address (a URL for HTTP servers, a host for socket
/// servers), its port and the session cookie the server last set.
/// </summary>
public class ServerConnection
{
	public string url;
	public string ip;
	public ushort port;
	public string sessionKey;

	/// <summary>
	/// A null list gives null, so the getters of EodNetworkManager answer null.
	/// </summary>
	public static ServerConnection[] ToServerConnection(NetworkAddress[] addresses)
	{
		if (addresses == null)
		{
			return null;
		}

		ServerConnection[] connections = new ServerConnection[addresses.Length];
		for (int i = 0; i < addresses.Length; i++)
		{
			connections[i] = new ServerConnection();
			connections[i].url = addresses[i].address;
			connections[i].ip = addresses[i].address;
			connections[i].port = (ushort)addresses[i].port;
		}
		return connections;
	}
}
