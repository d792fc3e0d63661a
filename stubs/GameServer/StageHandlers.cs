// Stands in for the game's servers: what a normal stage gives when it is won (its Stage row's experience and gold, the items of its
// StageReward rows), and the stage's other requests.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        readonly Random stageRandom = new Random();

        // A table's rows (a table whose first column repeats, as StageReward's reward code does).
        static IEnumerable<string[]> Rows(string name)
        {
            return System.IO.File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tables", name + ".scsv")).Where(l => l.Trim().Length > 0).Select(l => l.Split(';'));
        }

        // A won normal stage's rewards, given to the character: its Stage row's stageExp and stageGold (columns 7;9; the gold answered under
        // the code of the Item row of equipType Gold, column 13, as the client counts worthes by item code), the experience raising
        // the level by the PlayerLevelExperience rows (needExperienceToNextLevel, column 2) as the result window counts it; and each
        // StageReward row of the row's rewardGeneralCode (column 19, the rows' stageGeneralCode, column 1) for the character's class or
        // all (column 2), dropped at its dropRate percent (column 8), itemMinCount to itemMaxCount (columns 6;7) new items of its code (column 5).
        void RewardStage(Account account, Character character, int stageCode, StageResultNormal.Response answer)
        {
            string[] stage;
            if (!World.Table("Stage").TryGetValue(stageCode, out stage)) return; // a stage without its row gives nothing
            var detail = character.Data.detailInfo;
            var basic = character.Data.basicInfo;
            answer.experience = int.Parse(stage[7]);
            detail.experience += answer.experience;
            string[] level;
            while (World.Table("PlayerLevelExperience").TryGetValue(basic.level, out level) && detail.experience >= long.Parse(level[2]))
            {
                detail.experience -= long.Parse(level[2]);
                basic.level++;
            }
            SetWorth(account, character, (int)eEquipType.Gold, GetWorth(account, character, (int)eEquipType.Gold) + int.Parse(stage[9]));
            answer.rewardWorthes = new[] { new Worth(int.Parse(World.Table("Item").Values.First(i => i[13] == "Gold")[0]), int.Parse(stage[9])) }; // the gold item's code
            string className = ((eCharacterClass)basic.characterClass).ToString();
            var items = new List<EquipmentItem>();
            foreach (var row in Rows("StageReward").Where(r => r[1] == stage[19] && (r[2] == className || r[2] == "All")))
                if (stageRandom.NextDouble() * 100 < double.Parse(row[8], System.Globalization.CultureInfo.InvariantCulture))
                    for (int n = stageRandom.Next(int.Parse(row[6]), int.Parse(row[7]) + 1); n > 0; n--) items.Add(NewItem(int.Parse(row[5]), 0));
            character.Items.AddRange(items);
            answer.rewardEquipments = items.ToArray();
            answer.actNumber = sbyte.Parse(stage[2]);
        }

        void AddStageJobs()
        {
        }
    }
}
