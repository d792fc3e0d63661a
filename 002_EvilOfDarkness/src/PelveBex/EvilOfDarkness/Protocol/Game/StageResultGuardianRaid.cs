/*
 * Reports a finished guardian raid and returns its rewards. The Request takes typed ePartyPlayMode
 * and eResult values and stores them narrowed to sbyte, along with the stage code, a stage auth
 * number, play seconds and party member ids. The Response also narrows an eResult to sbyte and
 * carries experience, equipment, worth and guardian stone rewards, plus an admission count and its
 * recharge time. Both types send construction through Set, which first fills the shared fields
 * through the base overload.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;
    using static PelveBex.EvilOfDarkness.Define.Stage;

    public static class StageResultGuardianRaid
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.StageResultGuardianRaid;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int stageCode;
            /// <summary>
            /// This holds an ePartyPlayMode cast to sbyte, so the enum values must fit in -128..127
            /// for a cast back to recover them.
            /// </summary>
            public sbyte partyPlayMode;
            public UInt64 stageAuthNumber;
            public sbyte stageResult;
            public Int32 playSeconds;
            /// <summary>
            /// The ids are stored by reference, so later changes to the caller's array show up in
            /// this Request.
            /// </summary>
            public UInt64[] partyMembers;

            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                Int32 stageCode,
                ePartyPlayMode partyPlayMode,
                UInt64 stageAuthNumber,
                eResult stageResult,
                Int32 playSeconds,
                UInt64[] partyMembers
                )
            {
                // This constructor names no base constructor; it relies on Set alone to fill both
                // the shared identity and the raid fields.
                this.Set(authenticationNumber, characterId, stageCode, partyPlayMode, stageAuthNumber, stageResult, playSeconds, partyMembers);
            }

            public void Set(
                UInt64 authenticationNumber,
                UInt64 characterId,
                Int32 stageCode,
                ePartyPlayMode partyPlayMode,
                UInt64 stageAuthNumber,
                eResult stageResult,
                Int32 playSeconds,
                UInt64[] partyMembers)
            {
                this.Set(authenticationNumber, characterId);
                this.stageCode = stageCode;
                // C# enums need an explicit cast to sbyte; the numeric value survives only if it
                // fits the sbyte range.
                this.partyPlayMode = (sbyte)partyPlayMode;
                this.stageAuthNumber = stageAuthNumber;
                this.stageResult = (sbyte)stageResult;
                this.playSeconds = playSeconds;
                this.partyMembers = partyMembers;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Casting with (eResult)resultType recovers the value that was passed to Set.
            /// </summary>
            public sbyte resultType;         // eResult
            public Int64 experience;
            public EquipmentItem[] rewardEquipments;
            public Worth[] rewardWorthes;
            public GuardianStone[] rewardGuardianStones;
            /// <summary>
            /// The admission count and admissionRechargeDateTime are stored as passed, with no
            /// check against nowTime.
            /// </summary>
            public Int32 admission;
            public DateTime admissionRechargeDateTime;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                eResult resultType,     // eResult
                Int64 experience,
                EquipmentItem[] rewardEquipments,
                Worth[] rewardWorthes,
                GuardianStone[] rewardGuardianStones,
                Int32 admission,
                DateTime admissionRechargeDateTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, resultType, experience, rewardEquipments, rewardWorthes, rewardGuardianStones, admission, admissionRechargeDateTime);
            }

            /// <summary>
            /// Set takes ten parameters in constructor order. The base three-argument Set runs
            /// first, then every reward field is overwritten, so a refilled Response keeps nothing
            /// from an earlier result.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                eResult resultType,     // eResult
                Int64 experience,
                EquipmentItem[] rewardEquipments,
                Worth[] rewardWorthes,
                GuardianStone[] rewardGuardianStones,
                Int32 admission,
                DateTime admissionRechargeDateTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.resultType = (sbyte)resultType;
                this.experience = experience;
                this.rewardEquipments = rewardEquipments;
                this.rewardWorthes = rewardWorthes;
                this.rewardGuardianStones = rewardGuardianStones;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
            }
        }
    }
}
