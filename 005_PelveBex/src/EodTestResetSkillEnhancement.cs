/*
 * Runs a scripted client test against the game server. The steps are: create an account or log in,
 * set a nickname, fetch player data, select a character, buy skill points, enhance a skill, reset
 * skill enhancement and fetch the skill list. RegisterEventHandlers builds one network event per
 * step and adds them to the inherited handler list in that order. Each event gets a preTransfer
 * callback that fills the request from fields, and a postComplete callback that copies results
 * back into fields. These fields are the shared state that links each step to the ones after it.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;

/// <summary>
/// Public fields are test inputs that can be set in the Unity inspector. Private fields hold server
/// results that later steps send back.
/// </summary>
public class EodTestResetSkillEnhancement : EodTestBase
{
    // CreateAccount 이벤트
    NetworkEventCreateAccount netEventCreateAccountUser;
    /// <summary>
    /// Sent by both the create and login requests. Start gives it a default when it is empty.
    /// </summary>
    public string account;
    /// <summary>
    /// Sent only by the login request. Start gives it no default, so it goes out exactly as set in
    /// the inspector.
    /// </summary>
    public string password;
    public string email;
    
    // LoginByInput 이벤트
    NetworkEventLoginUserByInput netEventLoginByInput;
    /// <summary>
    /// Written by both the create and login completions, so whichever completes later wins. Every
    /// request after them sends this pair.
    /// </summary>
    ulong userID;
    ulong authenticationNumber;
    
    
    // 닉네임 생성
    NetworkEventChangeNickname netEventChangeNickname;
    public string nickname;
    
    
    // PlayerData 이벤트
    NetworkEventGetPlayerData netEventGetPlayerData;
    Player player;
    /// <summary>
    /// Filled by GetPlayerDataPostComplete and indexed by selectedCharacterSlot during selection.
    /// An entry may be null for an empty slot.
    /// </summary>
    PlayerCharacter[] playerCharacters;

    
    // Select Character
    NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
    /// <summary>
    /// Index into playerCharacters, so it must be within the array length. When that slot is empty,
    /// the same number is also sent as the character class.
    /// </summary>
    public int selectedCharacterSlot;
    ulong characterID;
    /// <summary>
    /// Null until selection completes. SkillLevelupPreTransfer reads its class, so selection must
    /// finish before the enhance request is filled.
    /// </summary>
    PlayerCharacter selectedCharacter;

    
    // BuySkillPoint
    NetworkEventBuySkillPoint netEventBuySkillEnhancePoint;
    /// <summary>
    /// Number of skill points requested from the server.
    /// </summary>
    public int buySkillPoint;
    
    
    // tree cell enhance skill
    NetworkEventEnhanceSkill netEventSkillLevelup;

            
    // Skill Enhance Reset
    NetworkEventResetCharacterSkill netEventResetSkillEnhancement;

    
    // Get Skills
    NetworkEventGetSkills netEventGetSkills;
    
    
    // Use this for initialization
    protected override void Start()
    {
        // Defaults apply only when the inspector left a value unset; values entered in the
        // inspector are kept.
        if( string.IsNullOrEmpty(account) )
        {
            account = "testskillpoint";
        }

        if( string.IsNullOrEmpty(nickname) )
        {
            nickname = "노오력이부족해";
        }

        // Zero or negative counts become 10, for example -3 becomes 10, while 5 stays 5.
        if( buySkillPoint <= 0 )
        {
            buySkillPoint = 10;
        }
    }
    
    /// <summary>
    /// Each handler pairs a request filler with a result reader that both work on this object's
    /// fields. Steps that read a field must be added after the step that writes it.
    /// </summary>
    protected override void RegisterEventHandlers()
    {
        // 계정 생성
        //   CreateAccountUser -> LoginByInput -> SelectPlayerCharacter
        netEventCreateAccountUser = new NetworkEventCreateAccount( this );
        netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
        netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
        this.networkEventHandlers.Add( netEventCreateAccountUser );
        
        // 로그인	(Account + Password)
        netEventLoginByInput = new NetworkEventLoginUserByInput( this );
        netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
        netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
        this.networkEventHandlers.Add( netEventLoginByInput );
        
        
        // 닉네임 생성
        netEventChangeNickname = new NetworkEventChangeNickname( this );
        netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
        netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
        this.networkEventHandlers.Add( netEventChangeNickname );

        // 유저정보 받기
        netEventGetPlayerData = new NetworkEventGetPlayerData( this );
        netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
        netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
        this.networkEventHandlers.Add(netEventGetPlayerData );
        
        // 캐릭터 선택
        netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter( this );
        netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
        netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
        this.networkEventHandlers.Add( netEventSelectPlayerCharacter );
        
        
        // 스킬강화 포인트 구입 test
        netEventBuySkillEnhancePoint = new NetworkEventBuySkillPoint( this );
        netEventBuySkillEnhancePoint.preTransfer = BuySkillEnhancePointPreTransfer;
        netEventBuySkillEnhancePoint.postComplete = BuySkillEnhancePointPostComplete;
        this.networkEventHandlers.Add( netEventBuySkillEnhancePoint );


        // 스킬강화 test
        netEventSkillLevelup = new NetworkEventEnhanceSkill( this );
        netEventSkillLevelup.preTransfer = SkillLevelupPreTransfer;
        netEventSkillLevelup.postComplete = SkillLevelupPostComplete;
        this.networkEventHandlers.Add( netEventSkillLevelup );
        
        
        // 스킬강화 초기화 test
        netEventResetSkillEnhancement = new NetworkEventResetCharacterSkill( this );
        netEventResetSkillEnhancement.preTransfer = ResetSkillEnhancementPreTransfer;
        netEventResetSkillEnhancement.postComplete = ResetSkillEnhancementPostComplete;
        this.networkEventHandlers.Add( netEventResetSkillEnhancement );
        
        
        // 스킬리스트(배운 상태, 레벨 포함) test
        netEventGetSkills = new NetworkEventGetSkills( this );
        netEventGetSkills.preTransfer = GetSkillsPreTransfer;
        netEventGetSkills.postComplete = GetSkillsPostComplete;
        this.networkEventHandlers.Add(netEventGetSkills);
    }

    protected override void DoTest()
    {
        base.DoTest();
    }

    
    

    
    void CreateAccountUserPreTransfer( INetworkEvent networkEvent )
    {
        NetworkEventCreateAccount ev = networkEvent as NetworkEventCreateAccount;
        // Only the account goes into the create request. The userID and authentication number come
        // back from it.
        ev.account = account;
    }
    
    void CreateAccountUserPostComplete( INetworkEvent networkEvent )
    {
        NetworkEventCreateAccount ev = networkEvent as NetworkEventCreateAccount;
        // These two values authenticate every later request, so they must be stored before the
        // nickname step.
        userID = ev.userID;
        authenticationNumber = ev.authenticationNumber;
    }
    
    
    void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput ev = networkEvent as NetworkEventLoginUserByInput;
        // Login sends account and password and then overwrites the identity taken from account
        // creation.
        ev.account = account;
        ev.password = password;
    }
    
    void LoginUserByInputPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventLoginUserByInput ev = networkEvent as NetworkEventLoginUserByInput;
        userID = ev.userID;
        authenticationNumber = ev.authenticationNumber;
    }
    
    
    void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname ev = networkEvent as NetworkEventChangeNickname;

        // user info
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
        ev.nickname = nickname;
    }
    
    void ChangeNicknamePostComplete(INetworkEvent networkEvent)
    {
        NetworkEventChangeNickname ev = networkEvent as NetworkEventChangeNickname;
        // The nickname is read back from the event, so the field holds the value the event carries
        // after completion, not just the requested one.
        nickname = ev.nickname;
    }
    

    void GetPlayerDataPreTransfer( INetworkEvent networkEvent )
    {
        NetworkEventGetPlayerData ev = networkEvent as NetworkEventGetPlayerData;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
    }
    
    void GetPlayerDataPostComplete( INetworkEvent networkEvent )
    {
        NetworkEventGetPlayerData ev = networkEvent as NetworkEventGetPlayerData;
        // Stores the character array that SelectPlayerCharacterPreTransfer indexes by slot.
        this.player = ev.Player;
        this.playerCharacters = ev.PlayerCharacters;
    }
    

    void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter ev = networkEvent as NetworkEventSelectPlayerCharacter;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;

        // Requires GetPlayerDataPostComplete to have filled playerCharacters first; otherwise
        // indexing fails.
        PlayerCharacter character = playerCharacters[selectedCharacterSlot];
        if( character != null )
        {
            // An existing character is selected by its own ID and class.
            ev.selectCharacterID = character.basicInfo.characterId;
            ev.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
        }
        else
        {
            // For an empty slot the ID is 0 and the slot number is cast to the class. For example,
            // slot 2 being empty sends ID 0 with class value 2.
            ev.selectCharacterID = 0;
            ev.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
        }
    }

    void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventSelectPlayerCharacter ev = networkEvent as NetworkEventSelectPlayerCharacter;
        // characterID and selectedCharacter come from the event after completion and feed all four
        // skill requests.
        characterID = ev.selectCharacterID;
        selectedCharacter = ev.SelectedCharacter;
    }
    
    
    void BuySkillEnhancePointPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventBuySkillPoint ev = networkEvent as NetworkEventBuySkillPoint;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
        ev.characterID = characterID;
        // Credentials and characterID come from earlier steps; only the point count comes from
        // this test's input.
        ev.buySkillPoint = buySkillPoint;
        
    }
    
    void BuySkillEnhancePointPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventBuySkillPoint ev = networkEvent as NetworkEventBuySkillPoint;
    }
    
    
    void SkillLevelupPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventEnhanceSkill ev = networkEvent as NetworkEventEnhanceSkill;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
        ev.characterID = characterID;
        
        // Converts the selected character's stored class number to the enum the character table is
        // keyed by.
        PelveBex.EvilOfDarkness.Define.Character.eClass inClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)selectedCharacter.basicInfo.characterClass;
        Character character = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass( inClass );
        // The class's generalTypeCode selects the skill group, filtered to entries of type SKILL.
        List<PelveBex.EvilOfDarkness.GameDatascript.Skill> skillGroup = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(character.generalTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.SKILL );
        // Because the index is a local set to 0 on each call, the request carries the skillCode of
        // the first SKILL entry in the group.
        int skillLevelupIndex = 0;
        if( skillLevelupIndex >= skillGroup.Count )
        {
            skillLevelupIndex = 0;
        }
        ev.skillCode = skillGroup[skillLevelupIndex++].generalTypeCode;
    }
    
    void SkillLevelupPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventEnhanceSkill ev = networkEvent as NetworkEventEnhanceSkill;
        
    }
    
    void ResetSkillEnhancementPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventResetCharacterSkill ev = networkEvent as NetworkEventResetCharacterSkill;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
        // The reset request needs only identity and characterID, so it works on whatever character
        // selection produced.
        ev.characterID = characterID;
    }
    
    void ResetSkillEnhancementPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventResetCharacterSkill ev = networkEvent as NetworkEventResetCharacterSkill;
        
    }
    
    void GetSkillsPreTransfer(INetworkEvent networkEvent)
    {
        NetworkEventGetSkills ev = networkEvent as NetworkEventGetSkills;
        ev.userID = userID;
        ev.authenticationNumber = authenticationNumber;
        // Requests the skill list for the same character, to read state after the reset.
        ev.characterID = characterID;
    }
    
    void GetSkillsPostComplete(INetworkEvent networkEvent)
    {
        NetworkEventGetSkills ev = networkEvent as NetworkEventGetSkills;
        
    }
}
