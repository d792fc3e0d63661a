// Stands in for the game's servers: the state they keep (accounts, players, characters, goods, items,
// friends, guilds, posts, stage records), in memory for as long as the program runs.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace GameServer
{
    public sealed class Account
    {
        public string SerialCode;
        public ulong AuthenticationNumber;
        public sbyte Relation;
        public string Name;
        public string Session;
        public Player Player;
        public DateTime LastLogin;
        public readonly List<Character> Characters = new List<Character>();
        public readonly HashSet<ulong> Friends = new HashSet<ulong>();
        public readonly HashSet<ulong> FriendRequests = new HashSet<ulong>();
        public readonly List<Post> Posts = new List<Post>();
        public readonly Dictionary<int, ShopBuyCount> ShopBuys = new Dictionary<int, ShopBuyCount>();
        public readonly Dictionary<ulong, DateTime> TrophySent = new Dictionary<ulong, DateTime>();
        public readonly HashSet<DateTime> AttendanceDays = new HashSet<DateTime>();
        public bool AttendanceRewardOpen;
        public readonly HashSet<string> UsedCoupons = new HashSet<string>();
        public DateTime ContinueRewardDay;
        public readonly HashSet<ulong> GuildRequests = new HashSet<ulong>(); // the guilds the player asked to join
        public readonly GuildWarMember GuildWar = new GuildWarMember();
    }

    public sealed class Character
    {
        public PlayerCharacter Data;
        public readonly List<EquipmentItem> Items = new List<EquipmentItem>();
        public readonly Dictionary<int, StageNormal> NormalStages = new Dictionary<int, StageNormal>();
        public readonly Dictionary<sbyte, StageNormalActRecord> NormalActs = new Dictionary<sbyte, StageNormalActRecord>(); // by act
        public readonly Dictionary<int, StageElite> EliteStages = new Dictionary<int, StageElite>();
        public readonly Dictionary<sbyte, StageEliteActRecord> EliteActs = new Dictionary<sbyte, StageEliteActRecord>();
        public readonly Dictionary<int, StageWeekly> WeeklyStages = new Dictionary<int, StageWeekly>();
        public readonly PlayCount Weekly = new PlayCount();
        public readonly Dictionary<int, StageRift> RiftStages = new Dictionary<int, StageRift>(); // by grade
        public readonly PlayCount Rift = new PlayCount();
        public readonly Dictionary<int, StageTranscendence> TranscendenceStages = new Dictionary<int, StageTranscendence>(); // by grade
        public int GuardianStoneUpgrades; // the guardian stone upgrades a won transcendence leaves
        public readonly PlayCount GuardianRaid = new PlayCount();
        public int GuardianRaidRevives; // in the raid entered
        public readonly Dictionary<int, Mission> Missions = new Dictionary<int, Mission>();
        public readonly Dictionary<int, DateTime> MissionsCompleted = new Dictionary<int, DateTime>();
        // Goods other than those of WorthCore and Player (tickets, stones...), by worth code (eEquipType).
        public readonly Dictionary<int, int> Worthes = new Dictionary<int, int>();
        public readonly List<Skill> Skills = new List<Skill>();
        public readonly List<Servant> Servants = new List<Servant>();
        public readonly HashSet<sbyte> ServantRewards = new HashSet<sbyte>(); // the summon grades whose collection reward is claimed
        public readonly List<GuardianStone> GuardianStones = new List<GuardianStone>();
        public readonly List<AvatarItem> AvatarItems = new List<AvatarItem>();
        public readonly List<Achievement> Achievements = new List<Achievement>();
        public readonly HashSet<int> Tutorials = new HashSet<int>();
        public readonly HashSet<int> Stories = new HashSet<int>(); // the StoryCutscene codes the character has seen to their end
        public Quest LastQuest;
        public int EnteredStageCode;
        public int FriendCalls; // friends called into stages
        public ulong EnteredStageAuth;
        public ulong Id { get { return Data.basicInfo.characterId; } }
    }

    public sealed class World
    {
        // What a new player and a new character start with (the game-data tables of the client ship
        // empty, so the stand-in keeps its own starting purse).
        public const int StartGold = 10000, StartGems = 1000, StartAdmission = 20, StartEssence = 100, EssenceCode = 150000101;
        // A new character's equipment, worn (the client's PlayerDataGenerator.MakeBaseEquipItem): for class c of 0..3 the
        // items 15g kkk 001 of group g = 1 + c (class 3 shares group 3), one a slot kkk -> equip type. Its essence is the
        // stand-in's own starting purse.
        static readonly int[][] BaseEquipment = { new[] { 101, (int)eEquipType.Weapon }, new[] { 102, (int)eEquipType.Body }, new[] { 103, (int)eEquipType.Head },
            new[] { 106, (int)eEquipType.Shoes }, new[] { 105, (int)eEquipType.Glove }, new[] { 107, (int)eEquipType.Pants } };

        public readonly object Lock = new object();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<ulong, Guild> Guilds = new Dictionary<ulong, Guild>();
        public readonly List<object> Logs = new List<object>();
        public readonly Dictionary<string, WelraRel.OccupationRecord[]> OccupationRecords = new Dictionary<string, WelraRel.OccupationRecord[]>(); // by nickname, a record a team type
        public readonly Dictionary<string, int[]> OccupationRanks = new Dictionary<string, int[]>(); // by nickname, the last war's ranks in damage, kills and zone kept
        public readonly Dictionary<string, int[]> PvpLastWeek = new Dictionary<string, int[]>(); // last week's PvP rank and grade by nickname; a claimed reward taken out
        // The stand-in's clock: the time now, moved on by what a test sets (a week passed, for the weekly PvP ranking).
        public static TimeSpan Later;
        public static DateTime Now { get { return DateTime.Now + Later; } }
        readonly Random random = new Random();
        ulong nextId = 1000;

        public ulong NextId() { return ++nextId; }

        public ulong NewAuthenticationNumber()
        {
            var bytes = new byte[8];
            ulong n;
            do { random.NextBytes(bytes); n = BitConverter.ToUInt64(bytes, 0) >> 1; }
            while (n == 0 || Accounts.Any(a => a.AuthenticationNumber == n));
            return n;
        }

        public string NewToken(int length)
        {
            const string digits = "0123456789ABCDEF";
            var chars = new char[length];
            for (int i = 0; i < length; i++) chars[i] = digits[random.Next(digits.Length)];
            return new string(chars);
        }

        public Account ByAuth(ulong number) { return Accounts.FirstOrDefault(a => a.AuthenticationNumber == number); }
        public Account ByUser(ulong userId) { return Accounts.FirstOrDefault(a => a.Player.userId == userId); }
        public Account ByNickname(string name) { return string.IsNullOrEmpty(name) ? null : Accounts.FirstOrDefault(a => a.Player.nickname == name); }

        // A guest account is found by its serial code (the client keeps it as the account name).
        public Account ByRelation(sbyte relation, string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            return Accounts.FirstOrDefault(a => (a.Relation == relation && a.Name == name) || a.SerialCode == name);
        }

        public Account CreateAccount(sbyte relation, string name)
        {
            var account = new Account { Relation = relation, SerialCode = NewToken(16), AuthenticationNumber = NewAuthenticationNumber() };
            account.Name = string.IsNullOrEmpty(name) ? account.SerialCode : name;
            ulong userId = NextId();
            account.Player = new Player { userId = userId, nickname = string.Empty, moneyGameCash = StartGems, enableToChangeNickname = true, guardianLevel = 1 }; // no nickname: the player types it
            Accounts.Add(account);
            return account;
        }

        public Character CreateCharacter(Account account, sbyte characterClass)
        {
            var basic = new PlayerCharacter.Basic { characterId = NextId(), characterClass = characterClass, level = 1, title = string.Empty,
                equippedItems = new EquipmentItem[0], equippedAvatarItems = new AvatarItem[0], activeSkills = new Skill[0], passiveSkills = new Skill[0],
                guardianPassiveSkills = new Skill[0], equippedGuardianStones = new GuardianStone[0], equippedServants = new Servant[0] };
            var character = new Character { Data = new PlayerCharacter(basic, new PlayerCharacter.Detail(), new PlayerCharacter.WorthCore { moneyGamePlay = StartGold, admission = StartAdmission, admissionRechargeDateTime = DateTime.Now }, new StageRecord()) };
            if (characterClass >= 0 && characterClass <= 3)
                basic.equippedItems = BaseEquipment.Select(e => new EquipmentItem { itemId = NextId(), itemCode = (151 + Math.Min((int)characterClass, 2)) * 1000000 + e[0] * 1000 + 1, equipType = (sbyte)e[1], amount = 1,
                    fixedOptions = new ItemOption[0], randomOptions = new ItemOption[0], runestoneOptions = new ItemOption[0], optionChangeNominates = new ItemOption[0] }).ToArray();
            character.Worthes[EssenceCode] = StartEssence;
            // Its class's active skills (the Skill table's non-basic ones of the Character table's code, as PlayerDataGenerator.MakeDefaultSkills
            // lists them) at level 1, the level a skill reset gives them back (CharacterInfo.SetSkillLevelInitialize), which costs no point.
            var code = Table("Character").Values.Where(c => c[5] == characterClass.ToString()).Select(c => c[0]).FirstOrDefault();
            character.Skills.AddRange(Table("Skill").Values.Where(s => s[4] == code && !bool.Parse(s[15])).Select(s => new Skill { skillCode = int.Parse(s[0]), level = 1 }));
            basic.activeSkills = character.Skills.ToArray();
            // The guardian skills (SKillType's GuardianPassive rows, of every class) listed with it unlearnt, at level 0.
            basic.guardianPassiveSkills = Table("SKillType").Values.Where(t => t[1] == "GuardianPassive").Select(t => new Skill { skillCode = int.Parse(t[0]) }).ToArray();
            account.Characters.Add(character);
            if (account.Player.representativeCharacterId == 0) account.Player.representativeCharacterId = character.Id;
            return character;
        }

        // Rows of a game-data table source (tables/<name>.scsv beside the program), keyed by the given column.
        public static Dictionary<int, string[]> Table(string name, int key = 0)
        {
            string file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tables", name + ".scsv");
            return System.IO.File.ReadAllLines(file).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')).ToDictionary(c => int.Parse(c[key]));
        }

        public PlayerCache Cache(Account account)
        {
            var p = account.Player;
            var last = account.Characters.FirstOrDefault(c => c.Id == p.lastPlayedCharacter) ?? account.Characters.FirstOrDefault();
            var rep = account.Characters.FirstOrDefault(c => c.Id == p.representativeCharacterId) ?? last;
            return new PlayerCache { userId = p.userId, nickname = p.nickname, guardianLevel = p.guardianLevel, lastLoginDatetime = account.LastLogin,
                lastPlayedCharacterId = last?.Id ?? 0, characterLevel = last?.Data.basicInfo.level ?? 0, characterClass = last?.Data.basicInfo.characterClass ?? -1,
                representativeCharacterId = rep?.Id ?? 0, representativeCharacterLevel = rep?.Data.basicInfo.level ?? 0,
                representativeCharacterClass = rep?.Data.basicInfo.characterClass ?? -1, representativeCharacterCombatPower = rep?.Data.basicInfo.combatPower ?? 0,
                guild = p.guildId, guildName = p.guildName, guildMembership = p.guildMembership, guildAttendanceDateTime = p.guildAttendanceDateTime };
        }
    }
}
