/*
 * Defines the ClearStageImmediatelyElite message pair. The Request names a stage by code, with a
 * completion count and an int array of enchanted effects. The Response returns experience as a
 * long, an array of Reward entries, an integer admission with its recharge DateTime, an act number
 * and an act repeat count. Its fields match ClearStageImmediatelyNormal, while the Weekly pair
 * drops the effects, admission and act fields.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ClearStageImmediatelyElite
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ClearStageImmediatelyElite;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int stageCode;
            /// <summary>
            /// An int with no bound checked here, so zero or negative values pass through
            /// unchanged.
            /// </summary>
            public int completeCount;
            public int[] applyEnchantedEffects;

            public Request() {}
            public Request(
                ulong authenticationNumber, ulong characterId, 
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
            public Reward[] rewards;
            public int admission;
            public DateTime admissionRechargeDateTime;
            /// <summary>
            /// An sbyte, so only -128 to 127 fit; the constructor already takes it as sbyte, so no
            /// cast happens here.
            /// </summary>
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
