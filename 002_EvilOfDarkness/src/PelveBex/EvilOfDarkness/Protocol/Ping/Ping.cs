/*
 * Ping and pong message pair carrying a single flag each; unlike the game messages, neither class
 * derives from a protocol base class.
 */
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Ping
{
	public static class Ping
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.Ping;
		public const short         Version		= 1;
		
		public sealed class Request
		{
			public bool ping;

			public Request() { }
			public Request(bool ping) { this.ping = ping; }
		}
		
		public sealed class Response
		{
			public bool pong;
	
			public Response() { }
			public Response(bool pong) { this.pong = pong; }
		}
	}
}
