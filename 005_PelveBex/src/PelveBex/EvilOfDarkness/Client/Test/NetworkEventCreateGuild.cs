using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;
using IndexInt = PelveBex.Utility.IndexInt;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    /// <summary>
    /// 길드를 생성 하는 이벤트 
    /// </summary>
    public sealed class NetworkEventCreateGuild : NetworkEvent<CreateGuild.Request, CreateGuild.Response>
    {
        public ulong characterID;
        public string guildName;

        public int guildMarkCode;
        
        private PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild receivedGuild;

        public NetworkEventCreateGuild(IEodTestBase testObject) : this(testObject, index: -1, key: string.Empty, transferCondition: null) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, int index) : this(testObject, index: index, key: string.Empty, transferCondition: null) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, string key) : this(testObject, index: -1, key, transferCondition: null) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, index: -1, key: string.Empty, transferCondition) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, int index, string key) : this(testObject, index, key, transferCondition: null) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, key: string.Empty, transferCondition) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, index: -1, key, transferCondition) { }
        public NetworkEventCreateGuild(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CreateGuildEvent>(eProtocolCode.Guild_CreateGuild_Request);
        }

        public PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild ReceivedGuild { get { return this.receivedGuild; } }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            { networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<CreateGuildEvent>(eProtocolCode.Guild_CreateGuild_Request); }

            CreateGuildEvent packet = networkEventhandler as CreateGuildEvent;
            packet.OnTransfer = new CreateGuildEvent.CallbackTransfer(OnTransfer);
            packet.OnComplete = new CreateGuildEvent.CallbackComplete(OnComplete);
        }

        protected override void Transfer(CreateGuild.Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId          = this.characterID;
            request.guildName = this.guildName;

            request.guildMarkCode = this.guildMarkCode;
        }

        protected override void Complete(int result, CreateGuild.Response response)
        {
            if (result != 0)
            { Error(result, response); return; }

            if (response == null)
            { return; }

            // 데이터가 바로 적용되지 않으므로 여기서 이벤트가 끝나도 괜찮도록 미리 저장한다.
            this.receivedGuild = response.guild;

            StringBuilder builder = new StringBuilder();

            builder.AppendLine("[ Response ] : Success");
            builder.AppendLine("********** 길드 생성 **********");
            if (this.receivedGuild != null)
            {
                builder.AppendLine("<Basic>");
                if (this.receivedGuild != null)
                {
                    builder.AppendLine("[GuildID] : " + this.receivedGuild.guildId);
                    builder.AppendLine("[Name] : " + this.receivedGuild.name);
                    builder.AppendLine("[MarkCode] : " + this.receivedGuild.markCode);
                    builder.AppendLine("[State] : " + (eGuildState)this.receivedGuild.state);
                    builder.AppendLine("[NeedJoinPermission] : " + this.receivedGuild.needJoinPermission);
                    builder.AppendLine("[MasterPlayerID] : " + this.receivedGuild.masterPlayer.userId);
                    builder.AppendLine("[Level] : " + this.receivedGuild.level);
                    builder.AppendLine("[Experience] : " + this.receivedGuild.experience);

                    int members_length = this.receivedGuild.members != null ? this.receivedGuild.members.Length : 0;
                    
                    builder.Append("[Members] : Count = " + members_length);
                    builder.Append("    "); // 띄어쓰기
                    for (int i = 0; i < members_length; i++)
                    {
                        ulong userID = this.receivedGuild.members[i].userId; 
                        int last = IndexInt.Last(members_length);
                        if (i == last)
                        {
                            builder.Append(userID);
                        }
                        else
                        {
                            builder.Append(userID + ", ");
                        }
                    }
                    builder.AppendLine(); // 한줄 띄우기

                    int skills_length = this.receivedGuild.skills != null ? this.receivedGuild.skills.Length : 0;
                    builder.Append("[Skills] : Count = " + skills_length);
                    builder.Append("    "); // 띄어쓰기
                    for (int i = 0; i < skills_length; i++)
                    {
                        GuildSkill skill = this.receivedGuild.skills[i];
                        int last = IndexInt.Last(skills_length);
                        if (i == last)
                        {
                            builder.Append(string.Format("(<SkillCode> - {0} <SkillLevel> - {1})", skill.skill.skillCode, skill.skill.level));
                        }
                        else
                        {
                            builder.Append(string.Format("(<SkillCode> - {0} <SkillLevel> - {1}), ", skill.skill.skillCode, skill.skill.level));
                        }
                    }
                    builder.AppendLine(); // 한줄 띄우기
                }
                builder.AppendLine(); // 한줄 더 띄우기
            }
        }

        protected override void Error(int result, CreateGuild.Response response)
        {
            switch (result)
            {
                case 1106:
                    break;
                case 5112:
                    break;
            }
        }
    }
}
