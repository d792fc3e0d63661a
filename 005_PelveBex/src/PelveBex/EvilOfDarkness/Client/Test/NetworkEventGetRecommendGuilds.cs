/*
 * Asks the server for recommended guilds for one character, keeps the returned list and logs it.
 * The constructor stores the index, key and condition and fetches the handler for the
 * recommend-guilds protocol code. SetupTransfer points that handler's callbacks at this object.
 * Transfer then sends the authentication number and characterID, and Complete records and prints
 * each guild's ID, name and mark code.
 */
using System;
using UnityEngine;
using System.Text;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventGetRecommendGuilds : NetworkEvent<Request, Response>
    {
        #region Public members
        /// <summary>
        /// Must be set by the test before the transfer, because Transfer copies it into the
        /// request; a field that is never set sends 0.
        /// </summary>
        public UInt64 characterID;
        #endregion

        #region Private(internal) members class
        Guild[] receivedGuilds;
        /// <summary>
        /// 서버로 부터 수신한 추천 길드 목록 입니다.
        /// </summary>
        public Guild[] ReceivedGuilds { get { return receivedGuilds; } }
        #endregion

        #region Initialize
        /// <summary>
        /// Each shorter overload falls through to the four-argument one, with -1 as the index,
        /// string.Empty as the key and null as the condition when they are not given.
        /// </summary>
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        public NetworkEventGetRecommendGuilds(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;


            Clear();


            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetRecommendGuildsEvent>(Protocol.Common.Define.eProtocolCode.ProtocolGame_GetRecommendGuilds);
        }


        #endregion

        #region Inherited methods
        protected override void SetupTransfer()
        {
            // Fetches the handler again if the constructor's lookup came back null.
            if (networkEventhandler == null)
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetRecommendGuildsEvent>(Protocol.Common.Define.eProtocolCode.ProtocolGame_GetRecommendGuilds);

            // If the handler is not a GetRecommendGuildsEvent, the as-cast yields null and the
            // next line throws.
            GetRecommendGuildsEvent gev = networkEventhandler as GetRecommendGuildsEvent;
            gev.OnTransfer = OnTransfer;
            gev.OnComplete = OnComplete;
        }
        protected override void Transfer(Request request)
        {
            request.authenticationNumber = authenticationNumber;
            request.characterId = characterID;
        }
        protected override void Complete(int result, Response response)
        {
            // On a nonzero result, Error handles the response and ReceivedGuilds keeps its
            // previous value.
            if (result != 0)
            {
                Error(result, response);
                return;
            }
            // A null response ends the call silently: nothing is logged and ReceivedGuilds is not
            // changed.
            if (response == null)
                return;

            // 서버로 부터 수신한 추천 길드 목록 입니다.
            receivedGuilds = response.recommendGuilds;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[ Response ] : Success");
            sb.AppendLine("********** 추천 길드 목록 **********");
            // ReceivedGuilds is replaced even when the reply has no list, so in that case it
            // becomes null and only the header lines are logged.
            if (receivedGuilds != null)
            {
                foreach (Guild guild in receivedGuilds)
                {
                    // A null guild is left out of the log but stays in ReceivedGuilds at its
                    // position.
                    if (guild == null)
                        continue;

                    string guildDesc = string.Format("[Guild ID] : {0} [Guild Name] : {1} [Guild Mark] : {2}", guild.guildId, guild.name, guild.markCode);
                    sb.AppendLine(guildDesc);
                }
            }

            Log(sb.ToString());
        }
        #endregion
    }
}
