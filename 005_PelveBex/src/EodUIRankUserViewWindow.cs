/*
 * Shows a ranked player's profile window: name, levels, rank, mode-specific scores, guardian
 * stones, equipped items and a 3D model of the character. SetVisible(true) first resets the labels
 * and hides the class markers. SetRankUserViewWindow then stores the ranking row and the inventory
 * and, only when both are present, fills everything in order. CreateEquipItemSlot must run before
 * SetEquipItemSlot. SetClassType creates the entity that SetRankUserCharacterInfo and
 * SetEquipItemSlot then receive. The character model is spawned immediately, dressed from default
 * avatars overridden by the player's gear, and activated by a coroutine once asynchronous resource
 * loading ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using WelraRel;
using System;


public sealed class EodUIRankUserViewWindow : EodUIBase
{
    public EodUIRankUserCharacterInfo m_rankUserCharacterInfo;
    public GameObject m_entityRoot;
    public GameObject m_transcendenceInfo;

    public UILabel  m_labelCharacterInfoTitle;
    public UILabel  m_labelPlayerNickname;
    public UILabel  m_labelCharacterLevel;
    public UILabel  m_labelPlayerGuardianLevel;
    public UILabel  m_labelRankingPoint;
    public UILabel  m_labelBtnBack;
    public UILabel  m_labelGuardianStoneitle;
    public UILabel  m_labelTranscendenceRanking;
    public UILabel  m_labelTranscendenceGrade;
    public UILabel  m_labelTranscendenceTime;
    public UIGrid   m_gridItemEquipSlot;
    public GameObject m_gameObjectBerserker;
    public GameObject m_gameObjectDemonhunter;
    public GameObject m_gameObjectArchon;
    public GameObject m_gameObjectKnight;

    /// <summary>
    /// Ranking row for the displayed player. Every label setter reads it, so it must be set before
    /// they run.
    /// </summary>
    public CRankingUserData m_transcendUserData = null;
    public List<EodUIRankGuardianStoneInfo> m_rankGuardianStoneInfoList = new List<EodUIRankGuardianStoneInfo>();
    /// <summary>
    /// Inventory of the displayed player. ItemRack, AvatarRack and GuardianStones are read from it.
    /// </summary>
    public RankUserInvenItemData m_userEquipItemData;

    private Character.eClass m_currentClassType;
    /// <summary>
    /// Filled by CreateEquipItemSlot and handed items by SetEquipItemSlot.
    /// </summary>
    private List<EodUIRankUserViewEquipItemSlot> equipSlots = new List<EodUIRankUserViewEquipItemSlot>();
    /// <summary>
    /// Spawned character model. It is replaced on each load and passed on to the info panel and the
    /// item slots.
    /// </summary>
    public EodEntity entity     = null;
    /// <summary>
    /// Captures the root's x only once, so each later load scales that original value instead of an
    /// already scaled one.
    /// </summary>
    private float? m_entityRootBaseX = null;

    public eRankUIStateType m_eRankUIStateType  = eRankUIStateType.eNone;

    private void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Initialize()
    {
        InitializeText();
        
        // By default the transcendence block is shown and no class marker is active.
        ActiveTranscendenceInfo( true );
        ActiveCharacterType( Character.eClass.None );

        m_eRankUIStateType = eRankUIStateType.eNone;
    }

    private void InitializeText()
    {
        m_labelCharacterInfoTitle.text = string.Empty;
        m_labelPlayerNickname.text = string.Empty;
        m_labelCharacterLevel.text = string.Empty;
        m_labelPlayerGuardianLevel.text = string.Empty;
        m_labelRankingPoint.text = string.Empty;
        m_labelBtnBack.text = string.Empty;
        m_labelGuardianStoneitle.text = string.Empty;
        m_labelTranscendenceRanking.text = string.Empty;
        m_labelTranscendenceGrade.text = string.Empty;
        m_labelTranscendenceTime.text = string.Empty;

        m_labelCharacterInfoTitle.text          = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21334);   // 캐릭터 정보
        m_labelGuardianStoneitle.text           = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21335);   // 수호석 정보
        m_labelBtnBack.text                     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21269);   // 뒤로가기
    }

    public void ActiveTranscendenceInfo( bool bCheck )
    {
        NGUITools.SetActive( m_transcendenceInfo, bCheck );
    }

    /// <summary>
    /// Hides all four markers, then shows at most one. None, or any class not listed, leaves all of
    /// them hidden.
    /// </summary>
    public void ActiveCharacterType( Character.eClass eClassType )
    {
        NGUITools.SetActive(m_gameObjectBerserker, false);
        NGUITools.SetActive(m_gameObjectDemonhunter, false);
        NGUITools.SetActive(m_gameObjectArchon, false);
        NGUITools.SetActive(m_gameObjectKnight, false);

        switch(eClassType)
        {
            case Character.eClass.Berserker:
                NGUITools.SetActive(m_gameObjectBerserker, true);
                break;

            case Character.eClass.DemonHunter:
                NGUITools.SetActive(m_gameObjectDemonhunter, true);
                break;

            case Character.eClass.Archon:
                NGUITools.SetActive(m_gameObjectArchon, true);
                break;

            case Character.eClass.Knight:
                NGUITools.SetActive(m_gameObjectKnight, true);
                break;
        }
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Every time the window is shown, the labels, the markers and the state type are reset.
        if (visible)
            Initialize();
    }

    public void SetRankUserViewWindow(eRankUIStateType pType, CRankingUserData pRankingUserData, RankUserInvenItemData pInvenData )
    {
        m_eRankUIStateType          = pType;
        m_transcendUserData         = pRankingUserData;
        m_userEquipItemData         = pInvenData;

        // If either the ranking row or the inventory is missing, nothing on the window is updated.
        if( m_userEquipItemData != null && m_transcendUserData != null )
        {
            // Set Item Slot By Equip type
            CreateEquipItemSlot();

            // Classtype
            SetClassType();

            // Nickname
            SetPlayerNickName();

            // CharacterLevel
            SetCharacterLevel();

            // PlayerGuardianLevel Level
            SetPlayerGuardianLevel();

            // Ranking
            SetUserRanking();

            // The grade and time labels are shared. Transcendence ranking fills them with stage
            // and clear time, while both PvP states fill them with win/loss record and league
            // points. Any other state leaves them as they were.
            switch( m_eRankUIStateType )
            {
                // 초절 랭킹
                case eRankUIStateType.eRankingWindowShowEquipItem:
                    SetTranscendenceGrade();
                    SetTranscendenceTime();
                break;

                case eRankUIStateType.eRankingWindowPvPShowEquipItem:          // Pvp 랭킹 
                case eRankUIStateType.ePvPWindoShowPvPEquipItem:                               // Pvp 모드 유저검색
                    SetLeagueScore();
                    SetLeaguePoint();
                break;
            }
                   
            // PcCharacter Create
            SetRankUserCharacterInfo();

            //Set Guardiant Stone Info
            SetGuardianStoneInfo();

            //Equip Item Set
            SetEquipItemSlot();
        }
        else
        {
            return;
        }
    }

    public void SetClassType()
    {
        // char_code selects the character row. With no row, the class markers stay as they were
        // and no model is spawned.
        PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData( m_transcendUserData.char_code );

        if( characterData != null )
        {
            m_currentClassType = characterData.classType;

            ActiveCharacterType( m_currentClassType );
            SetSelectCharacter( m_currentClassType );
        }
        else
        {
            return;
        }
    }

    private void SetPlayerNickName()
    {
        m_labelPlayerNickname.text = m_transcendUserData.nick;
    }

    private void SetCharacterLevel()
    {
        // A level of 0 or below is shown as level 1.
        if( m_transcendUserData.lv <= 0 )
        {
            m_labelCharacterLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), 1 );
        }
        else
        {
            m_labelCharacterLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), m_transcendUserData.lv );
        }
    }

    private void SetPlayerGuardianLevel()
    {
        // A guardian level of 0 or below is shown as '-' in the same template.
        if( m_transcendUserData.gd_lv <= 0 )
        {
            m_labelPlayerGuardianLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21260), '-' );
        }
        else
        {
            m_labelPlayerGuardianLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21260), m_transcendUserData.gd_lv );
        }
    }

    private void SetUserRanking()
    {
        m_labelTranscendenceRanking.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21336), m_transcendUserData.rank_no );
    }

    private void SetTranscendenceGrade()
    {
        m_labelTranscendenceGrade.text = string.Empty;

        // The player's step is looked up as a difficulty level. With no matching stage, the grade
        // label stays empty.
        PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage transcendentStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel( m_transcendUserData.step );

        if( transcendentStage != null )
        {
            string gradeName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(transcendentStage.nameTextKey);
            m_labelTranscendenceGrade.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21337), gradeName );
        }
        else
        {
            return;
        }
    }

    private void SetTranscendenceTime()
    {
        m_labelTranscendenceTime.text = string.Empty;

        string Time = string.Empty;

        // play_time is in milliseconds. For 125340: fTime 125.34, whole seconds 125, giving 2
        // minutes and 5 seconds. The remainder 125.34 % 125 is about 0.34, which rounds to 0.34
        // and becomes 340 milliseconds.
        float fTime = m_transcendUserData.play_time / 1000.0f;

        int nAllClearTime     = m_transcendUserData.play_time /1000;

        int nAllClearSecond = nAllClearTime % 60;
        int nAllClearMinute = nAllClearTime / 60;

        float fMileSecond   = fTime % nAllClearTime;

        int nMileSecond     = (int) ( System.Math.Round( fMileSecond, 2) * 1000 );

        // The minute, second and millisecond values fill template 21332, and that result is
        // wrapped in template 21338.
        Time  = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21332) , nAllClearMinute, nAllClearSecond, nMileSecond);

        m_labelTranscendenceTime.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21338), Time) ;
    }

    private void SetLeagueScore()
    {
        m_labelTranscendenceGrade.text = string.Empty;

        string Text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21310);
        // Win and loss totals fill a localized template, prefixed with a localized caption and a
        // colon.
        string ResultValue = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21140), m_transcendUserData.win_tot, m_transcendUserData.loss_tot );     
        m_labelTranscendenceGrade.text = string.Format( "{0} : {1}", Text, ResultValue );
    }


    private void SetLeaguePoint()
    {
        m_labelTranscendenceTime.text = string.Empty;

        string Text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21314);
        string Unit = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21138);
        // Shows rank_point followed by a localized unit.
        m_labelTranscendenceTime.text = string.Format( "{0} : {1}{2}", Text, m_transcendUserData.rank_point, Unit );
    }

    public void SetGuardianStoneInfo()
    {
        // Every guardian stone widget is cleared first. Stones are then placed in list order, so
        // GuardianStones must not outnumber the widgets in m_rankGuardianStoneInfoList.
        foreach( EodUIRankGuardianStoneInfo guardianInfo in m_rankGuardianStoneInfoList )
        {
            guardianInfo.SetRankGuardianStoneInfo( null );
        }

        int num = 0;
        foreach( ItemInfo itemInfo in m_userEquipItemData.GuardianStones )
        {
            m_rankGuardianStoneInfoList[num].SetRankGuardianStoneInfo( itemInfo );
            num++;
        }
    }

    private void SetEquipItemSlot()
    {
        // Null data clears every slot.
        if( m_userEquipItemData == null )
        {
            foreach( EodUIRankUserViewEquipItemSlot item in equipSlots )
            {
                item.SetEquipItemData( this, null, null );
            }

            return;
        }

        // Each slot receives every ItemRack entry whose EquipType matches its own.
        // SetEquipItemData is called once per match, in ItemRack order.
        foreach( EodUIRankUserViewEquipItemSlot item in equipSlots )
        {
            foreach( ItemInfo itemInfo in m_userEquipItemData.ItemRack )
            {
                if( item.SlotEquipType == itemInfo.EquipType )
                {
                    item.SetEquipItemData( this, itemInfo,entity );                    
                }
            }
        }
    }

    private void SetSelectCharacter(Character.eClass classType)
    {
        // No model is created for class None.
        if(classType == Character.eClass.None) return;
        LoadCharacterEntity();
    }

    private void LoadCharacterEntity()
    {
        if(entity != null)
        {
            // The previous model is destroyed first, so only one model sits under the root.
            UnityEngine.Object.Destroy(entity.gameObject);
        }

        entity = EntityBuilder.CreateCharacterUIPlayer(m_currentClassType, 0, false);

        // fRate compares the screen aspect with 0.5625, capped at 1. At 1920x1080, fDef is 0.5625
        // and fRate is 1. At 1024x768, fDef is 0.75 and fRate is 0.75, which shrinks both the
        // root's x offset and the model scale.
        float ui    = Screen.height;
        float up    = Screen.width;
        float fDef  = ui / up;
        float fRate = 0.5625f / fDef;
                fRate = fRate > 1.0f ? 1.0f : fRate;
        
        if (!m_entityRootBaseX.HasValue)
            m_entityRootBaseX = m_entityRoot.transform.localPosition.x;
        m_entityRoot.transform.localPosition = new Vector3(m_entityRootBaseX.Value * fRate, m_entityRoot.transform.localPosition.y, m_entityRoot.transform.localPosition.z);

        entity.transform.parent             = m_entityRoot.transform;
        entity.transform.localPosition      = Vector3.zero;
        entity.transform.localRotation      = new UnityEngine.Quaternion(0, 180f, 0, 0);
        entity.transform.localScale         = new Vector3(fRate, fRate, fRate);

        Animator animator = entity.GetComponentInChildren<Animator>();
        if(animator != null)
        {
            // Root motion is turned off so animations cannot move the model away from the root.
            animator.applyRootMotion = false;
        }

        ChangeCharacterParts();
        // Parts are requested before activation. Activation itself waits in ActivatePlayer.
        StartCoroutine(ActivatePlayer(entity));
    }

    private void ChangeCharacterParts()
    {
        EquipmentSetInfo equipmentSetInfo;

        // Starts from the class's default avatar parts. Equipped weapons then override the weapon
        // slots, and avatars are applied last, so they win over both.
        equipmentSetInfo        = new EquipmentSetInfo();
        equipmentSetInfo.weapon = SetDefaultAvatar(eEquipType.EquipType_Weapon);                    // 기본 티어 장비

        // Only DemonHunter and Knight get a subWeapon, which mirrors the weapon. Other classes get
        // -1.
        equipmentSetInfo.subWeapon = (m_currentClassType == Character.eClass.DemonHunter || m_currentClassType == Character.eClass.Knight) ?
            SetDefaultAvatar(eEquipType.EquipType_Weapon) : -1;

        equipmentSetInfo.head       = SetDefaultAvatar(eEquipType.EquipType_Head);                  // 기본 티어 장비
        equipmentSetInfo.body       = SetDefaultAvatar(eEquipType.EquipType_Body);                  // 기본 티어 장비

        equipmentSetInfo.special    = SetDefaultAvatar(eEquipType.EquipType_Special);          // Avatar or Item

        if (m_userEquipItemData.ItemRack != null)
        {
            foreach (ItemInfo itemInfo in m_userEquipItemData.ItemRack)                              
            {
                if (itemInfo.EquipType == eEquipType.EquipType_Weapon)
                {
                    PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)itemInfo.GeneralTypeCode);
                    if (item != null)
                    {
                        equipmentSetInfo.weapon = item.partModelCode;

                        equipmentSetInfo.subWeapon = (m_currentClassType == Character.eClass.DemonHunter || m_currentClassType == Character.eClass.Knight) ?
                            item.partModelCode : equipmentSetInfo.subWeapon;
                    }
                }
            }
        }

        if (m_userEquipItemData.AvatarRack != null)
        {
            foreach (AvatarInfo avatarInfo in m_userEquipItemData.AvatarRack)                          
            {
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatar = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarInfo.GeneralTypeCode);
                if (avatar != null)
                {
                    switch (avatar.equipType)
                    {
                        case eEquipType.EquipType_Weapon:
                            equipmentSetInfo.weapon = avatar.avatarPartsGeneralCode;
                            equipmentSetInfo.subWeapon = (m_currentClassType == Character.eClass.DemonHunter || m_currentClassType == Character.eClass.Knight) ?
                                avatar.avatarPartsGeneralCode : equipmentSetInfo.subWeapon;
                            break;
                        case eEquipType.EquipType_Head:
                            equipmentSetInfo.head = avatar.avatarPartsGeneralCode;
                            break;
                        case eEquipType.EquipType_Body:
                            equipmentSetInfo.body = avatar.avatarPartsGeneralCode;
                            break;
                        case eEquipType.EquipType_Special:
                            equipmentSetInfo.special = avatar.avatarPartsGeneralCode;
                            break;
                    }
                }
            }
        }

        // The finished set is sent to the entity as an EquipItems event.
        EquipItems equipItemsMessage = EquipItems.Create();
        equipItemsMessage.equipItemsInfo = equipmentSetInfo;
        entity.SendEvent(equipItemsMessage);
    }

    int SetDefaultAvatar( eEquipType equipType )
    {
        // Reads avatar set 1 for the current class, which must exist. The method returns 0 when
        // the avatar for the requested part is missing or the equip type is not listed.
        PelveBex.EvilOfDarkness.GameDatascript.AvatarSet avatarSet  = EodGameDatascriptManager.Get.AvatarSetTable.GetData(m_currentClassType, 1);

        switch( equipType )
        {
            case eEquipType.EquipType_Weapon:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarWeapon  = EodGameDatascriptManager.Get.AvatarTable.GetData( avatarSet.avatarIndexWeapon );
                if( avatarWeapon != null )
                {
                    return avatarWeapon.avatarPartsGeneralCode;
                }
            break;

            case eEquipType.EquipType_Head:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarHead  = EodGameDatascriptManager.Get.AvatarTable.GetData( avatarSet.avatarIndexHead );
                if( avatarHead != null )
                {
                    return avatarHead.avatarPartsGeneralCode;
                }
            break;

            case eEquipType.EquipType_Body:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarBody  = EodGameDatascriptManager.Get.AvatarTable.GetData( avatarSet.avatarIndexBody );
                if( avatarBody != null )
                {
                    return avatarBody.avatarPartsGeneralCode;
                }
            break;

            case eEquipType.EquipType_Special:
                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarSpecial  = EodGameDatascriptManager.Get.AvatarTable.GetData( avatarSet.avatarIndexSpecial );
                if( avatarSpecial != null )
                {
                    return avatarSpecial.avatarPartsGeneralCode;
                }
            break;
        }

        return 0;
    }

    IEnumerator ActivatePlayer(EodEntity player)
    {
        // 캐릭터 리소스가 로딩이 완료될때 까지 잠시 대기
        while (EodResourceManager.Get.HasResourceAsyncLoad)
        {
            yield return null;
        }

        player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Win, false);
    }

    private void SetRankUserCharacterInfo()
    {
        m_rankUserCharacterInfo.SetRankUserCharacterInfo( m_transcendUserData, m_userEquipItemData, entity );
    }

    private void CreateEquipItemSlot()
    {

        // Grid children from earlier calls are hidden before the new slots are added.
        for (int i = 0; i < m_gridItemEquipSlot.transform.childCount; i++)
        {
            m_gridItemEquipSlot.transform.GetChild(i).gameObject.SetActive(false);
        }

        // If the slot prefab cannot be created, no slots are added and SetEquipItemSlot has
        // nothing new to fill.
        GameObject prefab = EodUIManager.Get.CreateSubUI("RankUserViewEquipItemSlot");

        if (prefab == null)
            return;

        List<eEquipType> eEquipTypeList = new List<eEquipType>();

        // The order of this list sets the order of the slots in the grid.
        eEquipTypeList.Add(eEquipType.EquipType_Head);             // Head
        eEquipTypeList.Add(eEquipType.EquipType_Weapon);         // Weapon
        eEquipTypeList.Add(eEquipType.EquipType_Body);             // Body
        eEquipTypeList.Add(eEquipType.EquipType_Feet);             // Feet
        eEquipTypeList.Add(eEquipType.EquipType_Neck);             // Necklace
        eEquipTypeList.Add(eEquipType.EquipType_ArtifactSkin);     // 느완 one
        eEquipTypeList.Add(eEquipType.EquipType_Ring);             // Ring
        eEquipTypeList.Add(eEquipType.EquipType_ArtifactSuit);     // 느완 two

        foreach (eEquipType equipType in eEquipTypeList)
        {
            GameObject slot = NGUITools.AddChild(m_gridItemEquipSlot.gameObject, prefab);
            EodUIRankUserViewEquipItemSlot itemSlot = slot.GetComponent<EodUIRankUserViewEquipItemSlot>();
            itemSlot.SetRankUserViewEquipItemSlot(equipType);

            equipSlots.Add(itemSlot);
        }

        // Asks the grid to lay out the newly added children.
        m_gridItemEquipSlot.repositionNow = true;
    }

    public void ReceiveUserRankingInfo(int nClass, string strNick, long rank, TranscendUserData mTranscendUserData )
    {
    }

    public void OnClickClose()
    {
        // Ignored while more than one finger is down. Close leaves the current state.
        if (UnityEngine.Input.touchCount > 1)
            return;
        EodStateManager.Get.OutState();
    }

    public void OnClickGoToeBack()
    {
        // Ignored during multi-touch. The back button instead removes this window by its UI name.
        if (UnityEngine.Input.touchCount > 1)
            return;
        EodUIManager.Get.RemoveUI("RankUserViewWindow");
    }
}
