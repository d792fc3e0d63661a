/*
 * Defines the ClearStageImmediatelyNormal message pair with the same fields as the Elite pair. The
 * Request holds the stage code, completion count and enchanted effects. The Response holds
 * experience, rewards, admission, its recharge time, the act number and the act repeat count.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ClearStageImmediatelyNormal
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ClearStageImmediatelyNormal;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int stageCode;
            public int completeCount;
            public int[] applyEnchantedEffects;

            public Request() {}
            /// <summary>
            /// The argument order differs from the Elite request by one leading ulong, so callers
            /// switching between the two must shift their arguments by one.
            /// </summary>
            public Request(
                ulong userId, ulong authenticationNumber, ulong characterId, 
                int stageCode, int completeCount, int[] applyEnchantedEffects)
                : base(authenticationNumber, characterId)
            {            
                this.stageCode = stageCode;
                this.completeCount = completeCount;
                this.applyEnchantedEffects = applyEnchantedEffects;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public long experience;
            /// <summary>
            /// The rewards and enchanted-effect arrays are references kept as passed, so later
            /// changes a caller makes to those arrays show through the message.
            /// </summary>
            public Reward[] rewards;
            public int admission;
            public DateTime admissionRechargeDateTime;
            public sbyte actNumber;
            public int actRepeatCount;

            public Response() {}
            public Response(
                uint playerNotice, uint playerCharacterNotice, DateTime nowTime, 
                long experience, Reward[] rewards, int admission, DateTime admissionRechargeDateTime, sbyte actNumber, int actRepeatCount) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.experience = experience;
                this.rewards = rewards;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
                this.actNumber = actNumber;
                this.actRepeatCount = actRepeatCount;
            }
        }
    }
}
