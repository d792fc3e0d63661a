/*
 * Builds the ChangeCharacterTitle message pair, where both constructors delegate to a public Set
 * so that an existing Request or Response can be refilled. Each Set first calls the base type's
 * shorter Set overload for the shared header fields. It then assigns its own fields: a title and
 * color key for the Request, and a Worth value for the Response.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeCharacterTitle
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeCharacterTitle;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public string title;
            /// <summary>
            /// Held as sbyte rather than eTextColorKey. The cast keeps the enum's number, so 2
            /// stays 2, but in the default unchecked context a value above 127 wraps, so 200
            /// becomes -56.
            /// </summary>
            public sbyte colorKey;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, string title, eTextColorKey colorKey)
            {
                Set(authenticationNumber, characterId, title, colorKey);
            }

            public void Set(ulong authenticationNumber, ulong characterId, string title, eTextColorKey colorKey)
            {
                Set(authenticationNumber, characterId);
                this.title = title;
                this.colorKey = (sbyte)colorKey;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Worth characterTitleTicket;

            public Response() {}
            public Response(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime, Worth characterTitleTicket) 
            {
                Set(checkedPlayerGuildName, checkedCharacterGuildName, nowTime, characterTitleTicket);
            }

            public void Set(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime, Worth characterTitleTicket) 
            {
                Set(checkedPlayerGuildName, checkedCharacterGuildName, nowTime);
                this.characterTitleTicket = characterTitleTicket;
            }
        }
    }
}
