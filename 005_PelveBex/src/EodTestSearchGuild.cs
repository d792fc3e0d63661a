/*
 * Drives a guild search scenario against the game server. It creates makeGuildCount guild-master
 * accounts and guilds, plus a set of member accounts per guild, and has each member request to
 * join its guild. Member 0 then logs back in to run SearchGuild and GetRecommendGuilds. Awake
 * builds the UserData and GuildData arrays and sizes one event array per request type;
 * RegisterEventHandlers then creates the event objects and appends them to networkEventHandlers in
 * the order the scenario needs. Each event carries an index: its preTransfer callback reads the
 * matching stored data to fill the request, and its postComplete callback writes the response
 * back, so later requests depend on earlier responses.
 */
using System;
using UnityEngine;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.BanishGuildMember;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds;

/// <summary>
/// Test scenario on top of EodTestBase. It fills the base class's networkEventHandlers list and
/// leaves the running of that list to the base DoTest.
/// </summary>
public class EodTestSearchGuild : EodTestBase
{
    // - AppleMaster0 데이터 생성 프로시져
    //   - NetADDCreateAccount0 요청/응답
    //   - NetADDLoginUserByInput0 요청/응답
    //   - NetADDChangeNickname0 요청/응답
    //   - NetADDGetPlayerData0 요청/응답
    //   - NetADDSelectPlayerCharacter0 요청/응답
    //   - NetADDCheatSetupCharacterLevel0 요청/응답
    public UserData guildMasterTemplate;
    /// <summary>
    /// One entry per guild, built in Awake from guildMasterTemplate. Position i is both the
    /// master's event index and the index of the guild in guilds that this master creates.
    /// </summary>
    private UserData[] guildMasters;
    /// <summary>
    /// Each of these arrays has makeGuildCount slots, one per master, so slot i pairs with
    /// guildMasters[i]. They stay null when guildMasterTemplate is null after Awake.
    /// </summary>
    private NetworkEventCreateAccount[] netEventCreateAccountUserGuildMasters;
    private NetworkEventLoginUserByInput[] netEventLoginByInputGuildMasters;
    private NetworkEventChangeNickname[] netEventChangeNicknameGuildMasters;
    private NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMasters;
    private NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMasters;
    private NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMasters;
    /// <summary>
    /// Logout events for the masters. Each one is added to the handler list twice: once after the
    /// character setup and once at the end of the guild steps.
    /// </summary>
    private NetworkEventLogout[] netEventLogoutMasters;

    // - Apple0Member0 데이터 생성 프로시져
    //   - NetADDCreateAccount0 요청/응답
    //   - NetADDLoginUserByInput0 요청/응답
    //   - NetADDChangeNickname0 요청/응답
    //   - NetADDGetPlayerData0 요청/응답
    //   - NetADDSelectPlayerCharacter0 요청/응답
    //   - NetADDCheatSetupCharacterLevel0 요청/응답
    public UserData[] guildMemberTemplates;
    /// <summary>
    /// Flat array of every member across all guilds, laid out guild by guild. Its length is
    /// guildMemberTemplates.Length × makeGuildCount, which is 100 with the default 2 templates and
    /// 50 guilds.
    /// </summary>
    private UserData[] guildMembers;
    /// <summary>
    /// These arrays share the length and flat layout of guildMembers, so slot k belongs to
    /// guildMembers[k].
    /// </summary>
    private NetworkEventCreateAccount[] netEventCreateAccountUserGuildMembers;
    private NetworkEventLoginUserByInput[] netEventLoginByInputGuildMembers;
    private NetworkEventChangeNickname[] netEventChangeNicknameGuildMembers;
    private NetworkEventGetPlayerData[] netEventGetPlayerDataGuildMembers;
    private NetworkEventSelectPlayerCharacter[] netEventSelectPlayerCharacterGuildMembers;
    private NetworkEventCheatSetupCharacterLevel[] netEventSetupCharacterLevelGuildMembers;
    private NetworkEventLogout[] netEventLogoutMembers;

    // - 이벤트 핸들러에 들어가서 TransferData에 들어갈 값을 참조할 Guild Data 준비
    //   - makeGuildCount
    //   - memberCountPerGuild
    public Int32 makeGuildCount = 50;
    /// <summary>
    /// Used only when guildMemberTemplates is null in Awake, where it sets how many templates are
    /// made. Once a template array exists, its length sets the members per guild instead.
    /// </summary>
    public Int32 memberCountPerGuild = 2;
    /// <summary>
    /// Its guildName is the prefix of every generated guild name and is also the text sent by the
    /// search request.
    /// </summary>
    public GuildData guildTemplate;
    /// <summary>
    /// Local record of each guild, indexed by guild number. CreateGuild and GetGuild responses fill
    /// in guildId, and join requests read that guildId.
    /// </summary>
    private GuildData[] guilds;

    // - 길마 계정에 대해서
    //   - NetworkEventCreateGuild
    //   - NetworkEventGetGuild
    private NetworkEventCreateGuild[] netEventCreateGuilds;
    private NetworkEventGetGuild[] netEventGetGuilds;
    private NetworkEventBanishGuildMember[] netEventBanishGuildMembers;
    /// <summary>
    /// Allocated in Awake but not filled in by any method in this class.
    /// </summary>
    private NetworkEventChangeEnableToJoinGuild[] netEventEnableToJoinGuilds;

    // 맴버
    //   - 각 맴버들이 먼저 로그인하여 player, playerCharacters, selectedCharacter 데이터 획득함
    //   - 각각 가입신청
    private NetworkEventRequestJoinGuild[] netEventRequestJoinGuilds;


    // - GetGuild로 서치
    // - GetRecommendGuilds로 리스트업
    private NetworkEventSearchGuild netEventSearchGuild;
    private NetworkEventGetRecommendGuilds netEventRecommendGuilds;
    /// <summary>
    /// Holds the same object as guildMembers[0], so the member-0 callbacks that update
    /// guildMembers[0] also keep the search credentials current.
    /// </summary>
    private UserData searchUser;


    #region MonoBehaviour
    /// <summary>
    /// Builds all test data before any handler is registered. Account names, nicknames and guild
    /// names get the guild number appended so that each one is distinct.
    /// </summary>
    protected override void Awake()
    {
        // The default account name and nickname are applied only when the template itself is
        // missing. A template that is supplied with an empty account keeps its empty fields.
        if (guildMasterTemplate == null)
        {
            guildMasterTemplate = new UserData();

            if (String.IsNullOrEmpty(guildMasterTemplate.account.account))
            {
                guildMasterTemplate.account.account = "AppleMaster";
            }
            if (String.IsNullOrEmpty(guildMasterTemplate.account.nickname))
            {
                guildMasterTemplate.account.nickname = "길마야놀자";
            }
        }

        // Master 3, for example, gets account "AppleMaster3" and the template nickname with 3
        // appended.
        if (guildMasterTemplate != null)
        {
            guildMasters = new UserData[makeGuildCount];
            for (Int32 indexOfGuildMaster = 0; indexOfGuildMaster < guildMasters.Length; indexOfGuildMaster++)
            {
                String account = guildMasterTemplate.account.account + indexOfGuildMaster;
                String nickname = guildMasterTemplate.account.nickname + indexOfGuildMaster;

                AccountData accountData = new AccountData(account, nickname);
                // Every master starts with the template's selectedCharacterSlot. The
                // SelectPlayerCharacter pre-transfer later uses that slot to index
                // playerCharacters.
                PlayerData playerData = new PlayerData(guildMasterTemplate.player.selectedCharacterSlot);
                guildMasters[indexOfGuildMaster] = new UserData(accountData, playerData);
            }

            // Sized by makeGuildCount, not by guildMasters.Length, although both hold the same
            // value here.
            netEventCreateAccountUserGuildMasters = new NetworkEventCreateAccount[makeGuildCount];
            netEventLoginByInputGuildMasters = new NetworkEventLoginUserByInput[makeGuildCount];
            netEventChangeNicknameGuildMasters = new NetworkEventChangeNickname[makeGuildCount];
            netEventGetPlayerDataGuildMasters = new NetworkEventGetPlayerData[makeGuildCount];
            netEventSelectPlayerCharacterGuildMasters = new NetworkEventSelectPlayerCharacter[makeGuildCount];
            netEventSetupCharacterLevelGuildMasters = new NetworkEventCheatSetupCharacterLevel[makeGuildCount];
            netEventLogoutMasters = new NetworkEventLogout[makeGuildCount];
        }


        // Missing templates are created as new entries, while templates that already exist keep
        // any account or nickname they have. Template 1 defaults to account "Apple1Member".
        if (guildMemberTemplates == null)
        {
            guildMemberTemplates = new UserData[memberCountPerGuild];
            for (Int32 indexOfTemplate = 0; indexOfTemplate < guildMemberTemplates.Length; indexOfTemplate++)
            {
                UserData member = guildMemberTemplates[indexOfTemplate];
                if (member == null)
                {
                    member = new UserData();
                    guildMemberTemplates[indexOfTemplate] = member;
                }

                if (String.IsNullOrEmpty(member.account.account))
                {
                    member.account.account = "Apple" + indexOfTemplate + "Member";
                }
                if (String.IsNullOrEmpty(member.account.nickname))
                {
                    member.account.nickname = "지나가던" + indexOfTemplate + "선비";
                }
            }
        }

        // With an empty template array this block is skipped and guildMembers stays null. The
        // member procedures then return early, and RegisterEventHandlers skips the search as
        // well.
        if (guildMemberTemplates.Length > 0)
        {
            // With the default 2 templates and 50 guilds this gives 100 member slots.
            Int32 lengthGuildMember = guildMemberTemplates.Length * makeGuildCount;
            guildMembers = new UserData[lengthGuildMember];
            for (Int32 indexOfGuild = 0;
                 indexOfGuild < makeGuildCount;
                 indexOfGuild++)
            {
                for (Int32 indexOfMember = 0;
                    indexOfMember < guildMemberTemplates.Length;
                    indexOfMember++)

                {

                    // Template 1 in guild 3 produces account "Apple1Member3". The suffix is the
                    // guild number, so accounts are unique across guilds, and the template number
                    // keeps members within a guild unique.
                    String account = guildMemberTemplates[indexOfMember].account.account + indexOfGuild;
                    String nickname = guildMemberTemplates[indexOfMember].account.nickname + indexOfGuild;
                    AccountData accountData = new AccountData(account, nickname);
                    // Members also take their character slot from guildMasterTemplate, so masters
                    // and members start with the same slot.
                    PlayerData playerData = new PlayerData(guildMasterTemplate.player.selectedCharacterSlot);

                    // Flat position = templates × guild + member. For example, with 2 templates,
                    // guild 3's member 1 sits at 2·3+1 = 7. ProcedureToJoinGuilds and
                    // RequestJoinGuildPreTransfer map it back to a guild by dividing by
                    // the template count.
                    Int32 indexOfMembers = guildMemberTemplates.Length * indexOfGuild + indexOfMember;
                    guildMembers[indexOfMembers] = new UserData(accountData, playerData);
                }
            }

            // Event arrays use the same flat index as guildMembers.
            netEventCreateAccountUserGuildMembers = new NetworkEventCreateAccount[lengthGuildMember];
            netEventLoginByInputGuildMembers = new NetworkEventLoginUserByInput[lengthGuildMember];
            netEventChangeNicknameGuildMembers = new NetworkEventChangeNickname[lengthGuildMember];
            netEventGetPlayerDataGuildMembers = new NetworkEventGetPlayerData[lengthGuildMember];
            netEventSelectPlayerCharacterGuildMembers = new NetworkEventSelectPlayerCharacter[lengthGuildMember];
            netEventSetupCharacterLevelGuildMembers = new NetworkEventCheatSetupCharacterLevel[lengthGuildMember];
            netEventLogoutMembers = new NetworkEventLogout[lengthGuildMember];
        }

        // Unlike the master template, the guild name default is applied whenever the name is
        // empty, even when a guild template was supplied.
        if (guildTemplate == null)
        {
            guildTemplate = new GuildData();
        }
        if (String.IsNullOrEmpty(guildTemplate.guildName))
        {
            guildTemplate.guildName = "추노대";
        }


        if (guildTemplate != null)
        {
            guilds = new GuildData[makeGuildCount];
            for (Int32 indexOfGuildMaster = 0; indexOfGuildMaster < guilds.Length; indexOfGuildMaster++)
            {
                // Guild 7 gets guildTemplate.guildName with 7 appended. The guild mark is the same
                // for all guilds, and guildId starts unset until a guild response fills it.
                String name = guildTemplate.guildName + indexOfGuildMaster;
                guilds[indexOfGuildMaster] = new GuildData(name, guildTemplate.guildMarkCode);
            }

            netEventGetGuilds = new NetworkEventGetGuild[makeGuildCount];
            netEventCreateGuilds = new NetworkEventCreateGuild[makeGuildCount];
            netEventBanishGuildMembers = new NetworkEventBanishGuildMember[makeGuildCount];
            netEventEnableToJoinGuilds = new NetworkEventChangeEnableToJoinGuild[makeGuildCount];
            // Join-request events are kept one slot per guild. Each member gets its own event
            // instance, and the guild's slot holds the most recent one.
            netEventRequestJoinGuilds = new NetworkEventRequestJoinGuild[makeGuildCount];
        }
    }

    /// <summary>
    /// Overrides the base Start with an empty body.
    /// </summary>
    protected override void Start()
    {
    }
    #endregion

    #region Test 프로시져
    // Test 시나리오 준비
    private void MakeCharacterGuildMasters()
    {
        // - AppleMaster0 데이터 생성 프로시져
        if (guildMasters == null) return;

        for (Int32 indexOfGuildMaster = 0;
            indexOfGuildMaster < guildMasters.Length;
            indexOfGuildMaster++)
        {
            // - NetADDCreateAccount0 요청/응답
            netEventCreateAccountUserGuildMasters[indexOfGuildMaster] = new NetworkEventCreateAccount(this, indexOfGuildMaster);
            netEventCreateAccountUserGuildMasters[indexOfGuildMaster].preTransfer = CreateAccountUserGuildMasterPreTransfer;
            netEventCreateAccountUserGuildMasters[indexOfGuildMaster].postComplete = CreateAccountUserGuildMasterPostComplete;
            // The order of these Add calls is the order of the requests. For example, nickname
            // change needs the userID and authenticationNumber that account creation stored.
            networkEventHandlers.Add(netEventCreateAccountUserGuildMasters[indexOfGuildMaster]);


            // - NetADDLoginUserByInput0 요청/응답
            netEventLoginByInputGuildMasters[indexOfGuildMaster] = new NetworkEventLoginUserByInput(this, indexOfGuildMaster);
            netEventLoginByInputGuildMasters[indexOfGuildMaster].preTransfer = LoginUserByInputGuildMasterPreTransfer;
            netEventLoginByInputGuildMasters[indexOfGuildMaster].postComplete = LoginUserByInputGuildMasterPostComplete;
            networkEventHandlers.Add(netEventLoginByInputGuildMasters[indexOfGuildMaster]);


            // - NetADDChangeNickname0 요청/응답
            netEventChangeNicknameGuildMasters[indexOfGuildMaster] = new NetworkEventChangeNickname(this, indexOfGuildMaster);
            netEventChangeNicknameGuildMasters[indexOfGuildMaster].preTransfer = ChangeNicknameGuildMasterPreTransfer;
            netEventChangeNicknameGuildMasters[indexOfGuildMaster].postComplete = ChangeNicknameGuildMasterPostComplete;
            networkEventHandlers.Add(netEventChangeNicknameGuildMasters[indexOfGuildMaster]);


            // - NetADDGetPlayerData0 요청/응답
            netEventGetPlayerDataGuildMasters[indexOfGuildMaster] = new NetworkEventGetPlayerData(this, indexOfGuildMaster);
            netEventGetPlayerDataGuildMasters[indexOfGuildMaster].preTransfer = GetPlayerDataGuildMasterPreTransfer;
            netEventGetPlayerDataGuildMasters[indexOfGuildMaster].postComplete = GetPlayerDataGuildMasterPostComplete;
            networkEventHandlers.Add(netEventGetPlayerDataGuildMasters[indexOfGuildMaster]);


            // - NetADDSelectPlayerCharacter0 요청/응답
            netEventSelectPlayerCharacterGuildMasters[indexOfGuildMaster] = new NetworkEventSelectPlayerCharacter(this, indexOfGuildMaster);
            netEventSelectPlayerCharacterGuildMasters[indexOfGuildMaster].preTransfer = SelectPlayerCharacterGuildMasterPreTransfer;
            netEventSelectPlayerCharacterGuildMasters[indexOfGuildMaster].postComplete = SelectPlayerCharacterGuildMasterPostComplete;
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMasters[indexOfGuildMaster]);


            // - NetADDCheatSetupCharacterLevel0 요청/응답
            netEventSetupCharacterLevelGuildMasters[indexOfGuildMaster] = new NetworkEventCheatSetupCharacterLevel(this, indexOfGuildMaster);
            netEventSetupCharacterLevelGuildMasters[indexOfGuildMaster].preTransfer = CheatSetupCharacterLevelGuildMasterPreTransfer;
            netEventSetupCharacterLevelGuildMasters[indexOfGuildMaster].postComplete = CheatSetupCharacterLevelGuildMasterPostComplete;
            networkEventHandlers.Add(netEventSetupCharacterLevelGuildMasters[indexOfGuildMaster]);


            // - NetADDLogout0 요청/응답
            netEventLogoutMasters[indexOfGuildMaster] = new NetworkEventLogout(this, indexOfGuildMaster,
                (eventHandler) => { return false; });
            networkEventHandlers.Add(netEventLogoutMasters[indexOfGuildMaster]);
        }
    }
    /// <summary>
    /// Same setup chain as for the masters, but over the flat member array. The event index here is
    /// the member's flat position, not a guild number.
    /// </summary>
    private void MakeCharacterGuildMembers()
    {
        // - Apple0Member0 데이터 생성 프로시져
        if (guildMembers == null) return;

        for (Int32 indexOfGuildMember = 0;
            indexOfGuildMember < guildMembers.Length;
            indexOfGuildMember++)
        {
            // - NetADDCreateAccount0 요청/응답
            netEventCreateAccountUserGuildMembers[indexOfGuildMember] = new NetworkEventCreateAccount(this, indexOfGuildMember);
            netEventCreateAccountUserGuildMembers[indexOfGuildMember].preTransfer = CreateAccountUserGuildMemberPreTransfer;
            netEventCreateAccountUserGuildMembers[indexOfGuildMember].postComplete = CreateAccountUserGuildMemberPostComplete;
            // The index is assigned again after construction, with the same value the constructor
            // received.
            netEventCreateAccountUserGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventCreateAccountUserGuildMembers[indexOfGuildMember]);


            // - NetADDLoginUserByInput0 요청/응답
            netEventLoginByInputGuildMembers[indexOfGuildMember] = new NetworkEventLoginUserByInput(this, indexOfGuildMember);
            netEventLoginByInputGuildMembers[indexOfGuildMember].preTransfer = LoginUserByInputGuildMemberPreTransfer;
            netEventLoginByInputGuildMembers[indexOfGuildMember].postComplete = LoginUserByInputGuildMemberPostComplete;
            netEventLoginByInputGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventLoginByInputGuildMembers[indexOfGuildMember]);


            // - NetADDChangeNickname0 요청/응답
            netEventChangeNicknameGuildMembers[indexOfGuildMember] = new NetworkEventChangeNickname(this, indexOfGuildMember);
            netEventChangeNicknameGuildMembers[indexOfGuildMember].preTransfer = ChangeNicknameGuildMemberPreTransfer;
            netEventChangeNicknameGuildMembers[indexOfGuildMember].postComplete = ChangeNicknameGuildMemberPostComplete;
            netEventChangeNicknameGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventChangeNicknameGuildMembers[indexOfGuildMember]);


            // - NetADDGetPlayerData0 요청/응답
            netEventGetPlayerDataGuildMembers[indexOfGuildMember] = new NetworkEventGetPlayerData(this, indexOfGuildMember);
            netEventGetPlayerDataGuildMembers[indexOfGuildMember].preTransfer = GetPlayerDataGuildMemberPreTransfer;
            netEventGetPlayerDataGuildMembers[indexOfGuildMember].postComplete = GetPlayerDataGuildMemberPostComplete;
            netEventGetPlayerDataGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[indexOfGuildMember]);


            // - NetADDSelectPlayerCharacter0 요청/응답
            netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember] = new NetworkEventSelectPlayerCharacter(this, indexOfGuildMember);
            netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember].preTransfer = SelectPlayerCharacterGuildMemberPreTransfer;
            netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember].postComplete = SelectPlayerCharacterGuildMemberPostComplete;
            netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember]);


            // - NetADDCheatSetupCharacterLevel0 요청/응답
            netEventSetupCharacterLevelGuildMembers[indexOfGuildMember] = new NetworkEventCheatSetupCharacterLevel(this, indexOfGuildMember);
            netEventSetupCharacterLevelGuildMembers[indexOfGuildMember].preTransfer = CheatSetupCharacterLevelGuildMemberPreTransfer;
            netEventSetupCharacterLevelGuildMembers[indexOfGuildMember].postComplete = CheatSetupCharacterLevelGuildMemberPostComplete;
            netEventSetupCharacterLevelGuildMembers[indexOfGuildMember].index = indexOfGuildMember;
            networkEventHandlers.Add(netEventSetupCharacterLevelGuildMembers[indexOfGuildMember]);


            // - NetADDLogout0 요청/응답
            netEventLogoutMembers[indexOfGuildMember] = new NetworkEventLogout(this, indexOfGuildMember,
                (eventHandler) => { return false; });
            networkEventHandlers.Add(netEventLogoutMembers[indexOfGuildMember]);
        }
    }

    /// <summary>
    /// Second phase for each master: log in again with the account created earlier, reload player
    /// data, reselect the character, then create the guild, read it back, banish a member and log
    /// out.
    /// </summary>
    private void MakeGuilds()
    {
        if (guildMasters == null) return;

        for (Int32 indexOfGuild = 0;
            indexOfGuild < guildMasters.Length;
            indexOfGuild++)
        {
            // Test 케이스 시작에 대하여
            networkEventHandlers.Add(netEventLoginByInputGuildMasters[indexOfGuild]);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMasters[indexOfGuild]);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMasters[indexOfGuild]);


            // 길드 생성
            netEventCreateGuilds[indexOfGuild] = new NetworkEventCreateGuild(this, indexOfGuild);
            netEventCreateGuilds[indexOfGuild].preTransfer = CreateGuildPreTransfer;
            netEventCreateGuilds[indexOfGuild].postComplete = CreateGuildPostComplete;
            networkEventHandlers.Add(netEventCreateGuilds[indexOfGuild]);

            netEventGetGuilds[indexOfGuild] = new NetworkEventGetGuild(this, indexOfGuild);
            netEventGetGuilds[indexOfGuild].preTransfer = GetGuildPreTransfer;
            netEventGetGuilds[indexOfGuild].postComplete = GetGuildPostComplete;
            networkEventHandlers.Add(netEventGetGuilds[indexOfGuild]);


            // 길드원 추방
            netEventBanishGuildMembers[indexOfGuild] = new NetworkEventBanishGuildMember(this, indexOfGuild);
            netEventBanishGuildMembers[indexOfGuild].preTransfer = BanishGuildMemberPreTransfer;
            netEventBanishGuildMembers[indexOfGuild].postComplete = BanishGuildMemberPostComplete;
            networkEventHandlers.Add(netEventBanishGuildMembers[indexOfGuild]);


            // Test 케이스 종료에 대하여
            networkEventHandlers.Add(netEventLogoutMasters[indexOfGuild]);
        }
    }

    /// <summary>
    /// Third phase for each member: log in again, reload player data, reselect the character,
    /// request to join the guild it belongs to, then log out. It is registered after MakeGuilds, so
    /// each guild's guildId has been stored before any join request reads it.
    /// </summary>
    private void ProcedureToJoinGuilds()
    {
        if (guildMembers == null) return;

        for (Int32 indexOfGuildMember = 0;
            indexOfGuildMember < guildMembers.Length;
            indexOfGuildMember++)
        {
            // Test 케이스 시작에 대하여
            networkEventHandlers.Add(netEventLoginByInputGuildMembers[indexOfGuildMember]);
            networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[indexOfGuildMember]);
            networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[indexOfGuildMember]);

            // 길드 가입 여부
            Int32 GuildIndex = indexOfGuildMember / guildMemberTemplates.Length;
            // Each member gets its own event carrying its flat member index. The guild's slot
            // keeps the most recent one.
            if (netEventRequestJoinGuilds[GuildIndex] == null
                || netEventRequestJoinGuilds[GuildIndex].index != indexOfGuildMember)
            {
                netEventRequestJoinGuilds[GuildIndex] = new NetworkEventRequestJoinGuild(this, indexOfGuildMember);
                netEventRequestJoinGuilds[GuildIndex].preTransfer = RequestJoinGuildPreTransfer;
                netEventRequestJoinGuilds[GuildIndex].postComplete = RequestJoinGuildPostComplete;
            }
            // Add stores the instance that is current at this moment. When a later member replaces
            // the guild's slot, the earlier instance stays in the list.
            networkEventHandlers.Add(netEventRequestJoinGuilds[GuildIndex]);


            // Test 케이스 종료에 대하여
            networkEventHandlers.Add(netEventLogoutMembers[indexOfGuildMember]);
        }
    }
    #endregion

    #region Test 프로시져
    /// <summary>
    /// Order matters: accounts for all masters, then all members, then guild creation, then join
    /// requests. Last come the search requests, made by member 0 after it logs back in.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // Each of the four builders returns early on its own when its data arrays are null.
        MakeCharacterGuildMasters();
        MakeCharacterGuildMembers();
        MakeGuilds();
        ProcedureToJoinGuilds();
        if (guildMembers == null) return;
        // 길드 검색 유저는 멤버 0번
        searchUser = guildMembers[0];
        // Member 0 was logged out at the end of its join step, so its login, player data and
        // character selection are queued again. This refreshes the credentials that searchUser
        // shares.
        networkEventHandlers.Add(netEventLoginByInputGuildMembers[0]);
        networkEventHandlers.Add(netEventGetPlayerDataGuildMembers[0]);
        networkEventHandlers.Add(netEventSelectPlayerCharacterGuildMembers[0]);


        // 길드 검색
        netEventSearchGuild = new NetworkEventSearchGuild(this);
        netEventSearchGuild.preTransfer = SearchGuildPreTransfer;
        netEventSearchGuild.postComplete = SearchGuildPostComplete;
        networkEventHandlers.Add(netEventSearchGuild);

        netEventRecommendGuilds = new NetworkEventGetRecommendGuilds(this);
        netEventRecommendGuilds.preTransfer = GetRecommendGuildsPreTransfer;
        netEventRecommendGuilds.postComplete = GetRecommendGuildsPostComplete;
        networkEventHandlers.Add(netEventRecommendGuilds);
    }

    /// <summary>
    /// Only forwards to the base implementation. The scenario is defined entirely by what
    /// RegisterEventHandlers queued.
    /// </summary>
    protected override void DoTest()
    {
        base.DoTest();
    }
    #endregion

    #region 리퀘스트 트랜스퍼
    //길드 마스터
    private void CreateAccountUserGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        UserData userData = guildMasters[networkEventCreateAccount.index];

        networkEventCreateAccount.account = userData.account.account;
    }
    /// <summary>
    /// Stores the userID and authenticationNumber from the response. Every later master request
    /// uses them until a login overwrites them.
    /// </summary>
    private void CreateAccountUserGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;

        Int32 indexOfGuildMaster = networkEventCreateAccount.index;
        guildMasters[indexOfGuildMaster].account.userID = networkEventCreateAccount.userID;
        guildMasters[indexOfGuildMaster].account.authenticationNumber = networkEventCreateAccount.authenticationNumber;
    }

    /// <summary>
    /// Logs in with the same account string used to create the account.
    /// </summary>
    private void LoginUserByInputGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData userData = guildMasters[networkEventLoginUserByInput.index];

        networkEventLoginUserByInput.account = userData.account.account;
    }
    /// <summary>
    /// Overwrites the stored credentials with the ones from this login. The MakeGuilds steps that
    /// follow therefore use the credentials of the latest session.
    /// </summary>
    private void LoginUserByInputGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        
        Int32 indexOfGuildMaster = networkEventLoginUserByInput.index;
        guildMasters[indexOfGuildMaster].account.userID = networkEventLoginUserByInput.userID;
        guildMasters[indexOfGuildMaster].account.authenticationNumber = networkEventLoginUserByInput.authenticationNumber;
    }

    /// <summary>
    /// Sends the nickname built in Awake, authenticated with the stored userID and
    /// authenticationNumber.
    /// </summary>
    private void ChangeNicknameGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
        UserData userData = guildMasters[networkEventChangeNickname.index];

        networkEventChangeNickname.userID = userData.account.userID;
        networkEventChangeNickname.authenticationNumber = userData.account.authenticationNumber;

        networkEventChangeNickname.nickname = userData.account.nickname;
    }
    /// <summary>
    /// Stores whatever nickname the event object holds after completion.
    /// </summary>
    private void ChangeNicknameGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;

        Int32 indexOfGuildMaster = networkEventChangeNickname.index;
        guildMasters[indexOfGuildMaster].account.nickname = networkEventChangeNickname.nickname;
    }

    /// <summary>
    /// Requests the master's player record using the stored credentials.
    /// </summary>
    private void GetPlayerDataGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        UserData userData = guildMasters[networkEventGetPlayerData.index];

        networkEventGetPlayerData.userID = userData.account.userID;
        networkEventGetPlayerData.authenticationNumber = userData.account.authenticationNumber;
    }
    /// <summary>
    /// Stores the player record and character list. The select pre-transfer indexes this list, and
    /// the player's guildId is read later by GetGuild and by the CreateGuild fallback.
    /// </summary>
    private void GetPlayerDataGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;

        Int32 indexOfGuildMaster = networkEventGetPlayerData.index;
        guildMasters[indexOfGuildMaster].player.player = networkEventGetPlayerData.Player;
        guildMasters[indexOfGuildMaster].player.playerCharacters = networkEventGetPlayerData.PlayerCharacters;
    }

    /// <summary>
    /// Chooses the character at selectedCharacterSlot in the list that GetPlayerData stored, so
    /// that list must be set and must contain the slot index.
    /// </summary>
    private void SelectPlayerCharacterGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        UserData userData = guildMasters[networkEventSelectPlayerCharacter.index];

        networkEventSelectPlayerCharacter.userID = userData.account.userID;
        networkEventSelectPlayerCharacter.authenticationNumber = userData.account.authenticationNumber;

        PlayerCharacter playerCharacter = userData.player.playerCharacters[userData.player.selectedCharacterSlot];
        // When that slot is empty, character ID 0 is sent and the slot number is cast to
        // eCharacterClass. Slot 2, for example, sends class value 2.
        if (playerCharacter != null)
        {
            networkEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
            networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            networkEventSelectPlayerCharacter.selectCharacterID = 0;
            networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)userData.player.selectedCharacterSlot;
        }
    }
    /// <summary>
    /// Stores selectCharacterID and SelectedCharacter. Level setup, guild creation, GetGuild and
    /// banish all send this selectedCharacterID.
    /// </summary>
    private void SelectPlayerCharacterGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;

        Int32 indexOfGuildMaster = networkEventSelectPlayerCharacter.index;
        guildMasters[indexOfGuildMaster].player.selectedCharacterID = networkEventSelectPlayerCharacter.selectCharacterID;
        guildMasters[indexOfGuildMaster].player.selectedCharacter = networkEventSelectPlayerCharacter.SelectedCharacter;
    }

    /// <summary>
    /// Forces the selected character to level 30 with no extra experience added. It uses the
    /// character ID stored by the select step, so it must come after that step.
    /// </summary>
    private void CheatSetupCharacterLevelGuildMasterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
        UserData userData = guildMasters[networkEventCheatSetupCharacterLevel.index];

        networkEventCheatSetupCharacterLevel.userID = userData.account.userID;
        networkEventCheatSetupCharacterLevel.authenticationNumber = userData.account.authenticationNumber;

        networkEventCheatSetupCharacterLevel.characterID = userData.player.selectedCharacterID;
        networkEventCheatSetupCharacterLevel.forceSetupCharacterLevel = 30;
        networkEventCheatSetupCharacterLevel.forceAddCharacterExperience = 0; // 30레벨부턴 경험치 부족분
    }
    /// <summary>
    /// Only casts the event; nothing from the response is stored.
    /// </summary>
    private void CheatSetupCharacterLevelGuildMasterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }


    //길드 멤버
    private void CreateAccountUserGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        UserData userData = guildMembers[networkEventCreateAccount.index];

        networkEventCreateAccount.account = userData.account.account;
    }
    /// <summary>
    /// Writes through the UserData reference, which is the same object held in guildMembers, and
    /// searchUser for member 0.
    /// </summary>
    private void CreateAccountUserGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
        UserData userData = guildMembers[networkEventCreateAccount.index];

        userData.account.userID = networkEventCreateAccount.userID;
        userData.account.authenticationNumber = networkEventCreateAccount.authenticationNumber;
    }

    private void LoginUserByInputGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData userData = guildMembers[networkEventLoginUserByInput.index];

        networkEventLoginUserByInput.account = userData.account.account;
    }
    /// <summary>
    /// The new session's credentials replace the stored ones. Join requests and, for member 0, the
    /// search requests are sent with them.
    /// </summary>
    private void LoginUserByInputGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
        UserData userData = guildMembers[networkEventLoginUserByInput.index];

        userData.account.userID = networkEventLoginUserByInput.userID;
        userData.account.authenticationNumber = networkEventLoginUserByInput.authenticationNumber;
    }

    private void ChangeNicknameGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
        UserData userData = guildMembers[networkEventChangeNickname.index];

        networkEventChangeNickname.userID = userData.account.userID;
        networkEventChangeNickname.authenticationNumber = userData.account.authenticationNumber;

        networkEventChangeNickname.nickname = userData.account.nickname;
    }
    /// <summary>
    /// Keeps the nickname held by the event after completion.
    /// </summary>
    private void ChangeNicknameGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
        UserData userData = guildMembers[networkEventChangeNickname.index];

        userData.account.nickname = networkEventChangeNickname.nickname;
    }

    private void GetPlayerDataGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        UserData userData = guildMembers[networkEventGetPlayerData.index];

        networkEventGetPlayerData.userID = userData.account.userID;
        networkEventGetPlayerData.authenticationNumber = userData.account.authenticationNumber;
    }
    /// <summary>
    /// The stored character list is what SelectPlayerCharacterGuildMemberPreTransfer indexes by
    /// slot.
    /// </summary>
    private void GetPlayerDataGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
        UserData userData = guildMembers[networkEventGetPlayerData.index];

        userData.player.player = networkEventGetPlayerData.Player;
        userData.player.playerCharacters = networkEventGetPlayerData.PlayerCharacters;
    }

    /// <summary>
    /// Same slot lookup and fallback as for masters: an empty slot sends ID 0 and the slot number
    /// as the class.
    /// </summary>
    private void SelectPlayerCharacterGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        UserData userData = guildMembers[networkEventSelectPlayerCharacter.index];

        networkEventSelectPlayerCharacter.userID = userData.account.userID;
        networkEventSelectPlayerCharacter.authenticationNumber = userData.account.authenticationNumber;

        PlayerCharacter playerCharacter = userData.player.playerCharacters[userData.player.selectedCharacterSlot];
        if (playerCharacter != null)
        {
            networkEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
            networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
        }
        else
        {
            networkEventSelectPlayerCharacter.selectCharacterID = 0;
            networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)userData.player.selectedCharacterSlot;
        }
    }
    /// <summary>
    /// The selectedCharacterID stored here is sent as characterId by the join request and as
    /// characterID by both search requests.
    /// </summary>
    private void SelectPlayerCharacterGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
        UserData userData = guildMembers[networkEventSelectPlayerCharacter.index];

        userData.player.selectedCharacterID = networkEventSelectPlayerCharacter.selectCharacterID;
        userData.player.selectedCharacter = networkEventSelectPlayerCharacter.SelectedCharacter;
    }

    /// <summary>
    /// Same forced level 30 as for masters, applied to the member's selected character.
    /// </summary>
    private void CheatSetupCharacterLevelGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
        UserData userData = guildMembers[networkEventCheatSetupCharacterLevel.index];

        networkEventCheatSetupCharacterLevel.userID = userData.account.userID;
        networkEventCheatSetupCharacterLevel.authenticationNumber = userData.account.authenticationNumber;

        networkEventCheatSetupCharacterLevel.characterID = userData.player.selectedCharacterID;
        networkEventCheatSetupCharacterLevel.forceSetupCharacterLevel = 30;
        networkEventCheatSetupCharacterLevel.forceAddCharacterExperience = 0; // 30레벨부턴 경험치 부족분
    }
    private void CheatSetupCharacterLevelGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
    }

    /// <summary>
    /// Master i creates guilds[i] using the name and mark code set in Awake. It sends the
    /// credentials and character ID stored by that master's earlier steps.
    /// </summary>
    private void CreateGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild networkEventCreateGuild = networkEvent as NetworkEventCreateGuild;
        Int32 indexOfGuildMaster = networkEventCreateGuild.index;

        UserData userData = guildMasters[indexOfGuildMaster];
        GuildData guildData = guilds[indexOfGuildMaster];

        networkEventCreateGuild.userID = userData.account.userID;
        networkEventCreateGuild.authenticationNumber = userData.account.authenticationNumber;
        networkEventCreateGuild.characterID = userData.player.selectedCharacterID;

        networkEventCreateGuild.guildName = guildData.guildName;
        networkEventCreateGuild.guildMarkCode = guildData.guildMarkCode;
    }
    /// <summary>
    /// On a returned guild, the server's id, name and mark are copied into guilds[i] and into the
    /// master's player record. The GetGuild request reads that player record next.
    /// </summary>
    private void CreateGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventCreateGuild networkEventCreateGuild = networkEvent as NetworkEventCreateGuild;
        Int32 indexOfGuildMaster = networkEventCreateGuild.index;

        UserData userData = guildMasters[indexOfGuildMaster];
        GuildData guildData = guilds[indexOfGuildMaster];

        if (networkEventCreateGuild.ReceivedGuild != null)
        {
            guildData.guildId = networkEventCreateGuild.ReceivedGuild.guildId;
            guildData.guildId = networkEventCreateGuild.ReceivedGuild.guildId;
            guildData.guildName = networkEventCreateGuild.ReceivedGuild.name;
            guildData.guildMarkCode = networkEventCreateGuild.ReceivedGuild.markCode;

            userData.player.player.guildId = networkEventCreateGuild.ReceivedGuild.guildId;
            userData.player.player.guildName = networkEventCreateGuild.ReceivedGuild.name;
        }
        else
        {
            // With no guild in the response, guilds[i] takes the guildId already present in the
            // master's player data, as last loaded by GetPlayerData.
            guildData.guildId = userData.player.player.guildId;
        }
    }

    /// <summary>
    /// Asks for the guild whose id is in the master's player data, which CreateGuildPostComplete
    /// sets when a guild is returned.
    /// </summary>
    private void GetGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetGuild networkEventGetGuild = networkEvent as NetworkEventGetGuild;
        Int32 indexOfGuildMaster = networkEventGetGuild.index;

        UserData userData = guildMasters[indexOfGuildMaster];

        networkEventGetGuild.userID = userData.account.userID;
        networkEventGetGuild.authenticationNumber = userData.account.authenticationNumber;
        networkEventGetGuild.characterId = userData.player.selectedCharacterID;

        networkEventGetGuild.guildId = userData.player.player.guildId;
    }
    /// <summary>
    /// Refreshes guilds[i] and the master's player record from the response. A null response leaves
    /// both unchanged.
    /// </summary>
    private void GetGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetGuild networkEventGetGuild = networkEvent as NetworkEventGetGuild;
        Int32 indexOfGuildMaster = networkEventGetGuild.index;

        UserData userData = guildMasters[indexOfGuildMaster];
        GuildData guildData = guilds[indexOfGuildMaster];

        if(networkEventGetGuild.ReceivedGuild != null)
        {
            guildData.guildId = networkEventGetGuild.ReceivedGuild.guildId;
            guildData.guildName = networkEventGetGuild.ReceivedGuild.name;
            guildData.guildMarkCode = networkEventGetGuild.ReceivedGuild.markCode;

            userData.player.player.guildId = networkEventGetGuild.ReceivedGuild.guildId;
            userData.player.player.guildName = networkEventGetGuild.ReceivedGuild.name;

            // Rebuilds guildMembers as the user IDs of the listed members, in the order given. If
            // the members list is null, the previous array is kept.
            if (networkEventGetGuild.ReceivedGuild.members != null)
            {
                guildData.guildMembers = new UInt64[networkEventGetGuild.ReceivedGuild.members.Length];
                for (Int32 indexOfMember = 0;
                    indexOfMember < networkEventGetGuild.ReceivedGuild.members.Length;
                    indexOfMember++)
                {
                    guildData.guildMembers[indexOfMember] = networkEventGetGuild.ReceivedGuild.members[indexOfMember].userId;
                }
            }
        }
    }

    /// <summary>
    /// The request is made as master i, using that master's credentials and selected character.
    /// </summary>
    private void BanishGuildMemberPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventBanishGuildMember networkEventBanishGuildMember = networkEvent as NetworkEventBanishGuildMember;

        Int32 indexOfGuildMaster = networkEventBanishGuildMember.index;
        UserData userData = guildMasters[indexOfGuildMaster];

        networkEventBanishGuildMember.userID = userData.account.userID;
        networkEventBanishGuildMember.authenticationNumber = userData.account.authenticationNumber;
        networkEventBanishGuildMember.characterID = userData.player.selectedCharacterID;

        networkEventBanishGuildMember.targetGuildMemberID = guildMembers[indexOfGuildMaster].account.userID;
    }
    /// <summary>
    /// Only casts the event; nothing from the response is stored.
    /// </summary>
    private void BanishGuildMemberPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventBanishGuildMember networkEventBanishGuildMember = networkEvent as NetworkEventBanishGuildMember;
    }

    /// <summary>
    /// The join is sent as the member at this event's flat index, using the credentials from that
    /// member's latest login.
    /// </summary>
    private void RequestJoinGuildPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventRequestJoinGuild networkEventRequestJoinGuild = networkEvent as NetworkEventRequestJoinGuild;

        Int32 indexOfGuildMember = networkEventRequestJoinGuild.index;
        UserData userData = guildMembers[indexOfGuildMember];

        networkEventRequestJoinGuild.userID = userData.account.userID;
        networkEventRequestJoinGuild.authenticationNumber = userData.account.authenticationNumber;
        networkEventRequestJoinGuild.characterId = userData.player.selectedCharacterID;

        // Same division as in ProcedureToJoinGuilds: this event's index is divided by
        // the template count to find the guild.
        Int32 indexOfGuild = indexOfGuildMember / guildMemberTemplates.Length;
        // The guildId comes from guilds, which guild creation or GetGuild filled earlier. A guild
        // with no stored id sends whatever default guildId holds.
        networkEventRequestJoinGuild.guildId = guilds[indexOfGuild].guildId;
    }
    /// <summary>
    /// Looks up the member but stores nothing from the response.
    /// </summary>
    private void RequestJoinGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventRequestJoinGuild networkEventRequestJoinGuild = networkEvent as NetworkEventRequestJoinGuild;
        UserData userData = guildMembers[networkEventRequestJoinGuild.index];
    }

    /// <summary>
    /// Runs as searchUser, that is member 0, using the credentials and character from its final
    /// login and selection.
    /// </summary>
    private void SearchGuildPreTransfer(INetworkEvent networkEvent)
    {
        // 유저 길드 차단 상황에서는 반환값이 다름
        NetworkEventSearchGuild networkEventSearchGuild = networkEvent as NetworkEventSearchGuild;

        networkEventSearchGuild.userID = searchUser.account.userID;
        networkEventSearchGuild.authenticationNumber = searchUser.account.authenticationNumber;
        networkEventSearchGuild.characterID = searchUser.player.selectedCharacterID;

        // Sends the template name without a number. Every generated guild name is that same name
        // followed by its guild number.
        networkEventSearchGuild.name = guildTemplate.guildName;
    }
    /// <summary>
    /// Only casts the event; the search result is not stored.
    /// </summary>
    private void SearchGuildPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSearchGuild networkEventSearchGuild = networkEvent as NetworkEventSearchGuild;
    }

    /// <summary>
    /// Uses the same searchUser credentials and character ID as the search request.
    /// </summary>
    private void GetRecommendGuildsPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetRecommendGuilds networkEventGetRecommendGuilds = networkEvent as NetworkEventGetRecommendGuilds;
        networkEventGetRecommendGuilds.userID = searchUser.account.userID;
        networkEventGetRecommendGuilds.authenticationNumber = searchUser.account.authenticationNumber;
        networkEventGetRecommendGuilds.characterID = searchUser.player.selectedCharacterID;
    }
    private void GetRecommendGuildsPostComplete(INetworkEvent networkEvent)
    {
        // 모두 가입한 상황이므로 받지 않음
        NetworkEventGetRecommendGuilds networkEventGetRecommendGuilds = networkEvent as NetworkEventGetRecommendGuilds;
    }
    #endregion
}
