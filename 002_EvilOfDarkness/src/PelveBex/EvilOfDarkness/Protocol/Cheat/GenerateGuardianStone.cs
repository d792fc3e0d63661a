/*
 * Pairs a game request that lists guardian stone codes and one enhance level with a game response.
 * The response returns the generated Common.Data.GuardianStone array along with the notice values
 * and time carried by ProtocolGameResponse.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class GenerateGuardianStone
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatGenerateGuardianStone;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public int[] guardianStoneCodes;
            public int enhanceLevel;


            public Request()
            {
            }

            /// <summary>
            /// One enhanceLevel travels with the whole code array. The array is stored by
            /// reference, and nothing here checks it for null, empty or duplicate codes.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int[] guardianStoneCodes, int enhanceLevel) : base(authenticationNumber, characterId)
            {
                this.guardianStoneCodes = guardianStoneCodes;
                this.enhanceLevel = enhanceLevel;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public Common.Data.GuardianStone[] generatedGuardianStones;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.GuardianStone[] generatedGuardianStones) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.generatedGuardianStones = generatedGuardianStones;
            }
        }
    }
}
