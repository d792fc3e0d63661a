// Stands in for the game's servers: the game server's protocols (player data, characters, lobby, goods,
// items, stages, friends, posts, missions). Prices, costs and rewards follow the client's game-data tables; what they
// hold no rule for (an item without its row, a stage's grade) follows the small rules written here.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Stage = PelveBex.EvilOfDarkness.Define.Stage;

namespace GameServer
{
    public sealed partial class Handlers
    {
        const int FriendCountMax = 50, FriendRecommendMax = 100;
        static int EnhanceCost(int level) { return 100 * (level + 1); }

        void AddGame()
        {
            On<PelveBex.EvilOfDarkness.Protocol.Ping.Ping.Request>(eProtocolCode.Ping, (c, r) => new PelveBex.EvilOfDarkness.Protocol.Ping.Ping.Response(r.ping));

            // A player without characters gets no list (the character window then opens the creation of the first slot).
            On<GetPlayerData.Request>(GetPlayerData.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                c.KeepNulls = true;
                return new GetPlayerData.Response(account.Player, account.Characters.Count == 0 ? null : account.Characters.Select(x => x.Data).ToArray());
            });

            // The character window selects a slot by class; a class without a character yet gets a new one.
            On<SelectPlayerCharacter.Request>(SelectPlayerCharacter.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = account.Characters.FirstOrDefault(x => x.Id == r.characterId && r.characterId != 0)
                    ?? account.Characters.FirstOrDefault(x => x.Data.basicInfo.characterClass == r.characterClass);
                if (character == null)
                {
                    if (!PelveBex.EvilOfDarkness.Define.Character.IsValidClass((eCharacterClass)r.characterClass)) throw new Fail(Results.CharacterNotFound);
                    character = world.CreateCharacter(account, r.characterClass);
                    c.Note = "created character " + character.Id;
                }
                account.Player.lastPlayedCharacter = character.Id;
                return new SelectPlayerCharacter.Response { myCharacter = character.Data, itemInventory = character.Items.Concat(character.Data.basicInfo.equippedItems).ToArray(), missions = character.Missions.Values.ToArray(),
                    materials = character.Worthes.Select(w => new Material(new Worth(w.Key, w.Value))).ToArray(), remainCallFriendCount = FriendCallsLeft(character),
                    stories = character.Stories.Select(s => new Story { storyCode = s }).ToArray() };
            });

            // The first lobby entry of a day counts as attendance and opens that day's reward.
            On<EnterLobby.Request>(EnterLobby.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                bool first = account.AttendanceDays.Add(DateTime.Now.Date);
                if (first) { account.AttendanceRewardOpen = true; account.Player.deletableFriendCount = FriendDeletesPerDay; }
                var p = account.Player;
                return SpecialAttendance(account, first, new EnterLobby.Response { attendanceRecords = Attendance(account), currentBoughtPremiumPackage = p.currentBoughtPremiumPackage,
                    remainMonthlyRewardCount = p.remainMonthlyRewardCount, deletableFriendCount = p.deletableFriendCount });
            });

            // The book opened takes the monthly attendance's open reward of the day, posted.
            On<OpenAttendanceRecord.Request>(OpenAttendanceRecord.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var records = Attendance(account);
                var monthly = records[0];
                var reward = monthly.isExistReward ? AttendanceReward(eAttendanceType.Monthly, monthly.attendanceCount) : null;
                if (reward != null) PostReward(account, PostDefine.AttendanceRewardTextKey, int.Parse(reward[4]), int.Parse(reward[5]));
                account.AttendanceRewardOpen = false;
                return new OpenAttendanceRecord.Response { attendanceRecords = records };
            });

            On<GetShopBuyCounts.Request>(GetShopBuyCounts.ProtocolCode, (c, r) => new GetShopBuyCounts.Response { shopBuyCounts = Session(c, r).ShopBuys.Values.ToArray() });

            // Log records (sent by the servers to the log server) are kept in memory.
            foreach (var info in registry.All.Where(i => typeof(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolLogRequest).IsAssignableFrom(i.Request)))
                table[info.Code] = c => { world.Logs.Add(c.Request); c.Note = "logged"; return null; };

            On<ChangeRepresentativeCharacter.Request>(ChangeRepresentativeCharacter.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                account.Player.representativeCharacterId = CharacterOf(account, r.changeCharacterId).Id;
                return new ChangeRepresentativeCharacter.Response { representativeCharacterId = account.Player.representativeCharacterId };
            });

            On<ChangeNickname.Request>(ChangeNickname.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                if (string.IsNullOrWhiteSpace(r.nickname)) throw new Fail(Results.BadParameter);
                var other = world.ByNickname(r.nickname);
                if (other != null && other != account) throw new Fail(Results.GuildNameTaken); // the servers' one code for a name held (the name window's 1106)
                account.Player.nickname = r.nickname;
                return new ChangeNickname.Response { nickname = r.nickname };
            });

            On<GetCurrentServerDatetime.Request>(GetCurrentServerDatetime.ProtocolCode, (c, r) => { Session(c, r); return new GetCurrentServerDatetime.Response(DateTime.Now); });

            On<CheckPlayingStates.Request>(CheckPlayingStates.ProtocolCode, (c, r) =>
            {
                var w = CharacterOf(c, r).Data.worthCore;
                return new CheckPlayingStates.Response { admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            On<GetItemInventory.Request>(GetItemInventory.ProtocolCode, (c, r) => new GetItemInventory.Response { items = CharacterOf(c, r).Items.ToArray() });


            AddGoods();
            AddStages();
            AddSocial();
        }

        void AddGoods()
        {
            // Purchases through the app store carry a receipt that only the store can confirm: answered unpaid.
            On<BuyGem.Request>(BuyGem.ProtocolCode, (c, r) => Unpaid(c, r));
            On<BuyPackage.Request>(BuyPackage.ProtocolCode, (c, r) => Unpaid(c, r));
            On<BuyPremiumPackage.Request>(BuyPremiumPackage.ProtocolCode, (c, r) => Unpaid(c, r));
            On<BuyEventPackage.Request>(BuyEventPackage.ProtocolCode, (c, r) => Unpaid(c, r));
            On<BuyLevelupPackage.Request>(BuyLevelupPackage.ProtocolCode, (c, r) => Unpaid(c, r));
            foreach (var info in registry.All.Where(i => typeof(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolBillingRequest).IsAssignableFrom(i.Request)))
                table[info.Code] = c =>
                {
                    Session(c, ((PelveBex.EvilOfDarkness.Protocol.Common.ProtocolBillingRequest)c.Request).authenticationNumber);
                    c.Note = "store purchase not verified";
                    throw new Fail(Results.PurchaseUnpaid);
                };

            // Enhancement to the requested level (a request at or below the item's level asks one step), paid in gold and
            // essence by the client's rule (EodUIInvenItemUpgradePopup.SetNeedResources) from the item, upgrade and default
            // value tables; an item without a table row pays the stand-in's own price.
            On<EnhanceItem.Request>(EnhanceItem.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var item = character.Items.Concat(character.Data.basicInfo.equippedItems ?? new EquipmentItem[0]).FirstOrDefault(x => x.itemId == r.itemId);
                if (item == null) throw new Fail(Results.ItemNotFound);
                int target = Math.Max(r.enhanceLevel, item.enhanceLevel + 1), gold = 0, essence = 0;
                string[] row;
                if (World.Table("Item").TryGetValue(item.itemCode, out row))
                {
                    if (target > int.Parse(row[18])) throw new Fail((int)eResultCode.RESULT_ERROR_ENHANCE_ITEM_ALREADY_ENHANCED);
                    int grade = int.Parse(row[8]), value = int.Parse(row[25]);
                    float df = float.Parse(World.Table("DefaultValue")[1014001][1], System.Globalization.CultureInfo.InvariantCulture);
                    var upgrades = World.Table("ItemUpgrade", 1);
                    for (int i = item.enhanceLevel; i < target; ++i)
                    {
                        int alpha = 5;
                        for (int j = 1; j < grade; ++j) alpha = (alpha + (int)(alpha * df)) * ((j + 1) / 7 + 1);
                        essence += i > 0 ? (int)(alpha + alpha * 0.01f) + i : alpha;
                        gold += int.Parse(upgrades[i + 1][7]) * (int)((float)Math.Pow(grade, 1.25f) * (value * 1.25f));
                    }
                }
                else for (int i = item.enhanceLevel; i < target; ++i) gold += EnhanceCost(i);
                int held;
                character.Worthes.TryGetValue(World.EssenceCode, out held);
                if (character.Data.worthCore.moneyGamePlay < gold || held < essence) throw new Fail(Results.NotEnoughMoney);
                character.Data.worthCore.moneyGamePlay -= gold;
                if (essence > 0) character.Worthes[World.EssenceCode] = held - essence;
                item.enhanceLevel = target;
                c.Note = "item " + item.itemId + " +" + item.enhanceLevel + ", gold " + character.Data.worthCore.moneyGamePlay;
                return new EnhanceItem.Response { itemId = item.itemId, enhanceLevel = item.enhanceLevel, paidMoneyGamePlay = gold, paidEssense = essence };
            });
        }

        // The cost taken from the character's admissions, recharged first as the lobby's counter recharges them (the level's
        // PlayerLevelExperience row: keyGift, column 6, every keyRegenTime seconds, column 5, up to keySave, column 4); taken from a
        // full count, the next recharge counts from then.
        static void TakeAdmission(Character character, int cost)
        {
            var w = character.Data.worthCore;
            var row = World.Table("PlayerLevelExperience")[character.Data.basicInfo.level];
            int max = int.Parse(row[4]), regen = int.Parse(row[5]);
            for (; w.admission < max && DateTime.Now >= w.admissionRechargeDateTime.AddSeconds(regen); w.admissionRechargeDateTime = w.admissionRechargeDateTime.AddSeconds(regen))
                w.admission = Math.Min(max, w.admission + int.Parse(row[6]));
            if (w.admission < cost) throw new Fail(Results.NotEnoughAdmission);
            if (w.admission >= max) w.admissionRechargeDateTime = DateTime.Now;
            w.admission -= cost;
        }

        // Entering a stage (its Stage row) takes the row's entry cost (entryCostAmount, column 23, as the stage information window
        // shows it) from the admission and hands out the number its result must bring back.
        ulong EnterStage(Character character, int stageCode)
        {
            TakeAdmission(character, int.Parse(StageRow("Stage", stageCode)[23]));
            character.EnteredStageCode = stageCode;
            return character.EnteredStageAuth = world.NextId();
        }

        // A won stage is recorded with a grade by its time: 3 stars within a minute, 2 within two. A stage code is
        // act * 100 + its number in the act, as the Stage rows' codes are.
        static sbyte FinishStage(Call call, Character character, Dictionary<int, StageNormal> records, int stageCode, ulong stageAuthNumber, sbyte result, int playSeconds)
        {
            if (stageCode != character.EnteredStageCode || stageAuthNumber != character.EnteredStageAuth || stageAuthNumber == 0) throw new Fail(Results.InvalidStage);
            character.EnteredStageAuth = 0;
            if (result != (sbyte)Stage.eResult.Win) return 0;
            sbyte grade = (sbyte)(playSeconds <= 60 ? 3 : playSeconds <= 120 ? 2 : 1);
            StageNormal record;
            if (!records.TryGetValue(stageCode, out record)) records[stageCode] = record = new StageNormal { actNumber = (sbyte)(stageCode / 100), stageNumberInAct = (sbyte)(stageCode % 100), topSecond = int.MaxValue };
            record.clearGrade = Math.Max(record.clearGrade, grade);
            record.topSecond = Math.Min(record.topSecond, playSeconds);
            record.stageAuthNumber = stageAuthNumber;
            call.Note = "stage " + stageCode + " cleared, grade " + grade;
            return grade;
        }

        static AttendanceRecord[] Attendance(Account account)
        {
            return new[] { MonthlyAttendance(account), ContinueAttendance(account) };
        }

        object Unpaid(Call call, PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest request)
        {
            Session(call, request);
            call.Note = "store purchase not verified";
            throw new Fail(Results.PurchaseUnpaid);
        }

        void AddStages()
        {
            On<EnterStageNormal.Request>(EnterStageNormal.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var w = character.Data.worthCore;
                return new EnterStageNormal.Response { stageCode = r.stageCode, stageAuthNumber = EnterStage(character, r.stageCode), admission = w.admission,
                    admissionRechargeDateTime = w.admissionRechargeDateTime, autoUsingSequalceSkill = r.autoUsingSequalceSkill };
            });

            On<StageResultNormal.Request>(StageResultNormal.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                sbyte grade = FinishStage(c, character, character.NormalStages, r.stageCode, r.stageAuthNumber, r.stageResult, r.playSeconds);
                var w = character.Data.worthCore;
                var answer = new StageResultNormal.Response { resultType = r.stageResult, clearGrade = grade, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
                if (grade > 0) RewardStage(Session(c, r), character, r.stageCode, answer);
                return answer;
            });

            On<GetStageNormalAccomplishmentsInAct.Request>(GetStageNormalAccomplishmentsInAct.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var records = character.NormalStages.Values.Where(s => s.actNumber == r.actNumber).ToArray();
                return new GetStageNormalAccomplishmentsInAct.Response { accomplishments = records, sumOfStageNormalClearGrades = records.Sum(s => s.clearGrade),
                    sumOfStageEliteClearGrades = character.EliteStages.Values.Where(s => s.actNumber == r.actNumber).Sum(s => s.clearGrade),
                    actRecordNormal = NormalAct(character, r.actNumber), actRecordElite = new StageEliteActRecord { actNumber = r.actNumber } };
            });

            On<GetStageRecord.Request>(GetStageRecord.ProtocolCode, (c, r) => new GetStageRecord.Response { record = CharacterOf(c, r).Data.stageRecord });
        }

        void AddSocial()
        {
            On<RequestFriend.Request>(RequestFriend.ProtocolCode, (c, r) => AskFriend(c, r, world.ByUser(r.requestFriendUserId), new RequestFriend.Response()));
            On<RequestFriendByNickname.Request>(RequestFriendByNickname.ProtocolCode, (c, r) => AskFriend(c, r, world.ByNickname(r.nickname), new RequestFriendByNickname.Response()));

            On<GetRequestFriends.Request>(GetRequestFriends.ProtocolCode, (c, r) =>
                new GetRequestFriends.Response { requestFriends = Session(c, r).FriendRequests.Select(world.ByUser).Where(a => a != null).Select(world.Cache).ToArray() });

            On<AcceptFriend.Request>(AcceptFriend.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var other = world.ByUser(r.friendUserId);
                if (other == null || !account.FriendRequests.Remove(r.friendUserId)) throw new Fail(Results.BadParameter);
                if (account.Friends.Count >= FriendCountMax || other.Friends.Count >= FriendCountMax) throw new Fail(Results.FriendsFull);
                account.Friends.Add(other.Player.userId);
                other.Friends.Add(account.Player.userId);
                return new AcceptFriend.Response();
            });

            On<RefuseFriend.Request>(RefuseFriend.ProtocolCode, (c, r) =>
            {
                if (!Session(c, r).FriendRequests.Remove(r.friendUserId)) throw new Fail(Results.BadParameter);
                return new RefuseFriend.Response();
            });

            On<GetFriends.Request>(GetFriends.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                return new GetFriends.Response(account.Friends.Select(world.ByUser).Where(a => a != null).Select(a => new Friend { friendUserId = a.Player.userId,
                    trophySendDatatime = account.TrophySent.ContainsKey(a.Player.userId) ? account.TrophySent[a.Player.userId] : DateTime.MinValue, playerCache = world.Cache(a) }).ToArray());
            });

            On<SearchFriend.Request>(SearchFriend.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var other = world.ByNickname(r.nickname);
                if (other == null) throw new Fail(Results.BadParameter);
                return new SearchFriend.Response { playerCache = world.Cache(other), isAlreadyFriend = account.Friends.Contains(other.Player.userId), isAlreadyRequest = other.FriendRequests.Contains(account.Player.userId) };
            });

            // Players with a character, not the asker, not yet its friends nor asked by it, the last logged in first (at most
            // Friend_RecommendValue's 100).
            On<GetRecommandFriends.Request>(GetRecommandFriends.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                return new GetRecommandFriends.Response { recommandFriends = world.Accounts.Where(a => a != account && a.Characters.Count > 0 && !account.Friends.Contains(a.Player.userId)
                    && !a.FriendRequests.Contains(account.Player.userId)).OrderByDescending(a => a.LastLogin).Take(FriendRecommendMax).Select(world.Cache).ToArray() };
            });

            On<GetPosts.Request>(GetPosts.ProtocolCode, (c, r) => new GetPosts.Response { posts = Session(c, r).Posts.ToArray() });
        }

        object AskFriend(Call call, PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest request, Account other, object response)
        {
            var account = Session(call, request);
            if (other == null || other == account || account.Friends.Contains(other.Player.userId)) throw new Fail(Results.BadParameter);
            other.FriendRequests.Add(account.Player.userId);
            return response;
        }
    }
}
