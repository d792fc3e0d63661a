/*
 * Defines the messages for entering a normal stage, laid out like EnterStageElite. The differences
 * are in the response: it has no remaining play count, and it puts autoUsingSequalceSkill at tag
 * 25 instead of 26. The request sends the stage code, enchanted effect ids and two flags; the
 * response returns the stage code, a stage authentication number, admission and its recharge time.
 * Constructors delegate to public Set methods, which set the header through the shorter Set
 * overload before the message fields.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnterStageNormal
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnterStageNormal;
        /// <summary>
        /// Version is 2, matching EnterStageElite. As a const, callers in other assemblies see a
        /// change only after they are rebuilt.
        /// </summary>
        public const short Version = 2;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(21)]
            public int stageCode;
            [ProtoMember(22)]
            public int[] applyEnchantedEffects;
            /// <summary>
            /// Tags 21 to 24 match EnterStageElite.Request field for field, so the two request
            /// bodies are encoded the same way.
            /// </summary>
            [ProtoMember(23)]
            public bool autoUsingSequalceSkill;
            [ProtoMember(24)]
            public bool ignoreInventoryWarning;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int stageCode,
                           int[] applyEnchantedEffects,
                           bool autoUsingSequalceSkill,
                           bool ignoreInventoryWarning)
            {
                // No base constructor is named, so the base parameterless constructor runs first,
                // then Set fills every field.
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
                // Sets the header first, then the stage fields; this call binds to the
                // two-argument overload by argument count.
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
            /// <summary>
            /// Tag 25 here is the flag, while in EnterStageElite.Response tag 25 is
            /// remainPlayCount, so decoding one response as the other would misread that field.
            /// </summary>
            [ProtoMember(25)]
            public bool autoUsingSequalceSkill;

            public Response() : base() { }

            /// <summary>
            /// The header values go to the base constructor and then pass through Set again, which
            /// also calls the three-argument overload.
            /// </summary>
            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int stageCode,
                            ulong stageAuthNumber,
                            int admission,
                            DateTime admissionRechargeDateTime,
                            bool autoUsingSequalceSkill)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                Set(playerNotice,
                    playerCharacterNotice,
                    nowTime,
                    stageCode,
                    stageAuthNumber,
                    admission,
                    admissionRechargeDateTime,
                    autoUsingSequalceSkill);
            }

            public void Set(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int stageCode,
                            ulong stageAuthNumber,
                            int admission,
                            DateTime admissionRechargeDateTime,
                            bool autoUsingSequalceSkill)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);

                this.stageCode = stageCode;
                this.stageAuthNumber = stageAuthNumber;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
            }
        }
    }
}
