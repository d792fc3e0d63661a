/*
 * Defines the servant collection reward claim. The request names a servant grade as an sbyte, and
 * the response returns a single Worth as the reward.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RewardServantCollection
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RewardServantCollection;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public sbyte servantGrade;
            
            public Request()
            {
            }
    
            /// <summary>
            /// The grade is stored as passed, within the sbyte range -128..127, and the
            /// parameterless constructor leaves it at 0.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, sbyte servantGrade) : base(authenticationNumber, characterId)
            {
                this.servantGrade = servantGrade;
            }
        }
        
        public sealed class Response : ProtocolGameResponse
        {
            public Worth reward;
            
            public Response()
            {
            }
    
            /// <summary>
            /// The reward is stored as the reference passed in, which may be null.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Worth reward) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.reward = reward;
            }
        }
    }
}
