/*
 * Defines the ClearStageRiftWave message pair. The Request carries a stage grade, the wave level
 * just cleared and a uint waveAuthNumber. The Response returns a waveAuthNumber of its own.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ClearStageRiftWave
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ClearStageRiftWave;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {            
            public int stageGrade;
            /// <summary>
            /// An int with no range check here.
            /// </summary>
            public int nowClearedWaveLevel;
            public uint waveAuthNumber;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, 
                int stageGrade, int nowClearedWaveLevel, uint waveAuthNumber) : base(authenticationNumber, characterId)
            {
                this.stageGrade = stageGrade;
                this.nowClearedWaveLevel = nowClearedWaveLevel;
                this.waveAuthNumber = waveAuthNumber;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// A separate field from the request's waveAuthNumber. The Response holds only the
            /// value given to its constructor, which can differ from the one sent.
            /// </summary>
            public uint waveAuthNumber;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, uint waveAuthNumber) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.waveAuthNumber = waveAuthNumber;
            }
        }
    }
}
