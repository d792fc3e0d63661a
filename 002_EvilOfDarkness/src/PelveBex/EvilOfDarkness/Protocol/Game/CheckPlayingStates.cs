/*
 * Defines the CheckPlayingStates message pair. The Request reports two uint values,
 * checkedPlayerNotice and checkedCharacterNotice. The Response returns an array of
 * GameServiceEvent entries, an integer admission and the DateTime admissionRechargeDateTime. The
 * Response constructor's first two parameters use the same checked names but go into the base
 * type's notice slots.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CheckPlayingStates
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CheckPlayingStates;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// A uint, the same type as the notice values that the Response hands to its base
            /// constructor.
            /// </summary>
            public uint checkedPlayerNotice;
            public uint checkedCharacterNotice;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, uint checkedPlayerNotice, uint checkedCharacterNotice)
                : base(authenticationNumber, characterId)
            {
                this.checkedPlayerNotice = checkedPlayerNotice;
                this.checkedCharacterNotice = checkedCharacterNotice;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The array reference is stored as given, and it stays null when the parameterless
            /// constructor is used.
            /// </summary>
            public GameServiceEvent[] gameServiceEvents;
            public int admission;
            public DateTime admissionRechargeDateTime;

            public Response() {}
            public Response(
                uint checkedPlayerNotice, uint checkedCharacterNotice, DateTime nowTime,
                GameServiceEvent[] gameServiceEvents, int admission, DateTime admissionRechargeDateTime) : base(checkedPlayerNotice, checkedCharacterNotice, nowTime)
            {
                this.gameServiceEvents = gameServiceEvents;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
            }
        }
    }
}
