/*
 * Pairs a game request carrying an array of Common.Data.Servant and a setup type with a game
 * response returning a Servant array.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupServant
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupServant;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public Common.Data.Servant[] servants;
            public sbyte setupType;


            public Request()
            {
            }

            /// <summary>
            /// The Define.Character.Servant.SetupType value is narrowed to sbyte, so a value
            /// outside -128 to 127 would not survive the cast. The array is stored by reference,
            /// not copied.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, Common.Data.Servant[] servants, Define.Character.Servant.SetupType setupType) : base(authenticationNumber, characterId)
            {
                this.servants = servants;
                this.setupType = (sbyte)setupType;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// Stays null after the empty constructor until assigned.
            /// </summary>
            public Common.Data.Servant[] servants;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.Servant[] servants) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.servants = servants;
            }
        }
    }
}
