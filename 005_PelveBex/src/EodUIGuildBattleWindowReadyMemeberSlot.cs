/*
 * Displays one guild member in the guild battle preparation list and lets the user pick them or
 * view their equipment. Initialize must run first: it stores the PlayerCache and battle power that
 * every other method reads, fills the labels and icon, and clears the selection and other-deck
 * marks. The own player's entry hides the equipment button and disables the select button. Viewing
 * equipment first looks for the member in the open GuildBattleWindow's cached party response and
 * shows FriendViewWindow from it. If any step of that fails, it requests the data from the server,
 * filling the request in the transfer callback and showing the window in the completion callback.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter;
using PelveBex.EvilOfDarkness.Data;

/// <summary>
/// 길드전 준비 화면 멤버 슬롯 클래스.
/// </summary>
public class EodUIGuildBattleWindowReadyMemeberSlot : EodUIBase
{
    /*****************************************************************
     * public variable.
     *****************************************************************/
    public UILabel labelCharacterInfo;

    public UILabel labelBattlePower;

    public UILabel labelOtherDeck;

    public UISprite spriteThumbnail;

    public UISprite spriteSelected;

    public UISprite spriteOtherDeck;

    /// <summary>
    /// Tint for spriteOtherDeck when the member is already placed in the offence deck.
    /// DefenceDeckColor is used for the other case.
    /// </summary>
    public Color OffenceDeckColor;

    public Color DefenceDeckColor;

    public EodUIButtonExtension buttonViewEquipItems;

    public EodUIButtonExtension buttonSelectSlot;

    public PlayerCache MemberData
    {
        get { return guildMemberData; }
    }

    /// <summary>
    /// Battle power handed to Initialize; it is only stored and shown, never recomputed here.
    /// </summary>
    public int m_BattlePower { get; private set; }

    /*****************************************************************
     * private variable.
     *****************************************************************/
    private PlayerCache guildMemberData;
    /// <summary>
    /// Handler of the most recent ViewPlayerCharacter request; each send replaces it.
    /// </summary>
    private ViewPlayerCharacterEvent viewPlayerCharacterEvent;

    /*****************************************************************
     * delegate, event.
     *****************************************************************/
    public event System.Action<EodUIGuildBattleWindowReadyMemeberSlot> onClickSlot;

    /*****************************************************************
     * mono function
     *****************************************************************/
    // PUBLIC FUNCTION - MONO                                       ---

    void OnDestroy()
	{
        guildMemberData = null;
        onClickSlot = null;
	}
	
	// PUBLIC FUNCTION - MONO                                       ---

    /*****************************************************************
     * public function
     *****************************************************************/
    // PUBLIC FUNCTION                                              ---
    public void Initialize(PlayerCache memberData, int battlePower)
    {
        // memberData must not be null: it is dereferenced below and in SetCharacterInfo without a
        // check.
        guildMemberData = memberData;
        m_BattlePower = battlePower;

        // Runs after both fields are set because SetCharacterInfo reads guildMemberData and
        // m_BattlePower.
        SetCharacterInfo();
        SetSelectedSprite(false);
        // Hiding the other-deck mark also brings the battle power label back.
        SetOtherDeckSprite(false, false);

        // Compared with the logged-in player's ID. This flag decides both button states and which
        // class supplies the icon.
        bool isMyCharacter = guildMemberData.userId == EodDataManager.Get.PlayerID;
        
        buttonViewEquipItems.gameObject.SetActive(!isMyCharacter);
        // Only the button component is disabled; its GameObject stays visible.
        buttonSelectSlot.enabled = !isMyCharacter;

        // The own entry uses the current character's class and others use the representative
        // character's, matching the level chosen in SetCharacterInfo.
        sbyte charClass = isMyCharacter ? guildMemberData.characterClass : guildMemberData.representativeCharacterClass;

        PelveBex.EvilOfDarkness.GameDatascript.Character charData = 
            EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)charClass)
            ;
        if (charData != null)
        {
            spriteThumbnail.spriteName = charData.iconImageName;
        }
    }

    public void SetSelectedSprite(bool _visible)
    {
        spriteSelected.cachedGameObject.SetActive(_visible);
    }

    /// <summary>
    /// The other-deck mark and the battle power label are mutually exclusive: showing one hides the
    /// other. inOffenceDeck only matters when _visible is true, and then picks both the tint and
    /// the label text ID.
    /// </summary>
    public void SetOtherDeckSprite(bool _visible, bool inOffenceDeck)
    {
        spriteOtherDeck.cachedGameObject.SetActive(_visible);
        labelOtherDeck.cachedGameObject.SetActive(_visible);

        labelBattlePower.cachedGameObject.SetActive(!_visible);

        if (_visible)
        {
            spriteOtherDeck.color = inOffenceDeck ? OffenceDeckColor : DefenceDeckColor;
            int textID = inOffenceDeck ? 72091 : 72092;
            labelOtherDeck.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textID);
        }
    }

    private void SetCharacterInfo()
    {
        // The flag is inverted compared with Initialize: isOther true selects
        // representativeCharacterLevel.
        bool isOther = guildMemberData.userId != EodDataManager.Get.PlayerID;

        int charLevel = isOther ? guildMemberData.representativeCharacterLevel : guildMemberData.characterLevel;
        int gdLevel = guildMemberData.guardianLevel;
        string nickname = guildMemberData.nickname;
        string guildMembership = string.Empty;
        
        // Lord and SubLord get their own text. Every other membership value, including values
        // outside the enum, falls to the default text.
        switch ((eGuildMembership)guildMemberData.guildMembership)
        {
            case eGuildMembership.Lord: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72039); break;
            case eGuildMembership.SubLord: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72040); break;
            default: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72041); break;
        }

        // Builds two lines. Level 45 with guardian level 7 gives "Lv.45 (GD Lv.7)", followed on
        // the next line by the nickname and the membership name wrapped in NGUI colour markup
        // closed by [-].
        string firstLang = string.Format("Lv.{0} (GD Lv.{1})\n", charLevel, gdLevel);
        string secondLang = string.Format("{0}[73D2F9FF]({1})[-]", nickname, guildMembership);
        labelCharacterInfo.text = firstLang + secondLang;

        // Battle power goes on its own line under a fixed literal prefix.
        labelBattlePower.text = string.Format("전투력\n{0}", m_BattlePower);
    }
    
    // PUBLIC FUNCTION                                              ---
    #region EVENT
    // EVENT                                                        ---
    public void OnClickSlot()
    {
        // Taps made while more than one finger touches the screen are ignored, here and in the
        // other click handler.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (onClickSlot != null)
        {
            onClickSlot(this);
        }
    }

    public void OnClickViewEquipItems()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        OpenCharacterWindowFromLocalData();
    }

    private void OpenCharacterWindowFromLocalData()
    {
        // Looks up an existing window instance; it does not create one.
        EodUIGuildBattleWindow battleWindow = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
        if (battleWindow == null)
        {
            SendNetworkViewPlayerCharacter();
            return;
        }

        PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildMember myData = null;

        // Linear search by userId through the cached guild members; the first match wins.
        foreach (var data in battleWindow.partyResponse.guildMembers)
        {
            if (data.player.userId == guildMemberData.userId)
            {
                myData = data;
                break;
            }
        }

        // The member is absent from the cached party data, so the code falls back to asking the
        // server.
        if (myData == null)
        {
            SendNetworkViewPlayerCharacter();
            return;
        }
        
        EodUIFriendViewWindow window =
            EodUIManager.Get.GenerateUIUnit("FriendViewWindow") as EodUIFriendViewWindow;
        if (window != null)
        {
            // The state is entered before the window is shown, the same order used in
            // OnCompleteViewPlayerCharacter.
            EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
            window.SetVisible(true);
            // Only the single cached characterCache is passed, while the server path passes every
            // character in the response. Here the guild name comes from the member's cache; there
            // it comes from the response.
            window.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.GuildMember, 
                new PlayerCharacter.Basic[] { myData.characterCache }, 
                guildMemberData,
                guildMemberData.guildName,
                true
                );
        }
        else
        {
            SendNetworkViewPlayerCharacter();
        }
    }

    private void SendNetworkViewPlayerCharacter()
    {
        // The waiting UI stays until OnCompleteViewPlayerCharacter removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Callbacks are assigned before Transfer so they are in place for the request and its
        // answer.
        viewPlayerCharacterEvent = EodNetworkManager.Get.GetEventHandlerTest<ViewPlayerCharacterEvent>(eProtocolCode.ViewPlayerCharacterRequest);
        viewPlayerCharacterEvent.OnTransfer = OnTransferViewPlayerCharacter;
        viewPlayerCharacterEvent.OnComplete = OnCompleteViewPlayerCharacter;
        viewPlayerCharacterEvent.Transfer();
    }

    /// <summary>
    /// Fills the outgoing request with the stored auto-login number if the registry entry loads,
    /// the selected character's ID if that character exists, and always the target member's userId.
    /// A failed load or a missing character leaves those fields unset.
    /// </summary>
    private void OnTransferViewPlayerCharacter(Request request)
    {
        CAutoLoginAccount curCAutoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, curCAutoLoginAccount))
        {
            request.authenticationNumber = ulong.Parse(curCAutoLoginAccount.strAutoLoginNumber);
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo curSelectedCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (curSelectedCharacterInfo != null)
        {
            request.characterId = curSelectedCharacterInfo.CharacterID;
        }

        request.otherUserId = guildMemberData.userId;
    }

    private void OnCompleteViewPlayerCharacter(int result, Response response)
    {
        // Removed first, so the waiting UI closes even when the response is null.
        EodUIManager.Get.RemoveWaitingUI();

        // result is not checked. The window opens whenever the response carries a character array;
        // otherwise nothing is shown.
        if (response != null)
        {
            if (response.otherPlayerCharacters != null)
            {
                EodUIFriendViewWindow window =
                    EodUIManager.Get.GenerateUIUnit("FriendViewWindow") as EodUIFriendViewWindow;
                if (window != null)
                {
                    EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
                    window.SetVisible(true);
                    window.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.GuildMember, 
                        response.otherPlayerCharacters, 
                        guildMemberData,
                        response.guildName,
                        true
                        );
                }
            }
        }
    }

    // EVENT                                                        ---
    #endregion

	// PUBLIC FUNCTION                                              ---
}
