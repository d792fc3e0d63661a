/*
 * Runs the character select screen. When the screen is shown, it clears the selection and then
 * either opens nickname creation or asks the game server for player data. The reply fills the
 * shared slot infos in EodDataManager and puts a 3D preview model of the chosen character on
 * screen. Picking a slot writes SelectCharacterID, selectClassType and SelectedCharacter into
 * EodDataManager and loads the preview, built from server equipment or from a default avatar set
 * for the class. Starting the game sends a select-character request, and its reply fills the
 * character's full data before OnClickCharacterSelect is raised. After player data arrives, saved
 * registry records are checked for an unfinished party or occupation game on the same server and
 * for a pending purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using PelveBex.EvilOfDarkness.Data;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Client;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;
using Character = PelveBex.EvilOfDarkness.Define.Character;
using Entity = PelveBex.EvilOfDarkness.Client.Entity;

public partial class EodUICharacterSelect : EodUIBase
{
    public enum eBUTTON_TYPE
    {
        eCREATE,
        eLOCK,
        eSELECT,
        eMAX,
    }

    public enum eCREATE_BTN_TYPE
    {
        eCREATE,
        eLOCK,
        eMAX,
    }

   
    /// <summary>
    /// Costume set picker. OnClickAvatarSet opens it for the current class, and the screen is
    /// hidden again each time it is shown.
    /// </summary>
    public EodUICharacterSelectAvatarEquip avatarSetSelectWindow;
    public EodUICharacterSelectButtonManager m_CharacterSelectButtonManager;
    public EodUICharacterDataInfoManager m_characterDataInfoManager;
    /// <summary>
    /// charMain is the parent the preview model is placed under, at local origin.
    /// m_characterSelectMainPanel is kept hidden until player data has been received.
    /// </summary>
    public GameObject charMain, m_characterSelectMainPanel;
    /// <summary>
    /// The preview model currently on screen. It is replaced by each LoadCharacter(int) call and
    /// destroyed by DestroyCharacter.
    /// </summary>
    public EodEntity m_UIEntity;
    public SfRotationToDragPlan characterRotation;
    /// <summary>
    /// UI slots indexed in step with EodDataManager's slot data list. SetCharacterSlotInfo indexes
    /// this list with the data list's count, so it must hold at least that many entries.
    /// </summary>
    public List<EodUICharacterSelectSlot> characterSlotList = new List<EodUICharacterSelectSlot>();
    /// <summary>
    /// Slot of the loaded character, or -1 when none is selected. OnStartGamePlay will only send a
    /// start request when this is above -1.
    /// </summary>
    public int nowSelectSlotIndex = -1;

    public GameObject m_BtnTestChangeHero0;
    public GameObject m_BtnTestChangeHero1;
    public GameObject m_BtnTestChangeHero2;

    public GameObject btnAvatarSelect;
    public UILabel labelCharacterSelect;
    public UILabel labelBerserkerDesc;
    public UILabel labelDemonHunterDesc;
    public UILabel labelArchonDesc;
    public UILabel labelGameStart;
    public UILabel labelEquipAvataSet;
    public UILabel labelVersionText;
    public UITable TableAvatarIcons;
    public UIToggle toggleRepresentCharacter;

    /// <summary>
    /// Cycling indices (0 to 3) into the per-class test equipment arrays, one for each
    /// OnClickTestChangeHero_N handler.
    /// </summary>
    int m_CharacterSlot0Index = 0;
    int m_CharacterSlot1Index = 0;
    int m_CharacterSlot2Index = 0;
    int m_CharacterSlot3Index = 0;
    /// <summary>
    /// Avatar set number used by LoadCharacter() to dress the preview. It is set from a costume
    /// slot, from the class defaults in SetAvatarBaseSetNumber, or reset to 0 on delete.
    /// </summary>
    public int nowAvatarSetNumer = 0;
    /// <summary>
    /// Counts retry offers in ReSendNetworkConnectionCharInfoData. It is reset to 0 each time the
    /// screen is shown.
    /// </summary>
    public int networkConnectionCharInfoDataCount = 0;
    public Character.eClass nowCharacterClass = Character.eClass.None;

    /// <summary>
    /// Set only after a successful select-character reply. While it is true, OnStartGamePlay sends
    /// no further request.
    /// </summary>
    bool bGameStart = false;
    /// <summary>
    /// Becomes true once a successful player data reply has been processed, and is cleared again
    /// when the screen is shown.
    /// </summary>
    public bool m_checkCharacterInfoData = false;

    public eNetworkState m_networkState = eNetworkState.eNone;

    public string strTestTitle = string.Empty;

    /// <summary>
    /// Invoked once a select-character reply succeeds, after bGameStart and the chat server flag
    /// have been set.
    /// </summary>
    public Action OnClickCharacterSelect;

    [SerializeField]
    public EquipmentSetInfo[] TestEquipmentSetBerserker;
    public EquipmentSetInfo[] TestEquipmentSetDemonHunter;
    public EquipmentSetInfo[] TestEquipmentSetArchon;
    public EquipmentSetInfo[] TestEquipmentSetKnight; // 나이트는 현재 없음.

    /// <summary>
    /// Handlers are kept in fields, so the assigned OnTransfer and OnComplete callbacks stay
    /// reachable from this component until the reply comes back.
    /// </summary>
    GetPlayerDataEvent getPlayerDataEvent;
    SelectPlayerCharacterEvent selectPlayerCharacterEvent;
    ChangeRepresentativeCharacterEvent changeRepresentativeCharacterEvent;

    

    /// <summary>
    /// Guild coin count from the player data reply. OnCompleteSelectPlayerCharacter later adds it
    /// to the selected character's goods, so player data must arrive before a character is
    /// selected.
    /// </summary>
    int m_GuildCoin;

    /// <summary>
    /// Hides the test buttons, asks the CDN manager to reload, and gives every slot a fresh
    /// CharacterInfo whose class is the slot number cast to eClass. Because of that cast, the slot
    /// index and the class value coincide in the lookups used later.
    /// </summary>
    private void Awake()
    {
        NGUITools.SetActive(m_BtnTestChangeHero0, false);
        NGUITools.SetActive(m_BtnTestChangeHero1, false);
        NGUITools.SetActive(m_BtnTestChangeHero2, false);

        EodCdnDownManager.Get.ReLoadCdnStart = true;
        EodCdnDownManager.Get.ReLoadInfomationStart = true;

        foreach ( CSlostData  slotData in EodDataManager.Get.SlotDataList)
        {
            slotData.m_CharacterInfo = new CharacterInfo((Character.eClass)slotData.m_Slot);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Labels are cleared first, so a missing text entry leaves a blank label instead of text from
    /// an earlier language. They are then refilled from the table for the current language.
    /// </summary>
    public void InitializeText()
    {
        labelCharacterSelect.text = string.Empty;
        labelBerserkerDesc.text = string.Empty;
        labelDemonHunterDesc.text = string.Empty;
        labelArchonDesc.text = string.Empty;
        labelGameStart.text = string.Empty;

        labelCharacterSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_NickNameCreate_System_CharacterSelectTitle_CharacterSelect);
        labelBerserkerDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_CharacterSelect_Description_Popup_0);
        labelDemonHunterDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_CharacterSelect_Description_Popup_1);
        labelArchonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_CharacterSelect_Description_Popup_2);
        labelGameStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_NickNameCreate_System_DeleteCharacter_GameStart);
    }

    /// <summary>
    /// Each time the screen becomes visible, it resets the scene and state position, the text, the
    /// preview, the panels and the selection. It then takes one of two paths: an empty or null
    /// nickname opens the "CharacterName" UI, and any other nickname requests player data, which
    /// leads to OnCompleteGetPlayerData.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.CharacterSelectUIState;
            EodStateManager.Get.InState(eStatePosition.CharacterSel);

            m_networkState = eNetworkState.eNone;
            m_checkCharacterInfoData = false;

            InitializeText();
            // Any preview from a previous visit is removed before the panels are hidden, so no
            // stale model remains under charMain.
            DestroyCharacter();
            SetVersionText();
            ActiveCharacterSelectMainPanel(false);
            ActiveEquipAvatarWindow(false);
            // This runs while nowCharacterClass still holds the class from the last visit; it is
            // reset to None a few lines below.
            ActiveBtnAvatarSelect(false);
            ActiveCharacterDataInfoManager(true);

            nowCharacterClass = Character.eClass.None;
            nowSelectSlotIndex = -1;
            networkConnectionCharInfoDataCount = 0;

            EodDataManager.Get.SelectCharacterID = -1;
            EodDataManager.Get.selectClassType = Character.eClass.None;

            // Slots are reset to their default look before any data arrives. SetCharacterSlotInfo
            // or the player data reply fills them afterwards.
            for (int i = 0; i < characterSlotList.Count; ++i)
            {
                characterSlotList[i].SetCharacterSelectSlot();
            }

            // Only a nickname that is null or exactly empty sends the player to nickname creation.
            // Any other string, including whitespace, goes straight to the server request.
            if (EodDataManager.Get.Nickname == string.Empty || EodDataManager.Get.Nickname == null)
            {
                m_networkState = eNetworkState.eCreateNickName;
                // 닉네임 생성 창을 켜준다.
                EodUIManager.Get.SetVisible("CharacterName", true);
            }
            else
            {
                m_networkState = eNetworkState.eSelectCharacter;
                SendNetworkGetPlayerData();
            }
        }
    }


    /// <summary>
    /// DestroyImmediate removes the model within the same frame, so the model that
    /// LoadCharacter(int) creates next never shares charMain with the old one. Afterwards, Unity's
    /// overloaded null check makes m_UIEntity compare equal to null.
    /// </summary>
    public void DestroyCharacter()
    {
        if (m_UIEntity != null)
        {
            DestroyImmediate(m_UIEntity.gameObject);
        }
    }

    public void ActiveCharacterSelectMainPanel(bool bCheck)
    {
        NGUITools.SetActive(m_characterSelectMainPanel.gameObject, bCheck);
    }

    public void ActiveEquipAvatarWindow(bool bCheck)
    {
        NGUITools.SetActive(avatarSetSelectWindow.gameObject, bCheck);
    }

    /// <summary>
    /// Shows or hides the costume button and rebuilds the icon table from the table entries for
    /// nowCharacterClass.
    /// </summary>
    public void ActiveBtnAvatarSelect(bool bCheck)
    {
        NGUITools.SetActive(btnAvatarSelect, bCheck);

        // The costume icons are rebuilt for the current class even when the button is being
        // hidden. When the class is None, the table lookup decides whether anything is built.
        List<AvatarSet> avatarSetList = EodGameDatascriptManager.Get.AvatarSetTable.GetDatas(nowCharacterClass);

        if (avatarSetList != null)
        {
            GameObject preb = EodUIManager.Get.CreateSubUI("CharacterSelectAvatarSetSlot");

            // If the slot prefab cannot be created, the method returns before the existing icons
            // are cleared, so the old icons stay.
            if (preb == null)
            {
                return; 
            }

            // Old icons are destroyed immediately, so the reposition below lays out only the new
            // children.
            foreach (Transform trans in TableAvatarIcons.GetChildList())
            {                
                DestroyImmediate(trans.gameObject);
            }

            foreach (AvatarSet avatarSetdata in avatarSetList)
            {
                // Only sets flagged isShopShow get an icon. For example, with four table sets of
                // which one is hidden, three icons are added.
                if (!avatarSetdata.isShopShow)
                {
                    continue;
                }
                GameObject newObj = NGUITools.AddChild(TableAvatarIcons.gameObject, preb);
                newObj.GetComponent<EodUICharacterSelectAvatarSetSlot>().SetAvatarSetSlot(this, avatarSetdata, avatarSetdata.setNumber);
            }
            // Asks the NGUI table to lay out its children again on its next update, now that icons
            // have been added.
            TableAvatarIcons.repositionNow = true;
        }
    }

    public void ActiveCharacterDataInfoManager(bool bCheck)
    {
        NGUITools.SetActive(m_characterDataInfoManager.gameObject, bCheck);
    }

    /// <summary>
    /// Offers a retry twice and then gives up. Starting from 0 after SetVisible, the first call
    /// raises the count to 1 and the second to 2; both show the retry text, where OK resends the
    /// player data request and Cancel quits. The third call finds the count at 2 and shows a
    /// message whose only action quits the application.
    /// </summary>
    public void ReSendNetworkConnectionCharInfoData()
    {
        if (networkConnectionCharInfoDataCount < 2)
        {
            ++networkConnectionCharInfoDataCount;

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_NetworkGetServerListTryAgainString), OnMessageOk, OnMessageCancel);
        }
        else
        {
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_NetworkGetServerListNotServerString), OnMessageQuit);
        }
    }

    /// <summary>
    /// Rebuilds every slot from EodDataManager's slot data and reselects the slot each one
    /// remembers. nSlotNumber is not read. Because OnSelectCharacter is called for every slot whose
    /// LastSelectCharacterID is above -1, the last such slot in list order ends up selected.
    /// </summary>
    public void SetCharacterSlotInfo( int nSlotNumber)
    {
        DestroyCharacter();

        // The selection is cleared before the loop, so OnSelectCharacter finds nowSelectSlotIndex
        // different from the remembered slot and loads its model again.
        nowSelectSlotIndex = -1;
        EodDataManager.Get.SelectCharacterID = -1;
        EodDataManager.Get.selectClassType = Character.eClass.None;
        EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.CharacterSelectUIState;
        EodStateManager.Get.InState(eStatePosition.CharacterSel);

        // The icon table is first rebuilt for the current class and hidden. After the loop it is
        // rebuilt and shown for whatever class the reselection left in nowCharacterClass.
        ActiveBtnAvatarSelect(false);
        List<CSlostData> slotDataList = EodDataManager.Get.GetSlotDataList();

        for ( int i = 0; i < slotDataList.Count; ++i)
        {
            characterSlotList[i].SetCharacterSelectSlot(slotDataList[i].m_CharacterInfo);

            if( slotDataList[i].m_CharacterInfo.LastSelectCharacterID > -1)
            {
                OnSelectCharacter(slotDataList[i].m_CharacterInfo.LastSelectCharacterID);
            }
        }

        ActiveBtnAvatarSelect(true);
    }

    /// <summary>
    /// Receives a chosen costume set number and redresses the current preview with it. The model
    /// must already exist, because LoadCharacter() sends its event to m_UIEntity.
    /// </summary>
    public void SetSelectAvatarSet(int nSlotNumber)
    {
        nowAvatarSetNumer = nSlotNumber;
        SetCharacterInfo();
    }

    void SetCharacterInfo()
    {
        LoadCharacter();
    }

    /// <summary>
    /// Picks the default avatar set for the class: Berserker 2, DemonHunter 5, Archon and Knight 1.
    /// Any other class, such as None, leaves nowAvatarSetNumer unchanged.
    /// </summary>
    void SetAvatarBaseSetNumber(Character.eClass eClassType)
    {
        switch( eClassType)
        {
            case Character.eClass.Berserker:
                nowAvatarSetNumer = 2;
                break;
            case Character.eClass.DemonHunter:
                nowAvatarSetNumer = 5;
                break;
           
            case Character.eClass.Archon:
            case Character.eClass.Knight:
                nowAvatarSetNumer = 1;
                break;
        }
    }

    /// <summary>
    /// Syncs the representative toggle with the selected character. It is off when nothing is
    /// selected (ID below 0) or when the character has no server ID (CharacterID 0), and on only
    /// when the server ID equals m_RepresentativeCharacterID. If the info lookup returns null, the
    /// toggle keeps its value.
    /// </summary>
    void SetRepresentCharacter()
    {
        if (0 > EodDataManager.Get.SelectCharacterID)
        {
            toggleRepresentCharacter.value = false;

            return;
        }

        CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterData != null)
        {
            if (characterData.CharacterID == 0)
            {
                toggleRepresentCharacter.value = false;
                return;
            }

            toggleRepresentCharacter.value = (EodDataManager.Get.m_RepresentativeCharacterID == characterData.CharacterID) ? true : false;
        }
    }

    /// <summary>
    /// Handles the representative toggle click. Multi-touch input is ignored. A character with no
    /// server ID is refused and the toggle forced off. A character that is already the
    /// representative has its toggle forced back on with a notice. Otherwise a change request is
    /// sent, and its reply sets the toggle. A null info does nothing.
    /// </summary>
    public void OnClickSelectRepresentCharacter()
    {
        if (Input.touchCount > 1) return;

        CharacterInfo characterData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterData != null)
        {
            if (characterData.CharacterID == 0)
            {
                toggleRepresentCharacter.value = false;

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 정보가 아직 없습니다. 다시 한번 시도해주세요.
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_ChangeRepresentativeCharacter_CheckCharacterInfoDB), null, null);
                return;
            }

            bool isRepresen = EodDataManager.Get.m_RepresentativeCharacterID == characterData.CharacterID ? true : false;

            if (isRepresen)
            {
                toggleRepresentCharacter.value = true;
                // 이미 대표 캐릭터입니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_ChangeRepresentativeCharacter_IsRepresentationCharacter), null, null);
                return;
            }
            else
            {
                SendNetworkEventChangeRepresentativeCharacter();
            }
        }
    }

    /// <summary>
    /// Builds an equipment set from the generated avatar list for nowCharacterClass and
    /// nowAvatarSetNumer and sends it to the preview model. Part types missing from the list keep
    /// EquipmentSetInfo's defaults.
    /// </summary>
    void LoadCharacter()
    {              
        List<AvatarInfo> avatarList = PlayerDataGenerator.MakeSetAvatar(nowCharacterClass, nowAvatarSetNumer);
        EquipmentSetInfo equipments = new EquipmentSetInfo();

        foreach ( AvatarInfo avatarInfo in avatarList)
        {
            switch (avatarInfo.EquipType)
            {
                case eEquipType.Head: equipments.head = avatarInfo.PartModelCode; break;
                case eEquipType.Body: equipments.body = avatarInfo.PartModelCode; break;
                case eEquipType.Special: equipments.special = avatarInfo.PartModelCode; break;

                case eEquipType.Weapon:
                    equipments.weapon = avatarInfo.PartModelCode;
                    // For DemonHunter and Knight, the weapon part code also fills subWeapon, so
                    // the second hand gets the same model.
                    if ( nowCharacterClass == Character.eClass.DemonHunter || nowCharacterClass == Character.eClass.Knight)
                    {
                        equipments.subWeapon = avatarInfo.PartModelCode;
                    }
                    break;
            }
        }

        Entity.EquipItems entity = Entity.EquipItems.Create();
        entity.equipItemsInfo = equipments;
        // The event goes to the live preview model, so this needs m_UIEntity to exist.
        m_UIEntity.SendEvent(entity);

        
    }

    public void OnSelectChar_ComingSoon()
    {
        // UIToggle.current is the toggle whose change NGUI is reporting during this callback.
        bool bIsOn = UIToggle.current.value;
        if( bIsOn)
        {
            for (int i = 0; i < 4; ++i)
            {
                SetCharacterVisible(i, false);
            }
        }
    }

    /// <summary>
    /// Replaces the preview model with one for the given character. If CharacterID is above 0, the
    /// model is built from that character's stored data. Otherwise it is built from the class
    /// default avatar set. The info lookup must return a non-null result, because _info is read
    /// without a check.
    /// </summary>
    GameObject LoadCharacter(int id)
    {
        DestroyCharacter();

        CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(id);
        if (_info.CharacterID > 0)
        {
            m_UIEntity = EntityBuilder.CreateUIPlayer(_info);
        }
        else
        {
            // The default set number comes from _info.ClassType, but the model is built for
            // nowCharacterClass, so callers set nowCharacterClass first (OnSelectCharacter does
            // this from the same info).
            SetAvatarBaseSetNumber(_info.ClassType);
            m_UIEntity = EntityBuilder.CreateCharacterUIPlayer(nowCharacterClass, nowAvatarSetNumer, false);
        }

        // The model is switched on by the coroutine only after pending async resource loads
        // finish.
        StartCoroutine(ActivatePlayer(m_UIEntity));

        // Shrinks the model on screens taller than 9:16 (0.5625) height over width. At 1920x1080
        // the ratio is 0.5625 and the scale is 1. At 2048x1536 the ratio is 0.75 and the scale is
        // 0.5625 / 0.75 = 0.75. At 2340x1080 the ratio is about 0.46 and the scale of about 1.22
        // is capped to 1.
        float ratio = (float) Screen.height / Screen.width;
        float ratioDefault = 0.5625f;
        float cameraValue = ratioDefault / ratio;
        cameraValue = cameraValue > 1f ? 1f : cameraValue;

        m_UIEntity.transform.parent = charMain.transform;
        m_UIEntity.transform.localPosition = Vector3.zero;
        m_UIEntity.transform.localRotation = Quaternion.identity;
        m_UIEntity.transform.localScale = new Vector3(cameraValue, cameraValue, cameraValue);

        Animator anim = m_UIEntity.GetComponentInChildren<Animator>();

        if (anim != null)
        {
            // Root motion is turned off, so the preview's animation cannot move it away from
            // charMain's origin.
            anim.applyRootMotion = false;
        }

        return m_UIEntity.gameObject;
    }

    /// <summary>
    /// Waits frame by frame while the resource manager reports async loads in progress, then
    /// enables the model and starts it in the Win state.
    /// </summary>
    IEnumerator ActivatePlayer(EodEntity player)
    {
        while (EodResourceManager.Get.HasResourceAsyncLoad)
        {
            yield return null;
        }

        player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Win, false);
    }

    /// <summary>
    /// Loads the model for the given id, zeroes the drag rotation through Sample with identity
    /// Euler angles, and keeps the model at height 0 under charMain.
    /// </summary>
    void SetCharacterVisible(int id, bool Visible)
    {
        if (Visible)
        {
            GameObject characterObj = LoadCharacter(id);

            if (characterObj == null)
            {
                return;
            }

            characterRotation.Sample(Quaternion.identity.eulerAngles);

            if (Visible)
            {
                characterObj.transform.localPosition = new Vector3(characterObj.transform.localPosition.x, 0.0f, characterObj.transform.localPosition.z);
            }
            else
            {
                characterObj.transform.localPosition = new Vector3(characterObj.transform.localPosition.x, -2000.0f, characterObj.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Hides the three test hero buttons; nSlot is not read.
    /// </summary>
    void SetTestEquipChange(int nSlot)
    {
        NGUITools.SetActive(m_BtnTestChangeHero0, false);
        NGUITools.SetActive(m_BtnTestChangeHero1, false);
        NGUITools.SetActive(m_BtnTestChangeHero2, false);
    }

    /// <summary>
    /// Dresses the current preview with a given equipment set. m_UIEntity must exist.
    /// </summary>
    public void SetTestEquipments(EquipmentSetInfo equipments)
    {
        Entity.EquipItems entity = Entity.EquipItems.Create();
        entity.equipItemsInfo = equipments;
        m_UIEntity.SendEvent(entity);
    }

    /// <summary>
    /// Shows the build version with a leading "v".
    /// </summary>
    void SetVersionText()
    {
        labelVersionText.text = string.Format("v{0}", PelveBex.EvilOfDarkness.Version.Text);
    }

    /// <summary>
    /// Picks the test equipment array for the class and applies the entry at nIndex. A class
    /// without an array (None, or an unassigned field) returns without change.
    /// </summary>
    void ChangeEquipmentSet(Character.eClass eCharacterType, int nIndex)
    {
        EquipmentSetInfo[] equipmentsSets = null;

        switch (eCharacterType)
        {
            case Character.eClass.Berserker: equipmentsSets = TestEquipmentSetBerserker; break;
            case Character.eClass.DemonHunter: equipmentsSets = TestEquipmentSetDemonHunter; break;
            case Character.eClass.Archon: equipmentsSets = TestEquipmentSetArchon; break;
            case Character.eClass.Knight: equipmentsSets = TestEquipmentSetKnight; break;
        }

        if (equipmentsSets == null)
        {
            return;
        }

        SetTestEquipments(equipmentsSets[nIndex]);
    }

    public void SetSelectCharacterDataInfo()
    {
        m_characterDataInfoManager.SetEodUICharacterDataInfoManager();
    }

    /// <summary>
    /// Writes each Facebook login result to the on-screen log. Complete and IsLoggedIn also log
    /// whether FB.IsLoggedIn is true, and Fail or any other value logs a failure line.
    /// </summary>
    void FacebookLoginResult(eFBLoginResult result)
    {
        EodLogManager.Get.LogToGUI("FacebookLoginResult : " + result.ToString(), this);
        switch (result)
        {
            case eFBLoginResult.Complete:
            case eFBLoginResult.IsLoggedIn:
                {
                    if (FB.IsLoggedIn)
                    {
                        EodLogManager.Get.LogToGUI("로그인 성공", this);
                    }
                    else
                    {
                        EodLogManager.Get.LogToGUI("로그인 안됨", this);
                    }
                }
                break;
            case eFBLoginResult.Fail:
            default:
                {
                    EodLogManager.Get.LogToGUI("로그인 실패", this);
                }
                break;
        }
    }

    /// <summary>
    /// Passed to FBInit when player data arrives. It logs the init result and, on Complete, whether
    /// a Facebook session is logged in.
    /// </summary>
    void FacebookInitResult(eFBInitResult result)
    {
        EodLogManager.Get.LogToGUI("페이스북 초기화 : " + result.ToString(), this);
        switch (result)
        {
            case eFBInitResult.Complete:
                {
                    if (FB.IsLoggedIn)
                    {
                        EodLogManager.Get.LogToGUI("로그인 성공", this);
                    }
                    else
                    {
                        EodLogManager.Get.LogToGUI("로그인 안됨", this);
                    }
                    break;
                }
            case eFBInitResult.Fail:
            default:
                {
                    EodLogManager.Get.LogToGUI("초기화 실패", this);
                }
                break;
        }
    }


    /// <summary>
    /// Retry chosen in ReSendNetworkConnectionCharInfoData: the player data request is sent again.
    /// </summary>
    void OnMessageOk()
    {
        SendNetworkGetPlayerData();
    }

    void OnMessageCancel()
    {
        EodGameManager.Get.QuitApplication();
    }

    void OnMessageQuit()
    {
        EodGameManager.Get.QuitApplication();
    }

    public void OnFinishCharacterSelectMove()
    {
        ActiveCharacterDataInfoManager(true);
    }

    void OnCreateCharacter()
    {
    }

    void OnGameOption()
    {
    }

    /// <summary>
    /// Each click applies the next Berserker test set and advances the index, wrapping after 3:
    /// indices run 0, 1, 2, 3, 0.
    /// </summary>
    public void OnClickTestChangeHero_0()
    {
        ChangeEquipmentSet(Character.eClass.Berserker, m_CharacterSlot0Index);

        ++m_CharacterSlot0Index;

        if (m_CharacterSlot0Index >= 4 )
        {
            m_CharacterSlot0Index = 0;
        }
    }


    /// <summary>
    /// Same cycling as hero 0, for DemonHunter.
    /// </summary>
    public void OnClickTestChangeHero_1()
    {
        ChangeEquipmentSet(Character.eClass.DemonHunter, m_CharacterSlot1Index);

        ++m_CharacterSlot1Index;

        if (m_CharacterSlot1Index >= 4)
        {
            m_CharacterSlot1Index = 0;
        }
    }

    /// <summary>
    /// Same cycling as hero 0, for Archon.
    /// </summary>
    public void OnClickTestChangeHero_2()
    {
        ChangeEquipmentSet(Character.eClass.Archon, m_CharacterSlot2Index);

        ++m_CharacterSlot2Index;

        if (m_CharacterSlot2Index >= 4)
        {
            m_CharacterSlot2Index = 0;
        }
    }

    /// <summary>
    /// Same cycling for Knight. TestEquipmentSetKnight must hold four entries for these indices.
    /// </summary>
    public void OnClickTestChangeHero_3()
    {
        ChangeEquipmentSet(Character.eClass.Knight, m_CharacterSlot3Index);

        ++m_CharacterSlot3Index;

        if (m_CharacterSlot3Index >= 4)
        {
            m_CharacterSlot3Index = 0;
        }
    }

    public void OnClickSetting()
    {
        if (Input.touchCount > 1) return;
    }


    /// <summary>
    /// Selects the character stored under nSlotIndex. Class and selection are written to
    /// EodDataManager first, and the representative toggle is synced. A character whose InstanceID
    /// is below 0 sends the player to the "CharacterCreate" UI. Otherwise the costume button is
    /// shown and, only when a different slot is chosen, the choice is saved as last selected and
    /// the model is loaded. Clicking the current slot again does not reload it.
    /// </summary>
    public void OnSelectCharacter(int nSlotIndex)
    {
        // The returned info is read without a null check, so nSlotIndex must name an existing
        // slot.
        CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(nSlotIndex);
        nowCharacterClass = _info.ClassType;

        EodDataManager.Get.SelectCharacterID = nSlotIndex;
        EodDataManager.Get.selectClassType = _info.ClassType;

        SetRepresentCharacter();

        // 생성되어 있지 않으면
        if (_info.InstanceID < 0)
        {
            EodUIManager.Get.SetVisible("SelectCharacter", false);
            EodUIManager.Get.SetVisible("CharacterCreate", true);
        }
        else
        {
            ActiveBtnAvatarSelect(true);

            if (nowSelectSlotIndex != nSlotIndex)
            {
                EodDataManager.Get.SetLastSelectCharacterID(nSlotIndex, nSlotIndex);

                nowSelectSlotIndex = nSlotIndex;

                EodDataManager.Get.SelectCharacterID = nowSelectSlotIndex;

                PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetData(_info.GeneralTypeCode);
                // The preview loads only when the character table knows the info's
                // GeneralTypeCode. If it does not, the slot is still marked selected but no model
                // appears.
                if (data != null)
                {
                    EodDataManager.Get.SelectedCharacter = _info;
                    SetCharacterVisible(_info.InstanceID, true);
                }
            }

        }
    }

    /// <summary>
    /// Multi-touch input is ignored. With a slot selected, the start request goes out unless an
    /// earlier one has already succeeded. With nothing selected, one of two notices is shown,
    /// chosen by CheckCreateCharacter.
    /// </summary>
    public void OnStartGamePlay()
    {
        if (Input.touchCount > 1) return;

        if (nowSelectSlotIndex > -1)
        {
            if (bGameStart == false)
            {

                SendNetworkSelectPlayerCharacter();
            }
        }
        else
        {
            if (EodDataManager.Get.CheckCreateCharacter())
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 캐릭터를 선택해야합니다.
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_CharacterSelect_Nickanmecreate_SystemMessage), null, null);
            }
            else
            {
                // 슬롯에 빈 자리를 만들던지, 삭제를 진행하지 않으면 진행이 불가능합니다.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_CharacterSelect_NicknameCreate_FindFault), null, null);
            }
        }
    }

    /// <summary>
    /// Multi-touch input is ignored. The avatar set number is reset so the next preview starts from
    /// the class default. Offline, the deletion is saved to the local account and the slots are
    /// rebuilt and reselected.
    /// </summary>
    public void OnClickDeleteCharacter()
    {
        if (Input.touchCount > 1) return;

        nowAvatarSetNumer = 0;

        if (EodGameManager.Get.NetworkConnectionState == false)
        {
            Account.SaveSelectDeleteCharacter(nowSelectSlotIndex);

                EodDataManager.Get.AccountInfo.Save();
                EodDataManager.Get.SetSlotInformation();
                SetCharacterSlotInfo(nowSelectSlotIndex);
        }
        else
        {
            SendNetworkDeleteCharacter();
        }        
    }

    public void OnClickAvatarSet()
    {
        if (Input.touchCount > 1) return;

        if (nowCharacterClass == Character.eClass.None)
        {
            return;
        }

        ActiveEquipAvatarWindow(true);
        avatarSetSelectWindow.SetAvatarSetSelect(nowCharacterClass);
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1) return;

        EodStateManager.Get.OutState();
    }


    void SendNetworkDeleteCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
    }


    /// <summary>
    /// The callbacks are assigned before Transfer, so the request is filled by
    /// OnTransferGetPlayerData and the reply is routed to OnCompleteGetPlayerData. The waiting UI
    /// shown here is removed at the end of that reply handler.
    /// </summary>
    public void SendNetworkGetPlayerData()
    {
       EodUIManager.Get.CreateWaitingUI(true, true, true);

        getPlayerDataEvent = EodNetworkManager.Get.GetEventHandlerTest<GetPlayerDataEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ePROTOCOL_5012_GAME_CLIENT_GET_PLAYER_DATA);
        getPlayerDataEvent.OnTransfer = OnTransferGetPlayerData;
        getPlayerDataEvent.OnComplete = OnCompleteGetPlayerData;

        getPlayerDataEvent.Transfer();
    }

    /// <summary>
    /// Puts the stored auto-login number into the request as its authentication number. If the
    /// registry record cannot be loaded, the field is left as is. ulong.Parse throws if the stored
    /// string is null or not a number.
    /// </summary>
    private void OnTransferGetPlayerData(PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Request request)
    {
        CAutoLoginAccount test = new CAutoLoginAccount();         

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, test, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            request.authenticationNumber = ulong.Parse(test.strAutoLoginNumber);
        }
    }

    /// <summary>
    /// Handles the player data reply. On success it copies the player fields into EodDataManager,
    /// fills each slot's character from the server list, picks the last played character, shows the
    /// main panel, and then checks for rejoin records and a pending purchase. Each known failure
    /// shows its own text. The waiting UI is removed at the end, except on the party rejoin path.
    /// </summary>
    private void OnCompleteGetPlayerData(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Response response)
    {
        EodLogManager.Get.LogToGUI("OnCompleteGetPlayerData : " + result.ToString());
        Debug.LogWarning("OnCompleteGetPlayerData : " + result.ToString());
        switch ((PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame)result)
        {
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.SUCCESS:

                if (response != null)
                {
                    // 로그
                    StringBuilder str = new StringBuilder();

                    str.AppendLine("********** 플레이어 데이터 수신 **********");
                    str.AppendLine("response.player.moneyGameCash : " + response.player.moneyGameCash);
                    str.AppendLine("response.player.userID : " + response.player.userId);
                    str.AppendLine("response.player.nickname : " + response.player.nickname);
                    str.AppendLine("response.player.vipLevel : " + response.player.vipLevel);
                    str.AppendLine("response.player.vipPoint : " + response.player.vipPoint);
                    str.AppendLine("response.player.noticeState : " + response.player.noticeState);
                    str.AppendLine("response.player.lastPlayedCharacter : " + response.player.lastPlayedCharacter);
                    str.AppendLine("response.player.guardianLevel : " + response.player.guardianLevel);
                    str.AppendLine("response.player.guardianExperience : " + response.player.guardianExperience);
                    str.AppendLine("response.player.currentBoughtPremiumPackage : " + response.player.currentBoughtPremiumPackage);
                    str.AppendLine("response.player.friendshipPoint : " + response.player.friendshipPoint);
                    str.AppendLine("response.player.representativeCharacterId : " + response.player.representativeCharacterId);
                    str.AppendLine("response.player.guildId : " + response.player.guildId);
                    str.AppendLine("response.player.guildName : " + response.player.guildName);
                    str.AppendLine("response.player.guildMembership : " + (eGuildMembership)response.player.guildMembership);
                    str.AppendLine("response.player.enableToChangeRepresentativeCharacterDateTime : " + response.player.enableToChangeRepresentativeCharacterDateTime);
                    str.AppendLine("response.player.enableToGuildActivityDateTime : " + response.player.enableToGuildActivityDateTime);
                    str.AppendLine("response.player.relatedFacebookAccount : " + response.player.relatedFacebookAccount);

                    // Tutorial codes are collected again from the select-character reply, so the
                    // global list starts empty here.
                    EodDataManager.Get.m_completeTutorialList.Clear();

                    SingletonCommon<EodFacebookManager>.Instance.FBInit(FacebookInitResult);
                    AnalyticsManager.Instance.ResetDeepLinkURL();

                    EodGameDatascriptManager.Get.ServerListDataTable.GetData(EodDataManager.Get.m_LoginServerGTC);
                    int serverIndex = EodGameDatascriptManager.Get.ServerListDataTable.GetServerNumber(EodDataManager.Get.m_LoginServerGTC);

                    AnalyticsManager.Instance.SetServerInfo(serverIndex, response.player.nickname);

                    AnalyticsManager.Instance.SetPushService(EodGameSettings.Get.GetnoticeSettings().eventNotice);

                    EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
                    // Marks that player data has arrived before the fields are copied.
                    m_checkCharacterInfoData = true;

                    EodDataManager.Get.GameCashMoney = response.player.moneyGameCash;
                    EodDataManager.Get.PlayerID = response.player.userId;
                    EodDataManager.Get.VipLevel = response.player.vipLevel;
                    EodDataManager.Get.VipPoint = response.player.vipPoint;

                    // Both the previous and the current premium package start at the server value.
                    EodDataManager.Get.m_PreviousBoughtPremiumPackage = response.player.currentBoughtPremiumPackage;
                    EodDataManager.Get.m_CurrentBoughtPremiumPackage = response.player.currentBoughtPremiumPackage;

                    EodDataManager.Get.FriendshipPoint = response.player.friendshipPoint;

                    EodDataManager.Get.m_GuildID = response.player.guildId;
                    EodDataManager.Get.m_RepresentativeCharacterID = response.player.representativeCharacterId;
                    EodDataManager.Get.m_GuildName = response.player.guildName;
                    EodDataManager.Get.m_GuildMembership = (eGuildMembership)response.player.guildMembership;

                    EodDataManager.Get.m_RepresentativeCharacterChangeDateTime = response.player.enableToChangeRepresentativeCharacterDateTime;
                    EodDataManager.Get.m_GuildReActivetyDateTime = response.player.enableToGuildActivityDateTime;

                    m_GuildCoin = response.player.guildCoin;

                    EodDataManager.Get.isVisibleDeepLink = false;

                    EodTutorialManager.Get.CheckAllClearTutorial = response.player.isCompletedTutorial;

                    EodQuestManager.Get.Clear();

                    if (response.playerCharacters != null)
                    {
                        // Guardian level and experience are player-wide, so the same values go to
                        // every slot's character.
                        foreach (CSlostData data in EodDataManager.Get.SlotDataList)
                        {
                            data.m_CharacterInfo.GuardianLevel = response.player.guardianLevel;
                            data.m_CharacterInfo.GuardianExperience = response.player.guardianExperience;
                        }


                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter playerCharacter in response.playerCharacters)
                        {
                            str.Remove(0, str.Length);
                            str.AppendLine("playerCharacter.basicInfo.characterId : " + playerCharacter.basicInfo.characterId);
                            str.AppendLine("playerCharacter.basicInfo.characterClass : " + playerCharacter.basicInfo.characterClass);
                            str.AppendLine("playerCharacter.basicInfo.level : " + playerCharacter.basicInfo.level);
                            str.AppendLine("playerCharacter.basicInfo.guild : " + playerCharacter.basicInfo.guild);

                            Logger.LogCommon(str);
                            // Each server character is matched to its local slot info by class
                            // value, which agrees with Awake creating one info per slot with class
                            // equal to the slot number. A class with no local info is skipped.
                            CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(playerCharacter.basicInfo.characterClass);
                            if (_info != null)
                            {
                                // Racks are cleared first, so a repeated reply does not add
                                // duplicate items or avatars.
                                _info.ItemRack.Clear();
                                _info.AvatarRack.Clear();

                                _info.CharacterID = playerCharacter.basicInfo.characterId;
                                _info.ClassType = (Character.eClass)playerCharacter.basicInfo.characterClass;
                                _info.Level = playerCharacter.basicInfo.level;
                                _info.GuildPoint = (int)playerCharacter.basicInfo.guild;

                                if (playerCharacter.basicInfo.equippedAvatarItems != null)
                                {
                                    foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.AvatarItem avatarItem in playerCharacter.basicInfo.equippedAvatarItems)
                                    {
                                        // Avatar codes missing from the avatar table are skipped.
                                        // Every avatar listed here is equipped, so IsEquipCheck is
                                        // true for each one.
                                        PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarData = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItem.avatarItemCode);

                                        if (avatarData != null)
                                        {
                                            {
                                                AvatarInfo avatarInfo = new AvatarInfo();

                                                avatarInfo.GeneralTypeCode = avatarData.avatarIndex;
                                                avatarInfo.ClassType = avatarData.classType;
                                                avatarInfo.EquipType = avatarData.equipType;
                                                avatarInfo.Count = 1;
                                                avatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
                                                avatarInfo.IsEquipCheck = true;

                                                _info.AvatarRack.Add(avatarInfo);
                                            }
                                        }
                                    }
                                }

                                if (playerCharacter.basicInfo.equippedItems != null)
                                {
                                    foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem equipItem in playerCharacter.basicInfo.equippedItems)
                                    {
                                        {
                                            // Each equipped item is handed to ItemInfo together
                                            // with its owner info; the object is not kept in this
                                            // method.
                                            ItemInfo item = new ItemInfo(equipItem, _info, true);


                                        }
                                    }
                                }
                            }
                        }

                        // A last played character ID above 0 is looked up by its server ID and
                        // becomes the selection, with its preview and costume button. A value of 0
                        // or less leaves nothing selected.
                        if (response.player.lastPlayedCharacter > 0)
                        {
                            CharacterInfo _info = EodDataManager.Get.GetCharacterInfoByUserID(response.player.lastPlayedCharacter);
                            if (_info != null)
                            {
                                nowSelectSlotIndex = _info.InstanceID;
                                nowCharacterClass = (Character.eClass)_info.InstanceID;
                                EodDataManager.Get.SelectCharacterID = _info.InstanceID;
                                EodDataManager.Get.selectClassType = _info.ClassType;
                                EodDataManager.Get.SelectedCharacter = _info;
                                SetCharacterVisible(_info.InstanceID, true);

                                ActiveBtnAvatarSelect(true);
                            }
                        }
                        else
                        {
                            EodDataManager.Get.selectClassType = Character.eClass.None;
                        }

                        ActiveCharacterSelectMainPanel(true);
                    }
                    else
                    {
                        EodDataManager.Get.selectClassType = Character.eClass.None;
                        ActiveCharacterSelectMainPanel(true);
                        // Without any server characters, the first slot is clicked
                        // programmatically, so the screen opens on it.
                        characterSlotList[0].OnClickCharacterSelect();
                    }

                    // The representative toggle is synced only after the selection above and the
                    // representative ID copied earlier in this handler.
                    SetRepresentCharacter();

                    m_CharacterSelectButtonManager.SetCharacterSelectButtonTweenPosition();
                    m_characterDataInfoManager.SetEodUICharacterDataInfoManager();
                    
                    // Single-player normal mode and a first-join party state are set before the
                    // rejoin checks, which may change them.
                    EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
                    EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;
                    EodPartyClientManager.Get.RejoinPositionGet = false;

                    // 여기서 멀티 플레이 레이지 코드 사용
                    CTranscendencePartyPlayData RejoinData = new CTranscendencePartyPlayData();
                    // A saved party play record for the same login server offers to resume. OK
                    // starts rejoin play and Cancel deletes the saved records. The return skips
                    // the occupation and purchase checks and also the RemoveWaitingUI at the end,
                    // so the cancel path removes "Waiting" itself.
                    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, RejoinData, Character.eClass.None ))
                    {
                        if (EodDataManager.Get.m_LoginServerGTC == RejoinData.m_nServerIndex )
                        {
                            EodDataManager.Get.m_LastSelectTranscendenceStage = RejoinData.m_nLastSelectTranscendenceStage;
                            EodDataManager.Get.CurrentSelectedStageCode = RejoinData.m_nCurrentSelectedStageCode;
                            EodStateManager.Get.OutStateStop = true;
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                            string rejoinMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_End_TranscendencePlay);

                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, rejoinMessage, OnMessagePartyPlayOk, OnMessagePartyPlayCancel);

                            return;
                        }
                    }

                    EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eFirst_Join;

                    COccupationTeamData OccupationRejoinData = new COccupationTeamData();
                    // A saved occupation record for the same login server marks the waiting UI and
                    // occupation state for rejoin and shows a message whose OK loads that record.
                    // Unlike the party check, this path does not return, so the purchase check
                    // still runs.
                    if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, OccupationRejoinData, Character.eClass.None))
                    {
                        if (EodDataManager.Get.m_LoginServerGTC == OccupationRejoinData.m_nServerIndex)
                        {
                            EodUIWaiting WaitingUI = (EodUIManager.Get.GetUIUnit("Waiting")) as EodUIWaiting;

                            if (WaitingUI != null)
                            {
                                WaitingUI.RejoinMultyGame = true;
                            }

                            EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eRePlay_Join;

                            EodStateManager.Get.OutStateStop = true;
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                            string rejoinMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_JoinFail_OccupationPlay);

                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, rejoinMessage, OnMessageOccupationPlayOk);
                        }
                    }

                    // A saved purchase flagged isPurchase shows a prompt where OK, and the extra
                    // callback, send the select-character request.
                    PurchaseData purchaseData = EodDataManager.Get.LoadPurchaseData();

                    if (purchaseData != null)
                    {
                        if (purchaseData.isPurchase)
                        {
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "미지급 상품을 수령하시겠습니까?", SendNetworkSelectPlayerCharacter, null, SendNetworkSelectPlayerCharacter);
                        }
                    }
                }
                break;

            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NON_EXISTING_PLAYER_ACCESS_INFORMATION_DB:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 플레이어 정보 요청 실패(인증번호 잘못됨, 클라가 보낸 정보와 일치하는 계정이 없음)
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_PlayerDataResult2001), null, null);
                break;
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NO_INFORMATION_ABOUT_THE_PLAYER:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 플레이어 정보 요청 실패(플레이어 인벤토리 정보 없음)
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_PlayerDataResult2002), null, null);
                break;
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NO_INFORMATION_ABOUT_THE_PLAYER_CHARACTER:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 플레이어 정보 요청 실패(플레이어 캐릭터 정보 없음)
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_PlayerDataResult2003), null, null);
                break;
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NON_EXISTING_PLAYER_CURRENCY:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 플레이어 정보 요청 실패(플레이어 화폐 정보 없음)
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_PlayerDataResult2004), null, null);
                break;
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NON_EXISTING_BINGOCARD:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // 플레이어 정보 요청 실패(빙고 카드 정보 없음)
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_PlayerDataResult2005), null, null);
                break;
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.FAIL_NO_EXIST_UPDATE_INFORMATION_DB:
                {
                    // The code text is wrapped in NGUI color tags and joined to the localized
                    // error text. OK quits the application.
                    string errMessage = "[ff0000]" +"607 Error" + "[-]";
                    string errText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_messagebox_ErrorMessage);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format("{0} - {1}", errMessage, errText), OnMessageQuit);
                }
                break;

            default:
                // Results that Result.Common.IsValid accepts show nothing here. An invalid
                // positive code shows the unknown-result text followed by the number, and zero or
                // negative codes go to ErrorCodeCheck.
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == false)
                {
                    if (0 < result)
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_GetPlayerDataUnknownEnum) + result.ToString(), null, null);
                    }
                    else
                    {
                        EodErrorCheckManager.Get.ErrorCodeCheck(result);
                    }
                }
                break;
        }

        EodUIManager.Get.RemoveWaitingUI();
    }

    void OnMessagePartyPlayOk()
    {
        EodPartyClientManager.Get.StartRejoinPlay();
    }

    /// <summary>
    /// Declining the party rejoin deletes the saved party play data and the main player's last life
    /// and revive count records, so the offer does not appear again. It also removes the waiting UI
    /// left up by the early return.
    /// </summary>
    void OnMessagePartyPlayCancel()
    {
        CTranscendencePartyPlayData test = new CTranscendencePartyPlayData();         
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, test, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        CPlayerLastLife testPlayerLastLife = new CPlayerLastLife();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, testPlayerLastLife, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        CMyLastReviveCount myLastReviveCount = new CMyLastReviveCount();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, myLastReviveCount, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        EodUIManager.Get.RemoveUI("Waiting");
    }

    /// <summary>
    /// The occupation record is read again from the registry. If it no longer loads, OK does
    /// nothing.
    /// </summary>
    void OnMessageOccupationPlayOk()
    {
        COccupationTeamData OccupationRejoinData = new COccupationTeamData();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, OccupationRejoinData, Character.eClass.None))
        {
            EodDataManager.Get.CurrentSelectedStageCode = OccupationRejoinData.m_nCurrentSelectedStageCode;

            EodOccupationManager.Get.SetReJoinOccupationTeam(OccupationRejoinData);
        }
    }

    /// <summary>
    /// Used when rejoining a party game fails during character selection. It deletes the same three
    /// registry records as declining the rejoin, shows the failure text, and removes the waiting UI
    /// if present.
    /// </summary>
    public void RejoinFailNetSeletPlayerCharacter()
    {
        CTranscendencePartyPlayData test = new CTranscendencePartyPlayData();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eTranscendencePartyPlayData, test, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        CPlayerLastLife testPlayerLastLife = new CPlayerLastLife();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastLife, testPlayerLastLife, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        CMyLastReviveCount myLastReviveCount = new CMyLastReviveCount();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, myLastReviveCount, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        string str  = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_Not_EndJoinPlay);

        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, str, OnMessageEndRejoin);

        EodUIWaiting WaitingUI = (EodUIManager.Get.GetUIUnit("Waiting")) as EodUIWaiting;

        if (WaitingUI != null)
        {
            EodUIManager.Get.RemoveUI("Waiting");
        }

    }

    /// <summary>
    /// Used when rejoining an occupation game fails. It deletes the saved occupation record,
    /// returns to single-player normal mode with a first-join occupation state, shows the failure
    /// text, and removes the waiting UI if present.
    /// </summary>
    public void RejoinOccupationFailNetSeletPlayerCharacter()
    {
        COccupationTeamData OccupationRejoinData = new COccupationTeamData();
        EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eOccupationTeamData, OccupationRejoinData, Character.eClass.None);

        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eFirst_Join;

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);

        string str = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_Not_OccupationJapJoinPlay);

        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, str, OnMessageEndRejoin);

        EodUIWaiting WaitingUI = (EodUIManager.Get.GetUIUnit("Waiting")) as EodUIWaiting;

        if (WaitingUI != null)
        {
            EodUIManager.Get.RemoveUI("Waiting");
        }
    }

    public void OnMessageEndRejoin()
    {
        
    }

    /// <summary>
    /// Waits until the chat server list, the lobby character and the character selection are all
    /// flagged ready. It then clears those flags along with their overtime flags, sets the channel
    /// join update flag, and moves to character 0. OnCompleteSelectPlayerCharacter sets the
    /// selection flag.
    /// </summary>
    IEnumerator ChannelUserJoin()
    {
        // If no first chat server list has arrived, the list flag is forced true, so the wait
        // below does not block on it.
        if (EodChatServerManager.Get.m_checkFirstChatServerList == false)
        {
            EodChatServerManager.Get.m_checkChatServerList = true;
        }

        // The join success flag is cleared before the channel join starts, so a value left from an
        // earlier join cannot be read as this join's result.
        EodChatServerManager.Get.m_checkChatServerJoinSuccess = false;
        EodChatServerManager.Get.SetStartChannelJoin();

        // 채팅 서버 & 로비 캐릭터 생성 & 
        while (EodChatServerManager.Get.m_checkChatServerList == false ||
                EodChatServerManager.Get.m_checkCreateLobbyCharacter == false ||
                EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter == false)
        {
            yield return null;
        }

        EodChatServerManager.Get.m_checkChatServerList = false;
        EodChatServerManager.Get.m_checkChatServerListOverTime = false;
        EodChatServerManager.Get.m_checkCreateLobbyCharacter = false;
        EodChatServerManager.Get.m_checkUpdateChannelServerJoin = true;
        EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = false;
        EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacterOverTime = false;
        EodChatServerManager.Get.SetCharacterMove(0);

        yield return null;
    }

    /// <summary>
    /// Same request pattern as SendNetworkGetPlayerData. The handlers set here fill the request and
    /// process the reply, and the reply handler removes the waiting UI first thing.
    /// </summary>
    public void SendNetworkSelectPlayerCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        selectPlayerCharacterEvent = EodNetworkManager.Get.GetEventHandlerTest<SelectPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ePROTOCOL_5023_GAME_CLIENT_SELECT_PLAYER_CHARACTER);
        selectPlayerCharacterEvent.OnTransfer = OnTransferSelectPlayerCharacter;
        selectPlayerCharacterEvent.OnComplete = OnCompleteSelectPlayerCharacter;

        selectPlayerCharacterEvent.Transfer();
    }

    /// <summary>
    /// If the auto-login record or the selected info is missing, the method returns and leaves the
    /// request unfilled. The selected ID goes out as the class value, matching how Awake casts each
    /// slot number to a class.
    /// </summary>
    private void OnTransferSelectPlayerCharacter(PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Request request)
    {
        CAutoLoginAccount test = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, test, PelveBex.EvilOfDarkness.Define.Character.eClass.None) == false)
        {
            return;
        }

        CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (_info == null)
        {
            return;
        }

        request.authenticationNumber = ulong.Parse(test.strAutoLoginNumber);
        request.characterId = _info.CharacterID;
        request.characterClass = (sbyte)EodDataManager.Get.SelectCharacterID;

    }

    /// <summary>
    /// Handles the select-character reply. On success it rebuilds the selected character from the
    /// server: base stats, title, experience, admission tickets, gold, the guild coin kept from
    /// player data, stages, skills, materials, inventory, avatars, tutorials and stories. It then
    /// marks the game as started and raises OnClickCharacterSelect.
    /// </summary>
    private void OnCompleteSelectPlayerCharacter(int result, PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch ((PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame)result)
        {
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.SUCCESS:
                // bGameStart, the chat flag and the callback are set whenever the reply succeeds
                // with myCharacter present, even when the local info lookup returns null.
                if (response != null && response.myCharacter != null)
                {
                    CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (_info != null)
                    {
                        PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter.Basic basic = response.myCharacter.basicInfo;
                        // Racks are cleared before refilling, so a repeated reply does not double
                        // the items or avatars.
                        _info.ItemRack.Clear();
                        _info.AvatarRack.Clear();

                        _info.CharacterID = basic.characterId;
                        _info.ClassType = (Character.eClass)basic.characterClass;
                        _info.Level = basic.level;
                        _info.GuildPoint = (int)basic.guild;
                        _info.SetCharacterTitle(basic.title, basic.titleColorKey);
                        _info.m_nRemainCallFreindCount = response.remainCallFriendCount;

                        // Detail info and worth core are optional in the reply. When either is
                        // missing, its fields keep their earlier values.
                        if (response.myCharacter.detailInfo != null)
                        {
                            _info.Experience = response.myCharacter.detailInfo.experience;
                            _info.InvenExtendGrade = response.myCharacter.detailInfo.itemInventoryExtensionGrade;
                        }

                        if (response.myCharacter.worthCore != null)
                        {
                            _info.AdmissionTicket = response.myCharacter.worthCore.admission;
                            _info.AdmissionRechargeDateTime = response.myCharacter.worthCore.admissionRechargeDateTime;
                            _info.AddWorthesItemCount(eEquipType.Gold, response.myCharacter.worthCore.moneyGamePlay, true);
                        }
                        _info.AddWorthesItemCount(eEquipType.GuildCoin, m_GuildCoin, true);
                        PelveBex.EvilOfDarkness.Client.PlayerDataGenerator.MakeBaseNormalStage(_info);
                        PelveBex.EvilOfDarkness.Client.PlayerDataGenerator.MakeBaseEliteStage(_info);
                        // The character's skills: its class's racks from the tables, the server's active skill levels and equip slots and its
                        // guardian skill levels on them (as EodDataManager.ConvertToCharacterInfo does), typed Active and GuardianPassive as the
                        // skill window counts and enhances them.
                        PlayerDataGenerator.MakeDefaultSkills(_info, _info.GeneralTypeCode, false);
                        PlayerDataGenerator.MakeDefaultPassiveSkills(_info, _info.GeneralTypeCode, false);
                        PlayerDataGenerator.MakeDefaultGuardianSkills(_info, _info.GeneralTypeCode, false);
                        // A server skill whose code is not in the table-built rack is skipped. A
                        // skill counts as equipped only when its lane is nonzero and its slot is
                        // not -1: lane 2 with slot 0 is equipped, while lane 0 with slot 3 or lane
                        // 1 with slot -1 is not.
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in basic.activeSkills ?? new PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[0])
                        {
                            SkillInfo skillInfo = _info.FindActiveSkillByCode(skill.skillCode);
                            if (skillInfo != null) { skillInfo.SkillUpgradeLv = skill.level; skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active;
                                skillInfo.SkillLaneIndex = skill.slotIndex; skillInfo.SkillEquipeLane = skill.skillLane; skillInfo.IsEquip = skill.skillLane != 0 && skill.slotIndex != -1; }
                        }
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in basic.guardianPassiveSkills ?? new PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[0])
                        {
                            SkillInfo skillInfo = _info.FindGuardianSkillByCode(skill.skillCode);
                            if (skillInfo != null) { skillInfo.SkillUpgradeLv = skill.level; skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.GuardianPassive; }
                        }

                        // The character's materials (essence...) join its goods, as the character's gold above.
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Material material in response.materials ?? new PelveBex.EvilOfDarkness.Protocol.Common.Data.Material[0])
                            _info.AddWorthesItemCount(material.worth.worthCode, material.worth.amount, true);

                        // Each inventory item carries its own equip state (equipType) and joins the rack of this character.
                        if (response.itemInventory != null)
                        {
                            foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem equipItem in response.itemInventory)
                            {
                                new ItemInfo(equipItem, _info, true);
                            }
                        }

                        if (response.avatarItems != null)
                        {
                            foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.AvatarItem avatarItem in response.avatarItems)
                            {
                                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarData = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItem.avatarItemCode);
                                if (avatarData != null)
                                {
                                    AvatarInfo avatarInfo = new AvatarInfo();

                                    avatarInfo.GeneralTypeCode = avatarData.avatarIndex;
                                    avatarInfo.ClassType = avatarData.classType;
                                    avatarInfo.EquipType = avatarData.equipType;
                                    avatarInfo.Count = 1;
                                    avatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
                                    // An avatar is marked equipped when its code appears among the
                                    // basic info's equipped avatars. For example, with owned codes
                                    // A and B and only A equipped, A is marked true and B false.
                                    // Codes missing from the avatar table are skipped.
                                    avatarInfo.IsEquipCheck = basic.equippedAvatarItems != null && Array.Exists(basic.equippedAvatarItems, (equipped) => equipped.avatarItemCode == avatarItem.avatarItemCode);

                                    _info.AvatarRack.Add(avatarInfo);
                                }
                            }
                        }

                        if (response.tutorials != null)
                        {
                            foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Tutorial tutorial in response.tutorials)
                            {
                                _info.SetCompleteTutorialCode(tutorial.tutorialCode);
                                // Tutorial codes go both to the character and to the global list
                                // that was cleared when player data arrived.
                                EodDataManager.Get.m_completeTutorialList.Add(tutorial.tutorialCode);
                            }
                        }

                        if (response.stories != null)
                        {
                            foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Story story in response.stories)
                            {
                                _info.SetCompleteStorySceneCode(story.storyCode);
                            }
                        }

                        EodDataManager.Get.SelectedCharacter = _info;
                    }

                    bGameStart = true;
                    EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = true;

                    if (OnClickCharacterSelect != null)
                    {
                        OnClickCharacterSelect();
                    }
                }
                break;

            default:
                // Same error handling as the player data reply: invalid positive codes show the
                // number, and zero or negative codes go to ErrorCodeCheck.
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == false)
                {
                    if (0 < result)
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextData.DataType.DataType_StringData_GetPlayerDataUnknownEnum) + result.ToString(), null, null);
                    }
                    else
                    {
                        EodErrorCheckManager.Get.ErrorCodeCheck(result);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Same request pattern as the other network calls, for the representative change. The reply
    /// handler removes the waiting UI.
    /// </summary>
    private void SendNetworkEventChangeRepresentativeCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        changeRepresentativeCharacterEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeRepresentativeCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ePROTOCOL_5013_GAME_CLIENT_CHANGE_REPRESENTATIVE_CHARACTER);
        changeRepresentativeCharacterEvent.OnTransfer = OnTransferChangeRepresentativeCharacter;
        changeRepresentativeCharacterEvent.OnComplete = OnCompleteChangeRepresentativeCharacter;

        changeRepresentativeCharacterEvent.Transfer();
    }

    /// <summary>
    /// The selected character's server ID fills both characterId and changeCharacterId. Without the
    /// auto-login record, the request stays unfilled.
    /// </summary>
    private void OnTransferChangeRepresentativeCharacter(PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter.Request request)
    {
        CAutoLoginAccount test = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, test, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            request.authenticationNumber = ulong.Parse(test.strAutoLoginNumber);

            CharacterInfo _info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (_info != null)
            {
                request.characterId = _info.CharacterID;
                request.changeCharacterId = _info.CharacterID;
            }            
        }
    }

    private void OnCompleteChangeRepresentativeCharacter(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeRepresentativeCharacter.Response response)
    {
        // The waiting UI is removed before the result is checked; failures restore the toggle
        // without a message.
        EodUIManager.Get.RemoveWaitingUI();

        switch ((PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame)result)
        {
            case PelveBex.EvilOfDarkness.Result.CommonDefine.ResultOfGame.SUCCESS:
                if (response != null)
                {
                    // The server's representative ID replaces the local one before the toggle is
                    // synced from it.
                    EodDataManager.Get.m_RepresentativeCharacterID  = response.representativeCharacterId;

                    SetRepresentCharacter();
                }
                
                break;
            default:
                SetRepresentCharacter();
                break;
        }

    }

}
