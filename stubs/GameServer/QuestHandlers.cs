// Stands in for the game's servers: the quests (QuestData, QuestTitleInfo tables), each step the client reports
// completed kept as the character's last one, a quest's reward sent to the post box when its complete step is reported;
// the daily, weekly and monthly missions (Mission table), met as the stand-in counts them, their reward posted once a period;
// a character's tutorial steps completed (TutorialData table), their rewards posted;
// the friends' side of the friend window (a friend deleted, a friend's characters viewed); the monthly and continuous attendance
// and the special attendance event, their rewards posted.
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
        // The friends a player may delete a day, given back at the day's first lobby entry (the stand-in's own number: the tables
        // name none).
        const sbyte FriendDeletesPerDay = 1;

        // The start of a mission period (periodType, column 1) holding the day: the day, its week (from Monday), its month.
        static DateTime PeriodStart(string period, DateTime day)
        {
            day = day.Date;
            return period == "Daily" ? day : period == "Weekly" ? day.AddDays(-(((int)day.DayOfWeek + 6) % 7)) : day.AddDays(1 - day.Day);
        }

        // A mission as the cheat set it, else its state in the current period: completed if claimed since the period began, else
        // succeeded once its record reaches clearValue (column 5). The record of missionType 1 (column 2) is the days the player
        // entered the lobby in the period; other types count nothing here.
        static Mission MissionOf(Account account, Character character, string[] row)
        {
            int code = int.Parse(row[0]);
            Mission set;
            if (character.Missions.TryGetValue(code, out set)) return set;
            var start = PeriodStart(row[1], DateTime.Now);
            long record = row[2] == "1" ? account.AttendanceDays.Count(d => d >= start) : 0;
            DateTime done;
            bool completed = character.MissionsCompleted.TryGetValue(code, out done) && done >= start;
            return new Mission(code, completed ? eMissionState.Completed : record >= int.Parse(row[5]) ? eMissionState.Succeeded : eMissionState.Activated, record);
        }

        // The AttendanceReward row (rewardGeneralCode;requiredClass;attendanceType;attendanceNum;generalTypeCode;itemCount...) of an
        // attendance (the continuous, the monthly) at a count of days, if any.
        static string[] AttendanceReward(eAttendanceType type, int days)
        {
            return World.Table("AttendanceReward").Values.FirstOrDefault(row => row[2] == type.ToString() && int.Parse(row[3]) == days);
        }

        // The continuous attendance: the days the player entered the lobby, its reward open while the table has one at that count
        // and it was not claimed today.
        static AttendanceRecord ContinueAttendance(Account account)
        {
            int days = Math.Min(account.AttendanceDays.Count, sbyte.MaxValue);
            return new AttendanceRecord { attendanceType = (sbyte)eAttendanceType.Continue, attendanceCount = (sbyte)days,
                isExistReward = AttendanceReward(eAttendanceType.Continue, days) != null && account.ContinueRewardDay != DateTime.Now.Date };
        }

        // The monthly attendance: the days the player entered the lobby this month, the day's reward open from the day's first entry
        // until the attendance book is opened, while the table has one at that count.
        static AttendanceRecord MonthlyAttendance(Account account)
        {
            int days = Math.Min(account.AttendanceDays.Count(d => d >= DateTime.Now.Date.AddDays(1 - DateTime.Now.Day)), sbyte.MaxValue);
            return new AttendanceRecord { attendanceType = (sbyte)eAttendanceType.Monthly, attendanceCount = (sbyte)days,
                isExistReward = account.AttendanceRewardOpen && AttendanceReward(eAttendanceType.Monthly, days) != null };
        }

        // The special attendance event running today (AttendanceEventGroup: eventGroupCode;startDate;endDate): its code and the days
        // the player entered the lobby within it; the day's first entry meeting a round of it (AttendanceEvent: eventGroupCode;rounds;
        // rewardItemCode1;rewardItemCount1;rewardItemCode2;rewardItemCount2) posts that round's rewards.
        EnterLobby.Response SpecialAttendance(Account account, bool firstToday, EnterLobby.Response response)
        {
            var now = DateTime.Now;
            var group = World.Table("AttendanceEventGroup").Values.FirstOrDefault(g => DateTime.Parse(g[1]) <= now && now <= DateTime.Parse(g[2]));
            if (group == null) return response;
            response.specialAttendanceEventCode = int.Parse(group[0]);
            response.specialAttendanceCount = (sbyte)Math.Min(account.AttendanceDays.Count(d => d >= DateTime.Parse(group[1]).Date), sbyte.MaxValue);
            var round = System.IO.File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tables", "AttendanceEvent.scsv")).Select(l => l.Split(';'))
                .FirstOrDefault(e => e[0] == group[0] && int.Parse(e[1]) == response.specialAttendanceCount);
            response.enableToRewardForSpecialAttendance = firstToday && round != null;
            if (response.enableToRewardForSpecialAttendance)
                for (int i = 2; i <= 4; i += 2)
                    if (int.Parse(round[i]) > 0) PostReward(account, PostDefine.AttendanceRewardTextKey, int.Parse(round[i]), int.Parse(round[i + 1]));
            return response;
        }

        void PostReward(Account account, int textKey, int itemCode, int amount)
        {
            account.Posts.Add(new Post { no = world.NextId(), textKey = textKey, itemCode = itemCode, amount = amount, receivedDatetime = DateTime.Now });
        }

        void AddQuests()
        {
            // The continuous attendance's reward at the player's count of days, once a day, posted.
            On<GetAttendanceContinueReward.Request>(GetAttendanceContinueReward.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var record = ContinueAttendance(account);
                if (!record.isExistReward) throw new Fail(Results.BadParameter);
                var reward = AttendanceReward(eAttendanceType.Continue, record.attendanceCount);
                account.ContinueRewardDay = DateTime.Now.Date;
                PostReward(account, PostDefine.AttendanceRewardTextKey, int.Parse(reward[4]), int.Parse(reward[5]));
                return new GetAttendanceContinueReward.Response { attendanceNum = record.attendanceCount };
            });

            On<GetEnabledMissions.Request>(GetEnabledMissions.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                return new GetEnabledMissions.Response { missions = World.Table("Mission").Values.Select(row => MissionOf(account, character, row)).ToArray() };
            });

            // A met mission is completed for its period and its reward (rewardTypeCode;rewardCount, columns 6;7) posted.
            On<CompleteMission.Request>(CompleteMission.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] row;
                if (!World.Table("Mission").TryGetValue(r.missionCode, out row)) throw new Fail(Results.BadParameter);
                var mission = MissionOf(account, character, row);
                if (mission.state != (sbyte)eMissionState.Succeeded) throw new Fail(Results.BadParameter);
                character.MissionsCompleted[r.missionCode] = DateTime.Now;
                mission.state = (sbyte)eMissionState.Completed;
                int text = row[1] == "Daily" ? PostDefine.DailyMissionAchieveTextKey : row[1] == "Weekly" ? PostDefine.WeeklyMissionAchiveTextKey : PostDefine.MonthlyMissionAchieveTextKey;
                PostReward(account, text, int.Parse(row[6]), int.Parse(row[7]));
                return new CompleteMission.Response { mission = mission };
            });

            // Tutorial steps of the TutorialData table (generalTypeCode;...;rewardItemInfo;itemConditionCode;rewardItemCount at columns
            // 0, 16, 18) completed by the character, each step's reward posted once; with every step done the player's tutorial is.
            On<CompleteTutorial.Request>(CompleteTutorial.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var steps = World.Table("TutorialData");
                foreach (int code in r.completeTutorials ?? new int[0])
                {
                    string[] step;
                    if (!steps.TryGetValue(code, out step)) throw new Fail(Results.BadParameter);
                    if (character.Tutorials.Add(code) && int.Parse(step[16]) > 0) PostReward(account, PostDefine.TutorialRewardTextKey, int.Parse(step[16]), int.Parse(step[18]));
                }
                account.Player.isCompletedTutorial = steps.Keys.All(character.Tutorials.Contains);
                return new CompleteTutorial.Response();
            });

            // A friend is deleted on both sides while the day's deletable count lasts.
            On<DeleteFriend.Request>(DeleteFriend.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                if (account.Player.deletableFriendCount <= 0) throw new Fail((int)PelveBex.EvilOfDarkness.Result.Game.eCode.DELETE_MAX);
                if (!account.Friends.Remove(r.friendUserId)) throw new Fail(Results.BadParameter);
                world.ByUser(r.friendUserId)?.Friends.Remove(account.Player.userId);
                return new DeleteFriend.Response { deletableFriendCount = --account.Player.deletableFriendCount };
            });

            // Another player's characters as they are, and its guild's name.
            On<ViewPlayerCharacter.Request>(ViewPlayerCharacter.ProtocolCode, (c, r) =>
            {
                Session(c, r);
                var other = world.ByUser(r.otherUserId);
                if (other == null) throw new Fail((int)PelveBex.EvilOfDarkness.Result.Game.eCode.CHARACTER_INFO_NOT_FOUND);
                return new ViewPlayerCharacter.Response { otherPlayerCharacters = other.Characters.Select(x => x.Data.basicInfo).ToArray(), guildName = other.Player.guildName ?? string.Empty };
            });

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
                            PostReward(account, PostDefine.QuestRewardTextKey, int.Parse(title[i]), int.Parse(title[i + 1]));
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
