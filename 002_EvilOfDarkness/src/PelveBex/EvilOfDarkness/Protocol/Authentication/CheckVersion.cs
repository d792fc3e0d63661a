/*
 * Pairs a request that carries only the inherited authentication number with a response holding
 * two unsigned version numbers, under the CheckVersion protocol code at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class CheckVersion
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CheckVersion;
        public const short Version = 1;

        public sealed class Request : ProtocolAuthRequest
        {
            public Request() { }
        }

        public sealed class Response
        {
            /// <summary>
            /// Both values stay 0 when the parameterless constructor is used.
            /// </summary>
            public uint applicationVersion;
            public uint gameDataVersion;
            public Response() { }
            public Response(uint applicationVersion, uint gameDataVersion)
            {
                this.applicationVersion = applicationVersion;
                this.gameDataVersion = gameDataVersion;
            }
        }
    }
}
