// Stands in for the game's servers: the quests (QuestData, QuestTitleInfo tables), each step the client reports
// completed kept as the character's last one, a quest's reward sent to the post box when its complete step is reported.
using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Cheat;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddQuests()
        {
            // A step of the QuestData table (group;generalTypeCode;questType...) is recorded completed; a CompleteQuest step posts its
            // group's QuestTitleInfo rewards (rewardItemInfo;rewardItemCount, rewardItem2Info;rewardItem2Count at columns 5..8).
            On<CompleteQuest.Request>(CompleteQuest.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] step, title;
                if (!World.Table("QuestData", 1).TryGetValue(r.generalTypeCode, out step) || int.Parse(step[0]) != r.groupId) throw new Fail(Results.BadParameter);
                character.LastQuest = new Quest { groupId = r.groupId, generalTypeCode = r.generalTypeCode, conditionCount = r.conditionCount, isCompleted = true };
                if (step[2] == eQuestKindType.CompleteQuest.ToString() && World.Table("QuestTitleInfo", 1).TryGetValue(r.groupId, out title))
                    for (int i = 5; i <= 7; i += 2)
                        if (int.Parse(title[i]) > 0)
                            account.Posts.Add(new Post { no = world.NextId(), textKey = PostDefine.QuestRewardTextKey, itemCode = int.Parse(title[i]), amount = int.Parse(title[i + 1]), receivedDatetime = DateTime.Now });
                return new CompleteQuest.Response { quest = character.LastQuest };
            });
            On<GetLastCompletedQuest.Request>(GetLastCompletedQuest.ProtocolCode, (c, r) => new GetLastCompletedQuest.Response { quest = CharacterOf(c, r).LastQuest });
            On<SetupQuest.Request>(SetupQuest.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                character.LastQuest = new Quest { groupId = r.questGroupId, generalTypeCode = r.questGtc, isCompleted = true };
                return new SetupQuest.Response { lastCompletedQuest = character.LastQuest };
            });
        }
    }
}
