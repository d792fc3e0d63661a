/*
 * Defines the weekly arena reward claim. The request carries only the base identity, and the
 * response returns last week's rank as a long together with an array of Worth rewards.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RewardStageArenaAsyncWeekly
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RewardStageArenaAsyncWeekly;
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
            /// <summary>
            /// A long, so the rank is not limited to the int range.
            /// </summary>
            public long rankLastWeek;
            
            public Worth[] rewards;
            
            public Response()
            {
            }
            
            /// <summary>
            /// Notice and time go to the base constructor. The rewards array is kept by reference,
            /// so a null or empty array arrives unchanged.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, long rankLastWeek, Worth[] rewards) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.rankLastWeek = rankLastWeek;
                this.rewards = rewards;
            }
        }
    }
}
