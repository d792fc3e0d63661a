/*
 * Runs one get-guild request for the test client. Like the other events, the constructors store
 * the index, key and transfer condition and fetch the guild handler, and SetupTransfer points that
 * handler's callbacks at this instance. Transfer sends the authentication number together with
 * both characterId and guildId. On a zero result with a response, Complete keeps the returned
 * guild and writes a report: basic fields first, then a count and comma-separated list of member
 * ids, then a count and list of skill code and level pairs.
 */
namespace PelveBex.EvilOfDarkness.Client.Test
{
    using System.Text;

    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;
    using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
    using static PelveBex.Utility;

    public sealed class NetworkEventGetGuild : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Copied into the request by Transfer together with guildId; set both before the request
        /// is built.
        /// </summary>
        public ulong characterId;
        /// <summary>
        /// Sent as the request's guild id, alongside the character id.
        /// </summary>
        public ulong guildId;
        /// <summary>
        /// Holds the last guild returned by a successful Complete; it stays null until then, or
        /// when the response carries no guild.
        /// </summary>
        private Guild receivedGuild;

        /// <summary>
        /// Each shorter overload forwards to the four-argument constructor, supplying -1,
        /// string.Empty or null for whatever is omitted.
        /// </summary>
        public NetworkEventGetGuild(IEodTestBase testObject)
            : this(testObject, -1, string.Empty, null)
        {

        }
        public NetworkEventGetGuild(IEodTestBase testObject, int index)
            : this(testObject, index, string.Empty, null)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, string key)
            : this(testObject, -1, key, null)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, ConditionCallback transferCondition)
            : this(testObject, -1, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, int index, string key)
            : this(testObject, index, key, null)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, int index, ConditionCallback transferCondition)
            : this(testObject, index, string.Empty, transferCondition)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition)
            : this(testObject, -1, key, transferCondition)
        {

        }

        public NetworkEventGetGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
            : base(testObject)
        {
            // These are assigned before Clear runs and before the handler is looked up.
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(eProtocolCode.GET_GUILD_REQUEST_CODE);
        }

        public Guild ReceivedGuild
        {
            get { return this.receivedGuild; }
        }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                // The lookup is repeated only when the handler reference is still null.
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(eProtocolCode.GET_GUILD_REQUEST_CODE);
            }

            // Assigning both callbacks replaces any earlier ones, so the handler reports to this
            // instance.
            GetGuildEvent subHandler = networkEventhandler as GetGuildEvent;

            subHandler.OnTransfer = this.OnTransfer;
            subHandler.OnComplete = this.OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId = this.characterId;
            request.guildId = this.guildId;
        }

        protected override void Complete(int result, Response response)
        {
            // A nonzero result is passed to Error, and the response is ignored.
            if (result != 0)
            {
                Error(result, response);

                return;
            }
            // A success without a response leaves receivedGuild unchanged.
            if (response == null)
            {
                return;
            }

            // The guild is stored before formatting, so ReceivedGuild returns it even though
            // building the report reads nested fields such as masterPlayer.
            receivedGuild = response.guild;

            StringBuilder message = new StringBuilder();
            message.AppendLine("[ Response ] : Success");
            message.AppendLine("********** 길드 정보 가져오기 **********");
            if (receivedGuild != null)
            {
                message.AppendLine("<Basic>");
                {
                    if (receivedGuild != null)
                    {
                        message.AppendLine("[GuildID] : " + this.receivedGuild.guildId);
                        message.AppendLine("[Name] : " + this.receivedGuild.name);
                        message.AppendLine("[MarkCode] : " + this.receivedGuild.markCode);
                        message.AppendLine("[State] : " + (eGuildState)this.receivedGuild.state);
                        message.AppendLine("[NeedJoinPermission] : " + this.receivedGuild.needJoinPermission);
                        message.AppendLine("[MasterPlayerID] : " + this.receivedGuild.masterPlayer.userId);
                        message.AppendLine("[Level] : " + this.receivedGuild.level);
                        message.AppendLine("[Experience] : " + this.receivedGuild.experience);

                        // A null members array counts as zero, so the loop does not run and the
                        // line reads only "Count = 0".
                        int memberCount = receivedGuild.members != null ? receivedGuild.members.Length : 0;
                        message.Append("[Members] : Count = " + memberCount);
                        message.Append("    ");
                        for (int i = 0; i < memberCount; i++)
                        {
                            ulong memberPlayerId = receivedGuild.members[i].userId;
                            // Only the position equal to IndexInt.Last(memberCount) is appended
                            // without the trailing ", "; every other member id is followed by one.
                            int index = IndexInt.Last(memberCount);
                            if (i == index)
                            {
                                message.Append(memberPlayerId);
                            }
                            else
                            {
                                message.Append(memberPlayerId + ", ");
                            }

                        }

                        // Ends the single line that holds the member count and all member ids.
                        message.AppendLine();

                        // A null skills array also counts as zero and produces only the count.
                        int skillCount = receivedGuild.skills != null ? receivedGuild.skills.Length : 0;
                        message.Append("[Skills] : Count = " + skillCount);
                        message.Append("    ");
                        for (int i = 0; i < skillCount; i++)
                        {
                            // Despite its name, this holds a GuildSkill; each entry prints the
                            // code and level of its nested skill.
                            GuildSkill memberPlayerId = receivedGuild.skills[i];
                            // The same rule as for members applies: only the position
                            // IndexInt.Last(skillCount) returns omits the ", " separator.
                            int index = IndexInt.Last(skillCount);
                            if (i == index)
                            {
                                message.Append(string.Format("(<SkillCode> - {0} <SkillLevel> - {1})", memberPlayerId.skill.skillCode, memberPlayerId.skill.level));
                            }
                            else
                            {
                                message.Append(string.Format("(<SkillCode> - {0} <SkillLevel> - {1}), ", memberPlayerId.skill.skillCode, memberPlayerId.skill.level));
                            }

                        }

                        message.AppendLine();
                    }
                }

                // A blank line closes the guild block of the report.
                message.AppendLine();
            }
        }

        protected override void Error(int result, Response response)
        {
            int resultCode = result;
            switch ((eProtocolResult)resultCode)
            {
                case eProtocolResult.RESULT_CODE_NOT_ENOUGH_PARAMETER:
                    {

                    }
                    break;
            }
        }
    }
}
