/*
 * Requests player data with only the header fields and returns a Player together with a
 * PlayerCharacter array. The response is a plain class with no base type, so it carries only those
 * two fields.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetPlayerData
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetPlayerData;
        public const short Version = 1;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            public Request() { }
            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId) { }
        }

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Response
        {
            /// <summary>
            /// Set only by the two-argument constructor; it is null after the parameterless one.
            /// </summary>
            public Player player;
            public PlayerCharacter[] playerCharacters;

            public Response() { }
            /// <summary>
            /// Unlike the other responses in this set, this class has no base type. It therefore
            /// takes no playerNotice, playerCharacterNotice or nowTime, and only the player and the
            /// character array are stored.
            /// </summary>
            public Response(Player player, PlayerCharacter[] playerCharacters)
            {
                this.player = player;
                this.playerCharacters = playerCharacters;
            }
        }
    }
}
