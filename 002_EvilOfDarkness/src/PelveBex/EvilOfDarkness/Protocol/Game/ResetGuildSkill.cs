/*
 * Defines the guild skill reset message. The request carries only the base identity, and the
 * response returns skillResetCount. The response fills itself through Set, which runs the base Set
 * for notice and time before its own field.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ResetGuildSkill
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetGuildSkill;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int skillResetCount;

            public Response()
            {
            }

            /// <summary>
            /// Does not chain to the base constructor with arguments. The base parameterless
            /// constructor runs, and Set then assigns every field.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int skillResetCount)
            {
                Set(playerNotice, playerCharacterNotice, nowTime, skillResetCount);
            }
            
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int skillResetCount)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.skillResetCount = skillResetCount;
            }
        }
    }
}
