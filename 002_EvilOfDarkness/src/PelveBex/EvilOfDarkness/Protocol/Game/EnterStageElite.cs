/*
 * Defines the messages for entering an elite stage. The request carries the stage code, an array
 * of enchanted effect ids to apply and two flags. The response returns the stage code, a stage
 * authentication number, admission data with its recharge time, a remaining play count and the
 * autoUsingSequalceSkill flag. Both classes route their constructors through public Set methods.
 * Each Set first calls the shorter Set overload for the header, then assigns the message's own
 * fields, so an instance can be refilled and reused.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnterStageElite
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnterStageElite;
        /// <summary>
        /// A const, so other assemblies that read it keep the value they were compiled with until
        /// they are rebuilt.
        /// </summary>
        public const short Version = 2;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(21)]
            public int stageCode;
            /// <summary>
            /// A repeated field; an empty array and null are not distinguished on the wire.
            /// </summary>
            [ProtoMember(22)]
            public int[] applyEnchantedEffects;
            [ProtoMember(23)]
            public bool autoUsingSequalceSkill;
            [ProtoMember(24)]
            public bool ignoreInventoryWarning;

            public Request() : base() { }

            /// <summary>
            /// No base constructor is named, so the base parameterless constructor runs first and
            /// Set then supplies the header values.
            /// </summary>
            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int stageCode,
                           int[] applyEnchantedEffects,
                           bool autoUsingSequalceSkill,
                           bool ignoreInventoryWarning)
            {
                Set(authenticationNumber,
                    characterId,
                    stageCode,
                    applyEnchantedEffects,
                    autoUsingSequalceSkill,
                    ignoreInventoryWarning);
            }

            public void Set(ulong authenticationNumber,
                            ulong characterId,
                            int stageCode,
                            int[] applyEnchantedEffects,
                            bool autoUsingSequalceSkill,
                            bool ignoreInventoryWarning)
            {
                // Sets the header before this message's fields; the call binds to the two-argument
                // overload by argument count, not to this six-argument method.
                Set(authenticationNumber, characterId);

                this.stageCode = stageCode;
                this.applyEnchantedEffects = applyEnchantedEffects;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
                this.ignoreInventoryWarning = ignoreInventoryWarning;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(21)]
            public int stageCode;
            [ProtoMember(22)]
            public ulong stageAuthNumber;
            [ProtoMember(23)]
            public int admission;
            [ProtoMember(24)]
            public DateTime admissionRechargeDateTime;
            [ProtoMember(25)]
            public int remainPlayCount;
            /// <summary>
            /// Returned in the response independently of the request; this class does not copy it
            /// from any request.
            /// </summary>
            [ProtoMember(26)]
            public bool autoUsingSequalceSkill;

            public Response() : base() { }

            /// <summary>
            /// Unlike EnterStageNormal.Response, this constructor passes no header values to a base
            /// constructor and relies on Set alone to store them.
            /// </summary>
            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int stageCode,
                            ulong stageAuthNumber,
                            int admission,
                            DateTime admissionRechargeDateTime,
                            int remainPlayCount,
                            bool autoUsingSequalceSkill)
            {
                Set(playerNotice,
                    playerCharacterNotice,
                    nowTime,
                    stageCode,
                    stageAuthNumber,
                    admission,
                    admissionRechargeDateTime,
                    remainPlayCount,
                    autoUsingSequalceSkill);
            }

            public void Set(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int stageCode,
                            ulong stageAuthNumber,
                            int admission,
                            DateTime admissionRechargeDateTime,
                            int remainPlayCount,
                            bool autoUsingSequalceSkill)
            {
                // Calls the three-argument Set overload for the header, then assigns the stage
                // fields.
                Set(playerNotice, playerCharacterNotice, nowTime);

                this.stageCode = stageCode;
                this.stageAuthNumber = stageAuthNumber;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
                this.remainPlayCount = remainPlayCount;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
            }
        }
    }
}
