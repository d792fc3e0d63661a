namespace PelveBex
{
	/// <summary>
	/// Address and port of one server, as the login responses hand them to the client.
	/// </summary>
	public sealed class NetworkAddress
	{
		public string address;
		public int port;
	}
}
