/*
 * Runs the character inventory screen. Showing it saves the scroll position, resets tabs and
 * tutorial panels, and loads a scaled preview of the selected character. It then builds one slot
 * per item of the current tab from EodDataManager's character data, in the sort popup's order on
 * equipment tabs. Clicking a slot opens detail popups, and composition, decomposition, sales and
 * rune stone popups are children whose references this class keeps and destroys. Work results
 * refresh slots, stats and the preview's parts. Closing reapplies equipment to the lobby character
 * and fires onEndCombatUpdate once, and inventory extension goes through a confirmation and a
 * server request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;

using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;

using static PelveBex.EvilOfDarkness.Define.Character;


// support analytics
using Facebook.Unity;
using static PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower;
using Newtonsoft.Json;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIItemInventory : EodUIBase
{
    /// <summary>
    /// Raised by InventoryWindowBack when the screen closes and then cleared, so each subscriber
    /// runs at most once per close and must subscribe again for the next one.
    /// </summary>
    public event System.Action onEndCombatUpdate;

    /// <summary>
    /// Sort orders offered by m_PopupListItemSort. GradeType and ItemType map to the two localized
    /// entries. The other five exist only while the armor tab is shown, and each moves a single
    /// equip type to the top.
    /// </summary>
    public enum eSortingType
    {
        GradeType,
        ItemType,
        Head,
        Armor,
        Pants,
        Shoes,
        Glove
    }

    /// <summary>
    /// Per-class placement of the preview model. m_CharacterTransformList is indexed by the integer
    /// value of the selected class type, so its entries must follow that enum's order.
    /// </summary>
    [System.Serializable]
    public class CharacterTransform
    {
        public string characterName;
        public Vector3 position;
        public Vector3 rotation;
    }

    private class ReuseScroll
    {
        private enum eDirection
        {
            Horizontal = 0,
            Vertical = 1
        }

        private enum eExtraCount
        {
            x2 = 2,
            x4 = 4,
            x6 = 6
        }

        private eDirection dir;
        private int widthCount;
        private int heightCount;
        private eExtraCount extraCount;

        /// <summary>
        /// Number of slot objects a scroll of this shape needs: the visible grid plus extra rows or
        /// columns along the scroll direction. A vertical scroll with widthCount 5, heightCount 4
        /// and x2 needs 5*4 + 5*2 = 30; a horizontal one with the same values needs 20 + 4*2 = 28.
        /// </summary>
        private int objectCount
        {
            get
            {
                return widthCount * heightCount + (dir == eDirection.Horizontal ? heightCount * (int)extraCount : widthCount * (int)extraCount);
            }
        }

        public void Create<T>(T data)
        {
        }
    }

    public GameObject m_MainObject;
    public GameObject m_CharMain;
    public GameObject m_MyEntityBlock;
    public GameObject m_SelectItemObject;
    public GameObject m_ItemInfoPopupManager;
    public GameObject m_ItemList;
    public GameObject m_BtnInvenCount;
    public GameObject m_BtnAvatar;
    public GameObject m_BtnMultiDecomposition;
    public GameObject m_BtnMultiSales;
    public GameObject m_tutorialMainPanel;
    public GameObject m_tutorialInvenClosePanel;
    public SfRotationToDragPlan characterRotation;

    public EodUIInvenSelectItemInfo m_InvenSelectItemInfo;
    public EodUIInvenSelectItemInfo m_InvenEquipItemInfo;
    public EodUIInvenSelectOthersItemInfo m_InvenSelectOthersItemInfo;

    public EodUIInventoryCharacterInfo m_InvenCharacterInfo;
    public EodUIInventoryEquipItemSlotManager m_InvenEquipItemManager;

    public EodUIAvatarEquipItemInfoPopup m_AvatarEquipItemInfoPopup;
    public EodUIRuneStoneRegistrationPopup m_RuneStoneRegistrationPopup;

    public EodUIInvenMultiDecompositionPopup m_InvenMultiDecompositionPopup;
    public EodUIInvenSingleSalesPopup m_InvenSingleSalesPopup;
    public EodUIInvenMultiSalesPopup m_InvenMultiSalesPopup;
    public EodUIInvenCompositionPopup m_InvenCompositionPopup;
    public EodUIInvenWorkResultPopup m_InvenWorkResultPopup;

    public EodUIAvatarItemPopup m_AvatarItemPopup;
    public EodUIAvatarItem m_AvatarItem;

    /// <summary>
    /// Root of the preview model currently shown. LoadCharacter destroys it before building the
    /// next one, and m_UIMyEntity is the EodEntity on that same object.
    /// </summary>
    private GameObject  m_CharacterObject;
    private EodEntity   m_UIMyEntity;

    /*
     * NGUI Componenet
     */
    #region NGUI Componenet

    public List<CharacterTransform> m_CharacterTransformList = new List<CharacterTransform>();

    public UILabel labelAvatarTab;
    public UILabel labelWeaponTab;
    public UILabel labelArmorTab;
    public UILabel labelAccessoryTab;
    public UILabel labelOthersTab;
    public UILabel labelTitle;
    public UILabel labelInvenCount;
    public UILabel labelBtnMultiDecomposition;
    public UILabel labelBtnMultiSales;

    public UIToggle m_WeaponTab;
    public UIToggle m_ArmorTab;
    public UIToggle m_AccessoryTab;
    public UIToggle m_OthersTab;

    public UITable m_UItable;
    public UIPanel m_InvenScrollPanel;
    
    public UITable m_totorialUItable;
    public UIPanel m_totorialInvenScrollPanel;

    public UIPopupList m_PopupListItemSort;

    /// <summary>
    /// Slots built for the normal item list. CreateInvenItemSlot only appends, so DeleteItemSlot
    /// must run first, as InventorySlotRefresh does, or slots pile up. Slot order matches the list
    /// the slots were built from, which OnClickItemSortPopupList relies on when it rebinds them in
    /// place.
    /// </summary>
    public List<EodUIItemInventorySlot> m_InvenItemSlotList;
    /// <summary>
    /// Candidate slots shown while composition is open. They are kept apart from
    /// m_InvenItemSlotList, which is only hidden meanwhile, and are destroyed in
    /// OnCloseComposition.
    /// </summary>
    public List<EodUIItemInventorySlot> m_CompositionItemList;

    #endregion

    /*
     * class field
     */
    #region class field
    public TableEnum.eTargetInventoryType	m_eCurrentInvenType;

    /// <summary>
    /// Current sort choice. It survives tab switches and is reset to GradeType only by
    /// SetChangePopupList, when the popup's value is no longer one of its entries.
    /// </summary>
    private eSortingType m_SortingType;

    /// <summary>
    /// Index of the slot last removed through DeleteSelectInvenItemSlot.
    /// </summary>
    public int m_SelectSlotIndex;
    /// <summary>
    /// Tutorial general code this screen is waiting for, with -1 meaning none. CreateInvenItemSlot
    /// uses the tutorial layout only while this equals the running tutorial's code.
    /// </summary>
    public int m_progressTutorialCode;

    public float baseRotationY;

    public bool m_CheckItemSelectSale;
    #endregion

    /// <summary>
    /// Scroll panel position captured in SetVisible. Together with m_vecScrollPos it is what
    /// SpringpanelStateCheck restores before each slot rebuild, so lists start from the position
    /// the panel had when the screen opened.
    /// </summary>
    public Vector3 m_ItemScrollPps;
    
    public Vector2 m_vecScrollPos;

    /*
     * Popup Open Shoter
     * Create : Enter
     * Remove : Belows
     */
    #region Popup Open Shoter

    /// <summary>
    /// InvenSelectItemInfo Open Shoter
    /// </summary>
    PelveBex.EvilOfDarkness.Data.ItemInfo m_SelectItemInfo;
    /// <summary>
    /// Item the rune stone registration popup is created for. CreateEodUIRuneStoneRegistrationPopup
    /// passes it on, so it must be set before the inventory type is switched to
    /// RuneStoneRegistration.
    /// </summary>
    public PelveBex.EvilOfDarkness.Data.ItemInfo SelectItemInfo
    {
        get
        {
            return m_SelectItemInfo;
        }
        set
        {
            m_SelectItemInfo = value;
        }
    }

    /// <summary>
    /// InvenSelectRuneStoneItemListPopup Open Shoter
    /// </summary>
    PelveBex.EvilOfDarkness.GameDatascript.Item m_SelectRuneStoneData;
    public PelveBex.EvilOfDarkness.GameDatascript.Item SelectRuneStoneData
    {
        get
        {
            return m_SelectRuneStoneData;
        }

        set
        {
            m_SelectRuneStoneData = value;
        }
    }
    #endregion

    /// <summary>
    /// Returns the preview entity built by LoadCharacter, which is null until the first load and is
    /// a different object from EodEntityManager's world entity.
    /// </summary>
    public EodEntity GetPlayerEntity()
    {
        return m_UIMyEntity;
    }

    public TableEnum.eInventoryType m_eInventoryType;

    public bool m_UpdateReposition = false;

    public float m_BeforeUpgradeAbility;
    
    /// <summary>
    /// Cached in Awake from this GameObject, and fetched again lazily by RefreshNoticeMark if it is
    /// still missing.
    /// </summary>
    private EodUIItemInventoryNoticeStates noticeStates;

    ExtendItemInventoryEvent    extendItemInventoryEvent;
    /// <summary>
    /// Bit flags of combat power changes gathered by SetBattlePowerChanged. Initialize clears them
    /// each time the screen is shown, and OnTransferChangeCombatPower sends them as needUpdates.
    /// </summary>
    private eCombatPowerChangeType m_PowerChangeType;

    // serverConnectFail pref
    private SaveCombatPowerEvent saveCombatPowerEvent;

    void Awake()
    {
        noticeStates = GetComponent<EodUIItemInventoryNoticeStates>();
    }

	// Use this for initialization
	void Start () {
	}

    public void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Order matters here. The scroll panel's local position and clip offset are captured before
    /// Initialize and SetItemInventory build anything, so SpringpanelStateCheck later has the
    /// untouched starting state to return to. Hiding does only the base work.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            m_ItemScrollPps = m_InvenScrollPanel.transform.localPosition;
            m_vecScrollPos.x = m_InvenScrollPanel.clipOffset.x;
            m_vecScrollPos.y = m_InvenScrollPanel.clipOffset.y;

            Initialize();    
            SetItemInventory();
        }
    }

    /// <summary>
    /// InvenEquipItemInfo, InvenSelectItemInfoPopup Getting
    /// </summary>
    public EodUIInvenSelectItemInfo GetActivateSelectItemInfoPopup()
    {
        // Prefers the popup for the selected item. The equipped-item popup is returned only when
        // no selection popup exists, and null is returned when neither does.
        EodUIInvenSelectItemInfo invenSelectItemInfo = null;

        if (m_InvenSelectItemInfo != null)
        {
            invenSelectItemInfo = m_InvenSelectItemInfo;
        }
        else if (m_InvenEquipItemInfo != null)
        {
            invenSelectItemInfo = m_InvenEquipItemInfo;
        }

        return invenSelectItemInfo;
    }

    /// <summary>
    /// EodUIItemInventory InvenEquipItemInfo Create/Remove Functions
    /// </summary>
    public void DeleteInvenEquipItemInfo()
    {
        // The field is cleared even if the object was already gone, so later null checks on it
        // report no popup.
        if (m_InvenEquipItemInfo != null)
        {
            Destroy(m_InvenEquipItemInfo.gameObject);
        }
        m_InvenEquipItemInfo = null;
    }
    /// <summary>
    /// EodUIItemInventory InvenSelectItemInfo Create/Remove Functions
    /// </summary>
    public void DeleteInvenSelectItemInfo()
    {
        if (m_InvenSelectItemInfo != null)
        {
            Destroy(m_InvenSelectItemInfo.gameObject);
        }
        m_InvenSelectItemInfo = null;
    }
    /// <summary>
    /// InvenSelectItemInfoPopup, InvenEquipItemInfo 삭제
    /// </summary>
    public void FindRuneStoneSelectPopup(EodUIInvenSelectItemInfo selectPopup)
    {
        // Keeps the popup passed in and deletes the other one. When the kept popup is the
        // equipped-item one, it moves into m_InvenSelectItemInfo, so
        // GetActivateSelectItemInfoPopup and other readers of the selection field still find it. A
        // popup matching neither field changes nothing.
        if (selectPopup == m_InvenSelectItemInfo)
        {
            DeleteInvenEquipItemInfo();
        }
        else if (selectPopup == m_InvenEquipItemInfo)
        {
            DeleteInvenSelectItemInfo();

            m_InvenSelectItemInfo = m_InvenEquipItemInfo;
            m_InvenEquipItemInfo = null;
        }
    }

    /// <summary>
    /// EodUIItemInventory RuneStoneRegistration Create/Remove Functions
    /// </summary>
    public void DeletemRuneStoneRegistrationPopup()
    {
        // The popup's rune stone slots are removed through DeleteAllRuneStoneSlot before the popup
        // object itself is destroyed.
        if (m_RuneStoneRegistrationPopup != null)
        {
            m_RuneStoneRegistrationPopup.DeleteAllRuneStoneSlot();
            Destroy(m_RuneStoneRegistrationPopup.gameObject);
        }
        m_RuneStoneRegistrationPopup = null;
    }

    public void ActiveTutorialMainPanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialMainPanel, bCheck);
    }

    public void ActiveTutorialInvenClosePanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialInvenClosePanel, bCheck);
    }

    public void AcitveTutorialInvenScrollPanel(bool bCheck)
    {
        NGUITools.SetActive(m_totorialInvenScrollPanel.gameObject, bCheck);
    }

    /// <summary>
    /// Resets the screen to its opening state: no pending combat power flags, tutorial panels
    /// hidden, no tutorial code, and the normal inventory on the weapon tab. The preview model is
    /// shown with the map light off, and the lobby and mini-info UI are hidden.
    /// </summary>
    public void Initialize()
    {
        m_PowerChangeType = 0;

        InitializeText();
        ActiveTutorialMainPanel(false);
        ActiveTutorialInvenClosePanel(false);
        AcitveTutorialInvenScrollPanel(false);
        m_progressTutorialCode = -1;

        m_eInventoryType = TableEnum.eInventoryType.Inventory;
        m_eCurrentInvenType = TableEnum.eTargetInventoryType.eTargetInventoryType_Weapon;

        SetCharacterVisible(true);
        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(false);
        SetLobbyUIState(false); 
        SetCharMiniInfoUIState(false);

        // m_SelectItemObject stays visible only when an upgrade, promotion or option change popup
        // state is already on the state stack.
        if (EodStateManager.Get.ContainState(eStatePosition.InvenItemUpgradePopup) ||
            EodStateManager.Get.ContainState(eStatePosition.InvenPromotionPopup) ||
            EodStateManager.Get.ContainState(eStatePosition.InvenOptionChangePopup))
        {
            NGUITools.SetActive(m_SelectItemObject, true);
        }
        else
        {
            NGUITools.SetActive(m_SelectItemObject, false);
        }

        NGUITools.SetActive(m_MyEntityBlock, false);

        SetInventoryItemCount();
    }

    /// <summary>
    /// All tab, button and title labels come from the text table for the current language. The sort
    /// popup starts with only the grade and item-type entries; SetChangePopupList adds the rest for
    /// the armor tab.
    /// </summary>
    private void InitializeText()
    {
        labelAvatarTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5005);
        labelWeaponTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5007);
        labelArmorTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5008);
        labelAccessoryTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5009);
        labelOthersTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5076);

        labelBtnMultiDecomposition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5088);
        labelBtnMultiSales.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5089);

        labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21020);

        List<string> poplistItems = new List<string>();
        poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123));
        poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5124));
        m_PopupListItemSort.items = poplistItems;
    }

    /// <summary>
    /// InvenEquipItemInfo Create/Remove Functions
    /// </summary>
    /// <param name="itemInfo"></param>
    public void CreateInvenEquipItemInfoPopup(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo, int nSlotIndex)
    {
        // Only one equipped-item popup exists at a time. A call while one is open is ignored, and
        // DeleteInvenEquipItemInfo must remove it before another can be made.
        if (m_InvenEquipItemInfo != null)
        {
            return;
        }

        GameObject obj = EodUIManager.Get.CreateSubUI("InvenSelectItemInfo");

        if (obj == null)
        {
            return;
        }

        // Parented under m_ItemInfoPopupManager and given an identity local transform;
        // SetSelectInvenItemInfo later moves it to the left side.
        GameObject invenEquipItemInfo = NGUITools.AddChild(m_ItemInfoPopupManager, obj);

        m_InvenEquipItemInfo = invenEquipItemInfo.GetComponent<EodUIInvenSelectItemInfo>();
        m_InvenEquipItemInfo.SetInvenItem(this, itemInfo, nSlotIndex);

        m_InvenEquipItemInfo.transform.localPosition = Vector3.zero;
        m_InvenEquipItemInfo.transform.localRotation = Quaternion.identity;
        m_InvenEquipItemInfo.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// InvenSelectItemInfo Create/Remove Functions
    /// </summary>
    /// <param name="itemInfo"></param>
    public void CreateInvenSelectItemInfoPopup(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo, int nSlotIndex)
    {
        // Built from the same "InvenSelectItemInfo" sub UI as the equipped-item popup. The two
        // differ only in which field holds them and where SetSelectInvenItemInfo places them.
        GameObject obj = EodUIManager.Get.CreateSubUI("InvenSelectItemInfo");

        if (obj == null)
        {
            return;
        }

        GameObject invenSelectItemInfo = NGUITools.AddChild(m_ItemInfoPopupManager, obj);

        m_InvenSelectItemInfo = invenSelectItemInfo.GetComponent<EodUIInvenSelectItemInfo>();
        m_InvenSelectItemInfo.SetInvenItem(this, itemInfo, nSlotIndex);

        m_InvenSelectItemInfo.transform.localPosition = Vector3.zero;
        m_InvenSelectItemInfo.transform.localRotation = Quaternion.identity;
        m_InvenSelectItemInfo.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// InvenSelectOthersItemInfo Create/Remove Functions
    /// </summary>
    /// <param name="itemInfo"></param>
    public void CreateInvenSelectOthersItemInfoPopup(ItemInfo itemInfo)
    {
        // Other-item popups are placed at a fixed offset right of centre, slightly higher than the
        // equipment popups, which sit at y -21.
        GameObject obj = EodUIManager.Get.CreateSubUI("InvenSelectOthersItemInfo");

        if (obj == null)
        {
            return;
        }

        GameObject invenSelectItemInfo = NGUITools.AddChild(m_ItemInfoPopupManager, obj);

        m_InvenSelectOthersItemInfo = invenSelectItemInfo.GetComponent<EodUIInvenSelectOthersItemInfo>();
        m_InvenSelectOthersItemInfo.SetEodUIInvenSelectOthersItemInfo(this, itemInfo);
        invenSelectItemInfo.transform.localPosition = new Vector3(260f, 20.0f, 0);
    }

    /// <summary>
    /// EodUIItemInventory RuneStoneRegistration Create/Remove Functions
    /// </summary>
    public void CreateEodUIRuneStoneRegistrationPopup()
    {
        // Parented under m_MainObject rather than the item info popup holder, and bound to
        // SelectItemInfo when created. SetInventoryTypeState deletes any earlier popup before
        // calling this.
        GameObject obj = EodUIManager.Get.CreateSubUI("RuneStoneRegistrationPopup");

        if (obj == null)
        {
            return;
        }

        GameObject runeStoneRegistration = NGUITools.AddChild(m_MainObject, obj);

        m_RuneStoneRegistrationPopup = runeStoneRegistration.GetComponent<EodUIRuneStoneRegistrationPopup>();
        m_RuneStoneRegistrationPopup.SetRuneStoneRegistrationPopup(this, SelectItemInfo);

        m_RuneStoneRegistrationPopup.transform.localPosition = Vector3.zero;
        m_RuneStoneRegistrationPopup.transform.localRotation = Quaternion.identity;
        m_RuneStoneRegistrationPopup.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// EodUIInvenSingleDecompositionPopup Create/Remove Functions
    /// </summary>
    /// <param name="itemInfo"></param>
    public void CreateEodUIInvenSingleDecompositionPopup(ItemInfo itemInfo)
    {
        GameObject obj = EodUIManager.Get.CreateSubUI("InvenSingleDecompositionPopup");

        if (obj == null)
        {
            return;
        }
    }

    public void ActiveAvatarItemPopup(bool bCheck)
    {
        NGUITools.SetActive(m_AvatarItemPopup.gameObject, bCheck);
    }

    public void ActiveAvatarEquipItemInfoPopup(bool bCheck)
    {
        NGUITools.SetActive(m_AvatarEquipItemInfoPopup.gameObject, bCheck);
    }

    public void ActiveInvenEquipItemManager(bool bCheck)
    {
        NGUITools.SetActive(m_InvenEquipItemManager.gameObject, bCheck);
    }

    public void ActiveInvenCharacterInfo(bool bCheck)
    {
        NGUITools.SetActive(m_InvenCharacterInfo.gameObject, bCheck);
    }

    public void ActiveInvenItemList(bool bCheck)
    {
        NGUITools.SetActive(m_ItemList, bCheck);
    }

    /// <summary>
    /// Records the code, then shows the tutorial overlay and the tutorial scroll panel. The next
    /// CreateInvenItemSlot uses the tutorial layout only if this code matches the running tutorial.
    /// </summary>
    public void SetInventoryButtonClickTutorialCode(int nCode)
    {
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
        ActiveTutorialMainPanel(true);
        AcitveTutorialInvenScrollPanel(true);
    }

    public void SetInventoryCloseButtonClickTutorialCode(int nCode)
    {
        // Like the button tutorial above, but only the panel over the close button is shown.
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
        ActiveTutorialInvenClosePanel(true);
    }

    /// <summary>
    /// Panel and popup visibility for the current inventory type is set first; then the character
    /// stat panel and the equip slot panel are filled.
    /// </summary>
    public void SetItemInventory()
    {
        SetInventoryTypeState();
        m_InvenCharacterInfo.SetCharacterInformation();
        m_InvenEquipItemManager.SetEquipItemSlotManager();
    }

    /// <summary>
    /// Any open rune stone registration popup is removed first, so switching modes never leaves one
    /// behind, and the RuneStoneRegistration case then builds a fresh one. That case hides the
    /// avatar and equipment panels but leaves the item list as it was. An inventory type without a
    /// case only loses the rune stone popup.
    /// </summary>
    public void SetInventoryTypeState()
    {
        DeletemRuneStoneRegistrationPopup();

        switch (m_eInventoryType)
        {
        case TableEnum.eInventoryType.Inventory:
            {
                labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21020);
                ActiveAvatarItemPopup(false);
                ActiveAvatarEquipItemInfoPopup(false);
                ActiveInvenEquipItemManager(true);
                ActiveInvenCharacterInfo(true);
                ActiveInvenItemList(true);
            }
            break;
        case TableEnum.eInventoryType.Avatar:
            {
                labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5005);
                ActiveAvatarItemPopup(true);
                ActiveAvatarEquipItemInfoPopup(true);
                ActiveInvenEquipItemManager(false);
                ActiveInvenCharacterInfo(false);
                ActiveInvenItemList(false);
            }
            break;
        case TableEnum.eInventoryType.RuneStoneRegistration:
            {
                ActiveAvatarItemPopup(false);
                ActiveAvatarEquipItemInfoPopup(false);

                ActiveInvenEquipItemManager(false);
                ActiveInvenCharacterInfo(false);

                CreateEodUIRuneStoneRegistrationPopup();
            }
            break;
        }
    }
   
    /// <summary>
    /// The label is cleared first, so it stays empty when the extend table has no row for the
    /// character's grade. Otherwise it shows used over total: with accumulateValue 60 and
    /// GetInventoryResidual returning 15, it reads "45/60".
    /// </summary>
    public void SetInventoryItemCount()
    {
        labelInvenCount.text = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        PelveBex.EvilOfDarkness.GameDatascript.InvenExtend extend = EodGameDatascriptManager.Get.InvenExtendTable.GetData(character.InvenExtendGrade);

        if (extend != null)
        {
            int maxCount = extend.accumulateValue;
            labelInvenCount.text = string.Format("{0}/{1}", maxCount - character.GetInventoryResidual(), maxCount);
        }
    }

    /// <summary>
    /// Gets the Lobby UI unit by name and toggles both its scene UI and its button UI. Initialize
    /// hides them while the inventory is open.
    /// </summary>
    private void SetLobbyUIState(bool visible)
    {
        EodUILobby EodUILobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;

        if (EodUILobbyUI != null)
        {
            EodUILobbyUI.SetVisibleSceneUI(visible);
            EodUILobbyUI.SetVisibleLobbyButtonUI(visible);
        }
    }

    /// <summary>
    /// Same as the lobby toggle above, for the character mini-info unit's scene UI.
    /// </summary>
    private void SetCharMiniInfoUIState(bool visible)
    {
        EodUICharMiniInfo EodUILobbyUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;

        if (EodUILobbyUI != null)
        {
            EodUILobbyUI.SetVisibleSceneUI(visible);
        }
    }

    /// <summary>
    /// DestroyImmediate removes the old slots at once, so a UITable reposition in the same frame,
    /// as in InventorySlotRefresh, sees only the new children. Destroy would leave them in place
    /// until the end of the frame.
    /// </summary>
    private void DeleteItemSlot()
    {
        foreach(var slot in m_InvenItemSlotList)
        {
            DestroyImmediate(slot.gameObject);
        }
        m_InvenItemSlotList.Clear();
    }

    /// <summary>
    /// Scroll state is restored before any slot is added. Weapon, armor and ornament tabs show the
    /// character's items of that tab in the current sort order. Any other tab shows worth items of
    /// the Other type with a Count above zero, unsorted. Each slot is appended with its index in
    /// the list.
    /// </summary>
    public void CreateInvenItemSlot()
    {
        SpringpanelStateCheck();

        GameObject SingleInvenSlotObj= EodUIManager.Get.CreateSubUI("ItemInventorySlot");

        if (SingleInvenSlotObj == null)
        {
            return;
        }

        List<PelveBex.EvilOfDarkness.Data.ItemInfo> listItem = new List<PelveBex.EvilOfDarkness.Data.ItemInfo>();
        if (m_eCurrentInvenType == eTargetInventoryType.eTargetInventoryType_Weapon ||
            m_eCurrentInvenType == eTargetInventoryType.eTargetInventoryType_Armor ||
            m_eCurrentInvenType == eTargetInventoryType.eTargetInventoryType_Ornaments)
        {
            listItem = GetCurrentSortingList();
        }
        else
        {
            listItem = GetWorthItemList().FindAll((target) => { return target.Count > 0; });
        }

        // The tutorial layout applies only while a tutorial is running and its code equals the one
        // passed to SetInventoryButtonClickTutorialCode.
        if (EodTutorialManager.Get.m_nowProgressTutorialData != null &&
            EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_progressTutorialCode)
        {
            eTutorialGroutType eTutorialType_ = EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType;
            // For the equip tutorial, only the first unequipped weapon gets a slot; it goes in the
            // tutorial table and is flagged true. Other tutorial types build the full list in the
            // normal table, just like the default path.
            if (eTutorialType_ == eTutorialGroutType.eInventoryItemEquip)
            {
                // Tutorial Create Character first equip item 
                for (int i = 0; i < listItem.Count; i++)
                {
                    if (listItem[i].IsEquipCheck == false)
                    {
                        if (listItem[i].EquipType == eEquipType.eEquipType_Weapon)
                        {
                            GameObject newTutorialSlotItem = NGUITools.AddChild(m_totorialUItable.gameObject, SingleInvenSlotObj);
                            EodUIItemInventorySlot newInvenItem = newTutorialSlotItem.GetComponent<EodUIItemInventorySlot>();
                            // The index i is the item's position in the full listItem, so with an
                            // unequipped weapon at position 3 the single tutorial slot gets index
                            // 3, not 0.
                            newInvenItem.SetInvenItem(this, i, listItem[i], true);

                            newInvenItem.transform.localPosition = Vector3.zero;
                            newInvenItem.transform.localRotation = Quaternion.identity;
                            newInvenItem.transform.localScale = Vector3.one;

                            m_InvenItemSlotList.Add(newInvenItem);
                            break;
                        }
                    }
                }

                // Only the tutorial table is repositioned here, because the normal table got no
                // new slots.
                m_totorialUItable.repositionNow = true;
            }
            else
            {
                // Other Tutorial(PowerUpgradeGauge, OpenSmeltingFurnace)
                for (int i = 0; i < listItem.Count; i++)
                {        
                    GameObject newInvenSlotItem = NGUITools.AddChild(m_UItable.gameObject, SingleInvenSlotObj);
                    EodUIItemInventorySlot newInvenItem = newInvenSlotItem.GetComponent<EodUIItemInventorySlot>();
                    newInvenItem.SetInvenItem(this, i, listItem[i], false);
                
                    newInvenItem.transform.localPosition = Vector3.zero;
                    newInvenItem.transform.localRotation = Quaternion.identity;
                    newInvenItem.transform.localScale = Vector3.one;
                
                    m_InvenItemSlotList.Add(newInvenItem);
                }
                m_UItable.repositionNow = true;
            }
        }
        else
        {
            // Normal create item
            for (int i = 0; i < listItem.Count; i++)
            {
                GameObject newSingleInvenSlotItem;
                EodUIItemInventorySlot newInvenItem;

                newSingleInvenSlotItem = NGUITools.AddChild(m_UItable.gameObject, SingleInvenSlotObj);
                newInvenItem = newSingleInvenSlotItem.GetComponent<EodUIItemInventorySlot>();
                newInvenItem.SetInvenItem(this, i, listItem[i], false);

                newInvenItem.transform.localPosition = Vector3.zero;
                newInvenItem.transform.localRotation = Quaternion.identity;
                newInvenItem.transform.localScale = Vector3.one;

                m_InvenItemSlotList.Add(newInvenItem);
            }

            // repositionNow asks NGUI's UITable to lay its children out again on its next update,
            // once every slot has been added.
            m_UItable.repositionNow = true;
        }
    }

    public void CreateTutorialInvenItemSlot()
    {
        SpringpanelStateCheck();

        GameObject obj = EodUIManager.Get.CreateSubUI("ItemInventorySlot");

        if (obj == null)
        {
            return;
        }
    }

    /// <summary>
    /// Filters the character's Worthes, the counted holdings that AddWorthesItemCount also adjusts,
    /// down to entries whose target inventory type is Other.
    /// </summary>
    private List<ItemInfo> GetWorthItemList()
    {
        List<PelveBex.EvilOfDarkness.Data.ItemInfo> items = new List<ItemInfo>();
        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        items = character.Worthes.Where<ItemInfo>((data) => { return data.eTargetInvenType == eTargetInventoryType.eTargetInventoryType_Other; }).ToList();

        return items;
    }

    /// <summary>
    /// Full rebuild of the list. The sort popup entries for the tab are set first, so a stale sort
    /// choice is reset before slots are built from it; then come the slots, the count label and the
    /// notice marks.
    /// </summary>
    public void InventorySlotRefresh()
    {
        SetChangePopupList();

        DeleteItemSlot();
        CreateInvenItemSlot();

        SetInventoryItemCount();

        RefreshNoticeMark();
    }

    /// <summary>
    /// Refetches the notice component if Awake did not find it, then updates the notice marks.
    /// </summary>
    public void RefreshNoticeMark()
    {
        if (noticeStates == null)
        {
            noticeStates = GetComponent<EodUIItemInventoryNoticeStates>();
        }

        noticeStates.SetEodUIItemInventoryNoticeStates();
    }

    /// <summary>
    /// Equipped items come first, ordered by equipSlot. The rest go through a chain of stable
    /// OrderBy calls in which the last sort is the main key: grade descending, then enhance level
    /// descending, then equipSlot, then GeneralTypeCode. Two grade-5 items at +3 and +7 list the +7
    /// first; items with equal grade and level fall back to equipSlot order.
    /// </summary>
    public List<ItemInfo> GetGradeTypeSortingList()
    {
        List<ItemInfo> itemList = GetInventoryItemList();
        List<ItemInfo> sortingResultList = new List<ItemInfo>();

        List<ItemInfo> checkItemList = itemList.Where<ItemInfo>((target) => {return target.IsEquipCheck == true; }).ToList();
        checkItemList = checkItemList.OrderBy<ItemInfo, int>((target) => {return target.ItemData.equipSlot; }).ToList();

        List<ItemInfo> notCheckItemList = itemList.Where<ItemInfo>((target) => { return target.IsEquipCheck == false; }).ToList();
        notCheckItemList = notCheckItemList.OrderBy<ItemInfo, ObscuredInt>((target) => { return target.GeneralTypeCode; }).ToList();
        notCheckItemList = notCheckItemList.OrderBy<ItemInfo, int>((target) => { return target.ItemData.equipSlot; }).ToList();
        notCheckItemList = notCheckItemList.OrderByDescending<ItemInfo, ObscuredInt>((target) => { return target.EnhanceLevel; }).ToList();
        notCheckItemList = notCheckItemList.OrderByDescending<ItemInfo, ObscuredInt>((target) => { return target.Grade; }).ToList();

        sortingResultList.AddRange(checkItemList);
        sortingResultList.AddRange(notCheckItemList);

        return sortingResultList;
    }

    /// <summary>
    /// Same equipped/unequipped split as the grade sort. Here the last stable OrderBy makes
    /// iconImageCode the main key for unequipped items, followed by grade descending, then enhance
    /// level descending.
    /// </summary>
    public List<ItemInfo> GetItemTypeSortingList()
    {
        List<ItemInfo> itemList = GetInventoryItemList();
        List<ItemInfo> sortingResultList = new List<ItemInfo>();

        List<ItemInfo> checkItemList = itemList.Where<ItemInfo>((target) => { return target.IsEquipCheck == true; }).ToList();
        checkItemList = checkItemList.OrderBy<ItemInfo, int>((target) => { return target.ItemData.equipSlot; }).ToList();

        List<ItemInfo> notCheckItemList = itemList.Where<ItemInfo>((target) => { return target.IsEquipCheck == false; }).ToList();
        notCheckItemList = notCheckItemList.OrderByDescending<ItemInfo, ObscuredInt>((target) => { return target.EnhanceLevel; }).ToList();
        notCheckItemList = notCheckItemList.OrderByDescending<ItemInfo, ObscuredInt>((target) => { return target.Grade; }).ToList();
        notCheckItemList = notCheckItemList.OrderBy<ItemInfo, int>((target) => { return target.ItemData.iconImageCode; }).ToList();

        sortingResultList.AddRange(checkItemList);
        sortingResultList.AddRange(notCheckItemList);

        return sortingResultList;
    }

    /// <summary>
    /// Starts from the item-type order and moves items of the given equip type to the front.
    /// OrderByDescending on a bool puts true before false, and the stable sort keeps each group's
    /// previous order, so equipped items of other types now follow the chosen type.
    /// </summary>
    public List<ItemInfo> GetEquipTypeSortingList(global::eEquipType equipType)
    {
        List<ItemInfo> itemList = GetItemTypeSortingList();
        itemList = itemList.OrderByDescending<ItemInfo, bool>((target) => { return target.EquipType == equipType; }).ToList();

        return itemList;
    }

    /// <summary>
    /// Items of the character's ItemRack whose target inventory type equals the current tab, in
    /// rack order.
    /// </summary>
    public List<ItemInfo> GetInventoryItemList()
    {
        List<PelveBex.EvilOfDarkness.Data.ItemInfo> items = new List<ItemInfo>();
        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        items = character.ItemRack.Where<ItemInfo>((data) => { return data.eTargetInvenType == m_eCurrentInvenType; }).ToList();

        return items;
    }

    /// <summary>
    /// Equippable types open the detail popup. If another item of the same equip type is equipped,
    /// two popups are shown for comparison: the equipped one at x -260 and the clicked one at x
    /// 260. Otherwise, including when the clicked item is itself the equipped one, only the
    /// right-hand popup opens. Titles and every other type open the others popup, under different
    /// state positions.
    /// </summary>
    public void SetSelectInvenItemInfo(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo, int nSlotIndex)
    {
        switch (itemInfo.EquipType)
        {
        case eEquipType.eEquipType_Weapon:
        case eEquipType.eEquipType_AccDecoration:
        case eEquipType.eEquipType_Glove:
        case eEquipType.eEquipType_Pants:
        case eEquipType.eEquipType_Shoes:
        case eEquipType.eEquipType_Stone:
        case eEquipType.eEquipType_Pendant:
        case eEquipType.eEquipType_Armor:
        case eEquipType.eEquipType_Head:
        case eEquipType.eEquipType_BadgeDraconia:
            {
                EodStateManager.Get.InState(eStatePosition.SelectItemInfo);

                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                // Finds the first equipped rack item with the same equip type, which may be the
                // clicked item itself; the IsEquipCheck branch below handles that case.
                ItemInfo itemData = characterInfo.ItemRack.Find(data => data.EquipType == itemInfo.EquipType && data.IsEquipCheck == true);                             

                if (itemData != null)
                {
                    if (itemInfo.IsEquipCheck == true)
                    {
                        CreateInvenSelectItemInfoPopup(itemInfo, nSlotIndex);
                        m_InvenSelectItemInfo.transform.localPosition = new Vector3(260f, -21.0f, 0);
                    }
                    else
                    {
                        CreateInvenEquipItemInfoPopup(itemData, nSlotIndex);
                        CreateInvenSelectItemInfoPopup(itemInfo, nSlotIndex);

                        m_InvenSelectItemInfo.transform.localPosition = new Vector3(260f, -21.0f, 0);
                        m_InvenEquipItemInfo.transform.localPosition = new Vector3(-260f, -21.0f, 0);
                    }
                }
                else
                {
                    CreateInvenSelectItemInfoPopup(itemInfo, nSlotIndex);
                    m_InvenSelectItemInfo.transform.localPosition = new Vector3(260f, -21.0f, 0);
                }
            }
            break;
        case eEquipType.eEquipType_Title:
            {
                EodStateManager.Get.InState(eStatePosition.SelectTitleRegistration);
                CreateInvenSelectOthersItemInfoPopup(itemInfo);
            }
            break;

        default:
            {
                EodStateManager.Get.InState(eStatePosition.SelectOthersItemInfo);
                CreateInvenSelectOthersItemInfoPopup(itemInfo);
            }
            break;
        }
    }

    /// <summary>
    /// Removes the first slot whose index matches and stops. The break is needed because continuing
    /// the foreach after removing from m_InvenItemSlotList would throw on the next step. Indices of
    /// the remaining slots are left unchanged.
    /// </summary>
    public void DeleteSelectInvenItemSlot(int nSlotIndex)
    {
        m_SelectSlotIndex = nSlotIndex;
        foreach (EodUIItemInventorySlot targetSlot in m_InvenItemSlotList)
        {
            if (targetSlot.m_SlotIndex == m_SelectSlotIndex)
            {
                targetSlot.DeleteInvenItemSlot();
                m_InvenItemSlotList.Remove(targetSlot);
                break;
            }
        }
    }

    /// <summary>
    /// Shows the result popup after delay seconds through a coroutine, so this call returns at
    /// once.
    /// </summary>
    public void CreateResultPopup(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo, EodUIInvenSelectItemInfo.eItemProccessType eType, float delay)
    {
        StartCoroutine(WaitCreateResultPopup(delay, itemInfo, eType));
    }

    /// <summary>
    /// Waits 0.05 s less than asked, so a delay of 1.0 waits 0.95 s before the popup is built.
    /// </summary>
    private IEnumerator WaitCreateResultPopup(float delay, ItemInfo itemInfo, EodUIInvenSelectItemInfo.eItemProccessType eType)
    {
        float bias = 0.05f;
        yield return new WaitForSeconds(delay - bias);

        string path = string.Empty;
        GameObject Prefab = null;

        switch (eType)
        {
        case EodUIInvenSelectItemInfo.eItemProccessType.eComposition:
            {
                Prefab = EodUIManager.Get.CreateSubUI("InvenResultComposition");
            }
            break;
        case EodUIInvenSelectItemInfo.eItemProccessType.ePromotion:
            {
                Prefab = EodUIManager.Get.CreateSubUI("InvenResultPromotion");
            }
            break;
        case EodUIInvenSelectItemInfo.eItemProccessType.eDecomposition:
            {
                Prefab = EodUIManager.Get.CreateSubUI("InvenResultDecomposition");
            }
            break;
        case EodUIInvenSelectItemInfo.eItemProccessType.eUpgrade:
            {
                Prefab = EodUIManager.Get.CreateSubUI("InvenResultUpgrade");
            }
            break;
        }

        // A process type without a result prefab ends here, which also skips the refresh below.
        if (Prefab == null)
        {
            yield break;
        }

        GameObject Obj = NGUITools.AddChild(this.gameObject, Prefab);
        m_InvenWorkResultPopup = Obj.GetComponent<EodUIInvenWorkResultPopup>();
        m_InvenWorkResultPopup.GetComponent<EodUIInvenWorkResultPopup>().SetEodUIInvenWorkResultPopup(this, itemInfo, eType);

        // After the popup appears, the equip slots, character stats and slot list are rebuilt, and
        // the world entity's option values are recomputed from the updated character data. Only
        // composition also changes the preview model's parts.
        ResetInvenEquipItemSlot();
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        ResetCharacterInformation();
        InventorySlotRefresh();
        EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);

        //Character Info update
        m_InvenCharacterInfo.SetCharacterInformation();

        if (eType == EodUIInvenSelectItemInfo.eItemProccessType.eComposition)
        {
            StartCoroutine(ChangeInvenCharacterParts());
        }
    }

    public void ResetInvenEquipItemSlot()
    {
        m_InvenEquipItemManager.SetEquipItemSlotManager();
    }

    public void ResetCharacterInformation()
    {
        m_InvenCharacterInfo.ResetCharacterInformation();
    }

    /// <summary>
    /// Re-initialises every normal slot in place, without rebuilding the list.
    /// </summary>
    public void RefreshConsumeItem()
    {
        foreach (EodUIItemInventorySlot item in m_InvenItemSlotList)
        {
            item.InitInvenItemSlot();
        }
    }

    /// <summary>
    /// The class-specific rotation and position are applied before LoadCharacter, which then scales
    /// the x position. The position must be reset here on every call, or that scaling would
    /// compound. Hiding does nothing.
    /// </summary>
    public void SetCharacterVisible(bool Visible)
    {
        if (Visible)
        {
            Vector3 rotation = m_CharacterTransformList[(int)EodDataManager.Get.selectClassType].rotation;
            characterRotation.Sample(rotation); // QuaternionUpdate because of spring camera issue

            // update position
            Vector3 position = m_CharacterTransformList[(int)EodDataManager.Get.selectClassType].position;
            m_CharMain.transform.localPosition = position;

            GameObject character = LoadCharacter();
            if (character == null)
            {
                return;
            }
        }
    }

    private GameObject LoadCharacter()
    {
        // The old model is destroyed before the new one is built, so only one preview entity
        // remains under m_CharMain after this frame.
        Destroy(m_CharacterObject);
        m_UIMyEntity = null;

        // Create
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        EodEntity entity = EntityBuilder.CreateInvenUIPlayer(characterInfo);
        // The entity is parented and scaled now, but ActivatePlayer activates it only after async
        // resource loading has finished.
        StartCoroutine(ActivatePlayer(entity));
        
        // Scale
        float screenRatio = Screen.height / (float)Screen.width;
        float baseRatio = (9.0f) / (16.0f);
        // Scale factor relative to a 16:9 screen, capped at 1. A 1920x1080 screen gives 0.5625 /
        // 0.5625 = 1. A 1024x768 screen gives 0.5625 / 0.75 = 0.75, so the model is scaled to 0.75
        // and its x offset shrinks by the same factor. Screens wider than 16:9 are capped at 1.
        float Z_VALUE = baseRatio / screenRatio;

        Z_VALUE = Z_VALUE > 1.0f ? 1.0f : Z_VALUE;

        m_CharMain.transform.localPosition = new Vector3(m_CharMain.transform.localPosition.x * Z_VALUE, m_CharMain.transform.localPosition.y, m_CharMain.transform.localPosition.z);

        entity.transform.parent = m_CharMain.transform;
        entity.transform.localPosition = Vector3.zero;
        entity.transform.localRotation = Quaternion.identity;
        entity.transform.localScale = new Vector3(Z_VALUE, Z_VALUE, Z_VALUE);

        Animator ani = entity.GetComponentInChildren<Animator>();
        if (ani != null)
        {
            // Root motion is turned off, so animations cannot move the model away from the
            // m_CharMain anchor.
            ani.applyRootMotion = false;
        }

        // Update
        m_CharacterObject = entity.gameObject;
        m_UIMyEntity = entity;

        if (m_UIMyEntity.GetCombateAblility() != null)
        {
            // The preview entity's guardian stone special ability is switched off.
            m_UIMyEntity.GetCombateAblility().GetGuardionStoneMng.UseSpecialAbility = false;
        }

        // gamemenu return bug
        EodCamera.Get.FollowingTarget = EodEntityManager.Get.MyEntity;

        // Returns the new model's GameObject; SetCharacterVisible only checks it for null. The
        // camera's follow target was set above to the world entity, not this preview.
        return entity.gameObject;
    }

    /// <summary>
    /// Polls once per frame until the resource manager reports no pending async load, then
    /// activates the entity and calls ActivateEntity with the Spawn state.
    /// </summary>
    IEnumerator ActivatePlayer(EodEntity player)
    {
        while (EodResourceManager.Get.HasResourceAsyncLoad)
        {
            yield return null;
        }

        player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Spawn, false);
    }
    
    /// <summary>
    /// ToggleButton Event
    /// </summary>
    /// 
    public void AvatarItemPopupBack()
    {
        // This and the next two back handlers forward to the avatar popup and its info popup.
        m_AvatarItemPopup.AvatarItemPopupBack();
    }

    public void AvatarInfoPopupBack()
    {
        m_AvatarItemPopup.m_AvatarInfoPopup.AvatarInfoPopupBack();
    }

    public void AvatarEnchantPopupBack()
    {
        m_AvatarItemPopup.m_AvatarInfoPopup.AvatarEnchantPopupBack();
    }

    /// <summary>
    /// Reverses Initialize: notice states are closed and the map light is turned back on.
    /// ChangeItemParts applies equipment to the lobby character and removes the inventory UI, and
    /// then onEndCombatUpdate fires once.
    /// </summary>
    public void InventoryWindowBack()
    {
		if (noticeStates != null)
        {
			noticeStates.CloseInventory();
		}

        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);
        StartCoroutine(ChangeItemParts());

        // 인벤창이 닫힐 때 스탯 갱신
        if (onEndCombatUpdate != null)
        {
            onEndCombatUpdate();
            onEndCombatUpdate = null;
        }
    }

    /// <summary>
    /// Starts the lobby scene's equipment update, using the avatar variant when avatars are
    /// enabled. It removes the "ItemInventory" UI right after starting that update, without waiting
    /// for it. It expects the current scene to be EodSceneLobby.
    /// </summary>
    public IEnumerator ChangeItemParts()
    {
        EodSceneLobby lobbyScene = EodSceneManager.Get.CurrentScene as EodSceneLobby;

        if (EodGameSettings.Get.useAvatar)
        {
            StartCoroutine(lobbyScene.ChangeCharacterEquipItemAvatar());
        }
        else
        {
            StartCoroutine(lobbyScene.ChangeCharacterEquipItem());
        }

        EodUIManager.Get.RemoveUI("ItemInventory");

        yield return null;
    }

    /// <summary>
    /// Starts the avatar or item variant of the preview update; lstAvatarInfo is passed only to the
    /// avatar variant. Both variants do all their work before their single yield, so the parts are
    /// already sent when StartCoroutine returns.
    /// </summary>
    public IEnumerator ChangeInvenCharacterParts(List<AvatarInfo> lstAvatarInfo = null)
    {
        NGUITools.SetActive(m_MyEntityBlock, true);

        if (EodGameSettings.Get.useAvatar)
        {
            StartCoroutine(ChangeInvenCharacterEquipItemAvatar(lstAvatarInfo));
        }
        else
        {
            StartCoroutine(ChangeInvenCharacterEquipItem());
        }

        NGUITools.SetActive(m_MyEntityBlock, false);

        yield return null;
    }

    /// <summary>
    /// Builds model parts from equipped items: head, armor and weapon entries set head, body and
    /// weapon from PartModelCode. Other equip types do not change the model, and slots with nothing
    /// equipped stay 0. The result goes to the preview entity as one EquipItems event. Without a
    /// preview entity it only hides m_MyEntityBlock.
    /// </summary>
    public IEnumerator ChangeInvenCharacterEquipItem()
    {
        if (m_UIMyEntity == null)
        {
            NGUITools.SetActive(m_MyEntityBlock, false);
            yield break;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        EquipmentSetInfo pEquipInfo = new EquipmentSetInfo();
        pEquipInfo.head = 0;
        pEquipInfo.body = 0;
        pEquipInfo.weapon = 0;
        pEquipInfo.subWeapon = 0;
        pEquipInfo.special = 0;

        Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);

        List<ItemInfo> listItemRack = null;
        listItemRack = characterInfo.ItemRack.Where(n => n.IsEquipCheck == true).ToList();
        listItemRack.ForEach(itemRack => {
            switch (itemRack.EquipType)
            {
                case eEquipType.eEquipType_Head:
                    pEquipInfo.head = itemRack.PartModelCode;
                    break;
                case eEquipType.eEquipType_Armor:
                    pEquipInfo.body = itemRack.PartModelCode;
                    break;
                case eEquipType.eEquipType_Weapon:
                    {
                        pEquipInfo.weapon = itemRack.PartModelCode;

                        // Berserker and Priest use the weapon's model code for subWeapon as well;
                        // other classes keep subWeapon at 0.
                        if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker ||
                            characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Priest)
                        {
                            pEquipInfo.subWeapon = itemRack.PartModelCode;
                        }
                    }
                    break;
            }
        });

        EquipItems entityEvent = EquipItems.Create();
        entityEvent.equipItemsInfo = pEquipInfo;
        m_UIMyEntity.SendEvent(entityEvent);

        yield return null;
    }

    /// <summary>
    /// Avatar version of the preview update. It starts from copies of the equipped avatars and
    /// overlays the preview list lstAvatarInfo by equip type. It falls back to the equipped weapon
    /// item when no avatar weapon is set.
    /// </summary>
    public IEnumerator ChangeInvenCharacterEquipItemAvatar(List<AvatarInfo> lstAvatarInfo = null)
    {
        if (m_UIMyEntity == null)
        {
            NGUITools.SetActive(m_MyEntityBlock, false);
            yield break;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        EquipmentSetInfo pEquipInfo = new EquipmentSetInfo();
        pEquipInfo.head = 0;
        pEquipInfo.body = 0;
        pEquipInfo.weapon = 0;
        pEquipInfo.subWeapon = 0;
        pEquipInfo.special = 0;

        List<AvatarInfo> listAvatarRack = null;
        listAvatarRack = characterInfo.AvatarRack.Where(n => n.IsEquipCheck == true).ToList();

        List<AvatarInfo> listAvatarVisual = new List<AvatarInfo>();
        // Copies are made so that overriding codes from the preview list below does not change the
        // AvatarInfo objects held in the character's AvatarRack.
        foreach (AvatarInfo pData in listAvatarRack)
        {
            AvatarInfo pAddAvatar = new AvatarInfo();
            pAddAvatar.EquipType = pData.EquipType;
            pAddAvatar.GeneralTypeCode = pData.GeneralTypeCode;
            pAddAvatar.PartModelCode = pData.PartModelCode;

            listAvatarVisual.Add(pAddAvatar);
        }

        // Preview entries whose equip type is not yet present are added as copies, and the loop
        // below overwrites matching types with the preview codes. For example, equipped head 11
        // and armor 21 with a preview of armor 25 and special 30 give head 11, armor 25, special
        // 30.
        if (lstAvatarInfo != null)
        {
            foreach (AvatarInfo pClickAvatar in lstAvatarInfo)
            {
                bool isAliveAvatar = false;
                foreach (AvatarInfo pData in listAvatarVisual)
                {
                    if (pClickAvatar.EquipType == pData.EquipType)
                    {
                        isAliveAvatar = true;
                        break;
                    }
                }

                if (isAliveAvatar == false)
                {
                    AvatarInfo pAddAvatar = new AvatarInfo();
                    pAddAvatar.EquipType = pClickAvatar.EquipType;
                    pAddAvatar.GeneralTypeCode = pClickAvatar.GeneralTypeCode;
                    pAddAvatar.PartModelCode = pClickAvatar.PartModelCode;

                    listAvatarVisual.Add(pAddAvatar);
                }
            }
        }

        // With no preview list, or an empty one, the equipped avatars themselves are used; they
        // are only read below.
        if (lstAvatarInfo != null && lstAvatarInfo.Count > 0)
        {
            if (listAvatarVisual.Count > 0)
            {
                foreach (AvatarInfo pData in listAvatarVisual)
                {
                    foreach (AvatarInfo pClickAvatar in lstAvatarInfo)
                    {
                        if (pData.EquipType == pClickAvatar.EquipType)
                        {
                            pData.GeneralTypeCode = pClickAvatar.GeneralTypeCode;
                            pData.PartModelCode = pClickAvatar.PartModelCode;

                            break;
                        }
                    }
                }
            }
            else
            {
                listAvatarVisual = lstAvatarInfo;
            }
        }
        else
        {
            listAvatarVisual = characterInfo.AvatarRack.Where(n => n.IsEquipCheck == true).ToList();
        }

        Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
        // Avatar special fills the special slot. The rest mirrors ChangeInvenCharacterEquipItem,
        // including the subWeapon rule for Berserker and Priest.
        foreach (AvatarInfo pAvatar in listAvatarVisual)
        {
            switch (pAvatar.EquipType)
            {
                case eEquipType.eEquipType_Head:
                    pEquipInfo.head = pAvatar.PartModelCode;
                    break;
                case eEquipType.eEquipType_Armor:
                    pEquipInfo.body = pAvatar.PartModelCode;
                    break;
                case eEquipType.eEquipType_AvatarSpecial:
                    pEquipInfo.special = pAvatar.PartModelCode;
                    break;
                case eEquipType.eEquipType_Weapon:
                    {
                        pEquipInfo.weapon = pAvatar.PartModelCode;

                        if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker ||
                            characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Priest)
                        {
                            pEquipInfo.subWeapon = pAvatar.PartModelCode;
                        }
                    }
                    break;
            }
        }

        // A weapon code of 0 means no avatar weapon was chosen, so the equipped weapon item's
        // model code is used instead.
        if (pEquipInfo.weapon == 0)
        {
            List<ItemInfo> listItemRack = null;
            listItemRack = characterInfo.ItemRack.Where(n => n.IsEquipCheck == true && n.EquipType == eEquipType.eEquipType_Weapon).ToList();
            listItemRack.ForEach(itemRack => {
                switch (itemRack.EquipType)
                {
                    case eEquipType.eEquipType_Weapon:
                        {
                            pEquipInfo.weapon = itemRack.PartModelCode;

                            if (characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker ||
                                characterData.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Priest)
                            {
                                pEquipInfo.subWeapon = itemRack.PartModelCode;
                            }
                        }
                        break;
                }
            });
        }

        EquipItems entityEvent = EquipItems.Create();
        entityEvent.equipItemsInfo = pEquipInfo;
        m_UIMyEntity.SendEvent(entityEvent);

        yield return null;
    }

    /// <summary>
    /// Puts both the normal and tutorial scroll panels back to the position and clip offset
    /// captured in SetVisible. A running SpringPanel on the normal panel is disabled so its
    /// animation does not pull the panel off that spot.
    /// </summary>
    private void SpringpanelStateCheck()
    {
        m_InvenScrollPanel.transform.localPosition = m_ItemScrollPps;
        m_InvenScrollPanel.clipOffset = m_vecScrollPos;

        m_totorialInvenScrollPanel.transform.localPosition = m_ItemScrollPps;
        m_totorialInvenScrollPanel.clipOffset = m_vecScrollPos;

        if (m_InvenScrollPanel.GetComponent<SpringPanel>() != null)
        {
            m_InvenScrollPanel.GetComponent<SpringPanel>().enabled = false;
        }
    }

    /// <summary>
    /// Same switch to the avatar view as OnClickAvatar, but without pushing the AvatarItemPopup
    /// state or checking touches.
    /// </summary>
    public void VisibleAvatar()
    {
        m_eInventoryType = TableEnum.eInventoryType.Avatar;
        SetInventoryTypeState();

        m_AvatarItemPopup.SetAvatarItemPopup();
        m_AvatarItemPopup.CreateAvatarItemSlot();
    }

    /// <summary>
    /// Does nothing unless the caller has set m_InvenCompositionPopup. It selects the tab matching
    /// the item, locks all tabs and hides the count, avatar and batch buttons. The normal slots are
    /// hidden, not destroyed; OnCloseComposition undoes all of this.
    /// </summary>
    public void SetCompositionState(PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo)
    {
        if (m_InvenCompositionPopup == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        switch (itemInfo.eTargetInvenType)
        {
        case eTargetInventoryType.eTargetInventoryType_Weapon:
            m_WeaponTab.value = true;
            break;
        case eTargetInventoryType.eTargetInventoryType_Armor:
            m_ArmorTab.value = true;
            break;
        case eTargetInventoryType.eTargetInventoryType_Ornaments:
            m_AccessoryTab.value = true;
            break;
        }

        m_WeaponTab.enabled = false;
        m_ArmorTab.enabled = false;
        m_AccessoryTab.enabled = false;
        m_OthersTab.enabled = false;
        NGUITools.SetActive(m_BtnInvenCount, false);
        NGUITools.SetActive(m_BtnAvatar, false);

        NGUITools.SetActive(m_BtnMultiDecomposition, false);
        NGUITools.SetActive(m_BtnMultiSales, false);

        foreach(EodUIItemInventorySlot slot in m_InvenItemSlotList)
        {
            slot.gameObject.SetActive(false);
        }

        List<ItemInfo> items = GetInventoryItemList();
        // Candidates share the item's grade and enhance level, are not the item itself, and are
        // neither equipped nor locked. ObscuredInt values are cast to int for the comparisons. The
        // list is ordered by WarPower, highest first.
        List<ItemInfo> GradeItems = items.FindAll
        (
            findItem => (int)findItem.Grade == (int)itemInfo.Grade &&
            findItem != itemInfo &&
            findItem.IsEquipCheck == false &&
            findItem.IsLock == false &&
            (int)findItem.EnhanceLevel == (int)itemInfo.EnhanceLevel
        );

        GradeItems = GradeItems.OrderByDescending<ItemInfo, ObscuredInt>(findItem => findItem.WarPower ).ToList();

        GameObject obj = EodUIManager.Get.CreateSubUI("ItemInventorySlot");

        if (obj == null)
        {
            return;
        }

        // Composition slots go into the same UITable as the hidden normal slots and are indexed
        // from 0 in candidate order.
        for (int i = 0; i < GradeItems.Count; i++)
        {
            GameObject newInvenSlotItem = NGUITools.AddChild(m_UItable.gameObject, obj);
            EodUIItemInventorySlot newInvenItem = newInvenSlotItem.GetComponent<EodUIItemInventorySlot>();
            newInvenItem.SetInvenItem(this, i, GradeItems[i], false);
            newInvenItem.SetInvenCompositionState();

            newInvenItem.transform.localPosition = Vector3.zero;
            newInvenItem.transform.localRotation = Quaternion.identity;
            newInvenItem.transform.localScale = Vector3.one;

            m_CompositionItemList.Add(newInvenItem);

            m_UItable.repositionNow = true;
        }

        SpringpanelStateCheck();
    }

    /// <summary>
    /// Shows or hides the batch decomposition and sale buttons; only the Others tab hides them.
    /// </summary>
    void SetBacthProcessButtonState(bool value)
    {
        m_BtnMultiDecomposition.SetActive(value);
        m_BtnMultiSales.SetActive(value);
    }

    /// <summary>
    /// Flags are OR-ed together, so changes of different kinds accumulate until Initialize clears
    /// them.
    /// </summary>
    public void SetBattlePowerChanged(eCombatPowerChangeType changeType)
    {
        m_PowerChangeType |= changeType;
    }

    /// <summary>
    /// EodUIInvenSelectItemInfo Remove Functions
    /// </summary>
    public void OnCloseSelectItemInfo()
    {
        // Closing the item detail removes both equipment popups and the rune stone item list UI,
        // then hides m_SelectItemObject.
        DeleteInvenEquipItemInfo();
        DeleteInvenSelectItemInfo();
        OnCloseRuneStoneItemListPopup();

        NGUITools.SetActive(m_SelectItemObject, false);
    }
    /// <summary>
    /// EodUIInvenSelectRuneStoneItemListPopup Remove Functions
    /// </summary>
    public void OnCloseRuneStoneItemListPopup()
    {
        EodUIManager.Get.RemoveUI("RuneStoneItemListPopup");
    }
    /// <summary>
    /// EodUIInvenSelectOthersItemInfo Remove Functions
    /// </summary>
    public void OnCloseSelectOthersItemInfo()
    {
        // Destroys the other-item popup and clears its field;
        // OnCloseOthersItemAndOpenTitleRegistraion performs the same steps.
        if (m_InvenSelectOthersItemInfo != null)
        {
            Destroy(m_InvenSelectOthersItemInfo.gameObject);
        }
        m_InvenSelectOthersItemInfo = null;

        NGUITools.SetActive(m_SelectItemObject, false);
    }
    /// <summary>
    /// EodUIInvenSelectOthersItemInfo InvenTitleRegistraion Create / Remove Functions
    /// </summary>
    public void OnCloseOthersItemAndOpenTitleRegistraion()
    {
        if (m_InvenSelectOthersItemInfo != null)
        {
            Destroy(m_InvenSelectOthersItemInfo.gameObject);
        }
        m_InvenSelectOthersItemInfo = null;

        NGUITools.SetActive(m_SelectItemObject, false);
    }
    /// <summary>
    /// EodUIItemInventory Multi Decomposition Remove Functions
    /// </summary>
    public void OnCloseMultiDecomposition()
    {
        if (m_InvenMultiDecompositionPopup != null)
        {
            Destroy(m_InvenMultiDecompositionPopup.gameObject);
            m_InvenMultiDecompositionPopup = null;
        }
    }
    /// <summary>
    /// EodUIItemInventory Multi Sales Remove Functions
    /// </summary>
    public void OnCloseMultiSales()
    {
        if (m_InvenMultiSalesPopup != null)
        {
            Destroy(m_InvenMultiSalesPopup.gameObject);
            m_InvenMultiSalesPopup = null;
        }
    }
    /// <summary>
    /// EodUIItemInventorySlot Single Sales Remove Functions
    /// </summary>
    public void OnCloseSingleSales()
    {
        if (m_InvenSingleSalesPopup != null)
        {
            Destroy(m_InvenSingleSalesPopup.gameObject);
            m_InvenSingleSalesPopup = null;
        }
    }
    /// <summary>
    /// EodUIItemInventory InvenMultiCompositionPopup Remove Functions
    /// </summary>
    public void OnCloseComposition()
    {   
        // Reverses SetCompositionState. The composition popup and candidate slots are destroyed
        // and the tabs and buttons restored. The normal list is rebuilt from scratch, because its
        // slots were only hidden.
        if (m_InvenCompositionPopup != null)
        {
            Destroy(m_InvenCompositionPopup.gameObject);
            m_InvenCompositionPopup = null;
        }

        m_WeaponTab.enabled = true;
        m_ArmorTab.enabled = true;
        m_AccessoryTab.enabled = true;
        m_OthersTab.enabled = true;

        NGUITools.SetActive(m_BtnInvenCount, true);
        NGUITools.SetActive(m_BtnAvatar, true);
        NGUITools.SetActive(m_BtnMultiDecomposition, true);
        NGUITools.SetActive(m_BtnMultiSales, true);

        foreach (EodUIItemInventorySlot slot in m_CompositionItemList)
        {
            Destroy(slot.gameObject);
        }
        m_CompositionItemList.Clear();

        InventorySlotRefresh();
        m_UItable.repositionNow = true;

        ResetInvenEquipItemSlot();
    }

    /// <summary>
    /// EodUIItemInventory WorkResultPopup Remove Functions
    /// </summary>
    public void OnCloseWorkResult()
    {
        if (m_InvenWorkResultPopup != null)
        {
            Destroy(m_InvenWorkResultPopup.gameObject);
            m_InvenWorkResultPopup = null;
        }
    }

    public void OnClickGoToBack()
    {
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Ends the running tutorial: clears the tutorial code, sends completion to the tutorial
    /// manager, ends the tutorial, then pops the state as a normal back press does.
    /// </summary>
    public void OnClickTutorialGoToBack()
    {
        m_progressTutorialCode = -1;
        EodTutorialManager.Get.SendCompleteTutorialCode();
        EodTutorialManager.Get.EndNowProgressTutorial();
        EodStateManager.Get.OutState();
    }

    /*
     * ButtonClick Events
     */
    #region ButtonClick Events
    public void OnClickAvatar()
    {
        // Presses made with more than one finger on the screen are ignored; the other click and
        // tab handlers below do the same.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.AvatarItemPopup);
        m_eInventoryType = TableEnum.eInventoryType.Avatar;
        SetInventoryTypeState();

        m_AvatarItemPopup.SetAvatarItemPopup();
        m_AvatarItemPopup.CreateAvatarItemSlot();
    }

    public void OnClickMultiDecomposition()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The state is pushed before the popup is built. The popup is parented to this inventory
        // object and given the current tab type, and OnCloseMultiDecomposition destroys it.
        EodStateManager.Get.InState(eStatePosition.InvenMultiDecompositionPopup);

        GameObject obj = EodUIManager.Get.CreateSubUI("InvenMultiDecompositionPopup");

        if (obj == null)
        {
            return;
        }

        GameObject decompositionObj = NGUITools.AddChild(this.gameObject, obj);
        m_InvenMultiDecompositionPopup = decompositionObj.GetComponent<EodUIInvenMultiDecompositionPopup>();
        m_InvenMultiDecompositionPopup.SetEodUIInvenMultiDecompositionPopup(this, m_eCurrentInvenType);
    }

    public void OnClickMultiSell()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.InvenMultiSalesPopup);

        GameObject obj = EodUIManager.Get.CreateSubUI("InvenMultiSalesPopup");

        if (obj == null)
        {
            return;
        }

        GameObject decompositionObj = NGUITools.AddChild(this.gameObject, obj);
        m_InvenMultiSalesPopup = decompositionObj.GetComponent<EodUIInvenMultiSalesPopup>();
        // The sales popup is set up through its SetEodUIInvenMultiDecompositionPopup method with
        // the current tab type; OnCloseMultiSales destroys it.
        m_InvenMultiSalesPopup.SetEodUIInvenMultiDecompositionPopup(this, m_eCurrentInvenType);
    }

    public void OnToggleWeaponTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Returns when this tab's toggle is off, so only a tab that has just been switched on
        // rebuilds the list.
        if (m_WeaponTab.value == false)
        {
            return;
        }

        m_eCurrentInvenType = TableEnum.eTargetInventoryType.eTargetInventoryType_Weapon;

        // InvenRefresh
        InventorySlotRefresh();

        SetBacthProcessButtonState(true);
    }

    public void OnToggleArmorTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_ArmorTab.value == false)
        {
            return;
        }

        m_eCurrentInvenType = TableEnum.eTargetInventoryType.eTargetInventoryType_Armor;

        // InvenRefresh
        InventorySlotRefresh();

        SetBacthProcessButtonState(true);
    }

    public void OnToggleAccessoryTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_AccessoryTab.value == false)
        {
            return;
        }

        m_eCurrentInvenType = TableEnum.eTargetInventoryType.eTargetInventoryType_Ornaments;

        // InvenRefresh
        InventorySlotRefresh();

        SetBacthProcessButtonState(true);
    }

    public void OnToggleOthersTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_OthersTab.value == false)
        {
            return;
        }

        m_eCurrentInvenType = TableEnum.eTargetInventoryType.eTargetInventoryType_Other;

        // InvenRefresh
        InventorySlotRefresh();

        // The Others tab rebuilds its list from worth items and hides the batch decomposition and
        // sale buttons.
        SetBacthProcessButtonState(false);
    }

    public void OnClickItemSortPopupList()
    {
        // Each line keeps m_SortingType unless the popup's value equals its label, so a value
        // matching none of the seven labels leaves the previous sort in place. The five literal
        // labels are the armor-only entries added by SetChangePopupList.
        m_SortingType = m_PopupListItemSort.value == EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123) ?
                            eSortingType.GradeType : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5124) ?
                            eSortingType.ItemType : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == "투구" ? eSortingType.Head : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == "상의" ? eSortingType.Armor : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == "하의" ? eSortingType.Pants : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == "신발" ? eSortingType.Shoes : m_SortingType;
        m_SortingType = m_PopupListItemSort.value == "장갑" ? eSortingType.Glove : m_SortingType;

        List<PelveBex.EvilOfDarkness.Data.ItemInfo> sortingItemList = GetCurrentSortingList();

        // When the slots were not built from the current sorting list (others tab or tutorial
        // layout), they are rebuilt instead.
        if (m_eCurrentInvenType == TableEnum.eTargetInventoryType.eTargetInventoryType_Other ||
            m_InvenItemSlotList.Count != sortingItemList.Count)
        {
            DeleteItemSlot();
            CreateInvenItemSlot();
            return;
        }

        // The slots already match the sorted list one to one, so each is rebound to its new item
        // and index instead of being rebuilt.
        for (int i = 0; i < sortingItemList.Count; i++)
        {
            m_InvenItemSlotList[i].SetInvenItem(this, i, sortingItemList[i], false);
        }
    }

    /// <summary>
    /// Dispatches to the sort for m_SortingType; an enum value without a case yields an empty list.
    /// </summary>
    private List<ItemInfo> GetCurrentSortingList()
    {
        List<PelveBex.EvilOfDarkness.Data.ItemInfo> sortingItemList = new List<ItemInfo>();

        switch (m_SortingType)
        {
        case eSortingType.GradeType:
            sortingItemList = GetGradeTypeSortingList();
            break;
        case eSortingType.ItemType:
            sortingItemList = GetItemTypeSortingList();
            break;
        case eSortingType.Head:
            sortingItemList = GetEquipTypeSortingList(eEquipType.eEquipType_Head);
            break;
        case eSortingType.Armor:
            sortingItemList = GetEquipTypeSortingList(eEquipType.eEquipType_Armor);
            break;
        case eSortingType.Pants:
            sortingItemList = GetEquipTypeSortingList(eEquipType.eEquipType_Pants);
            break;
        case eSortingType.Shoes:
            sortingItemList = GetEquipTypeSortingList(eEquipType.eEquipType_Shoes);
            break;
        case eSortingType.Glove:
            sortingItemList = GetEquipTypeSortingList(eEquipType.eEquipType_Glove);
            break;
        }

        return sortingItemList;
    }

    /// <summary>
    /// The armor tab offers the two localized sorts plus five equip-type sorts. Other tabs offer
    /// only the two. If the popup still shows an armor-only choice, its value is set back to the
    /// grade label and m_SortingType to GradeType, so an armor part is never moved to the top on
    /// another tab.
    /// </summary>
    private void SetChangePopupList()
    {
        if (m_eCurrentInvenType == eTargetInventoryType.eTargetInventoryType_Armor)
        {
            List<string> poplistItems = new List<string>();
            poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123));
            poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5124));
            poplistItems.Add("투구");
            poplistItems.Add("상의");
            poplistItems.Add("하의");
            poplistItems.Add("신발");
            poplistItems.Add("장갑");
            m_PopupListItemSort.items = poplistItems;
        }
        else
        {
            List<string> poplistItems = new List<string>();
            poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123));
            poplistItems.Add(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5124));
            m_PopupListItemSort.items = poplistItems;

            if (m_PopupListItemSort.value != EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123) &&
                m_PopupListItemSort.value != EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5124))
            {
                m_PopupListItemSort.value = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5123);
                m_SortingType = eSortingType.GradeType;
            }
        }
    }

    /// <summary>
    /// Reads the current and next extension grades. When both exist, a consume-message confirmation
    /// shows the slot counts, for example 60 now and 70 after, with the next grade's price and
    /// currency, and SendNetworkEventExtendItemInventory runs on confirm. Separately, when grade +
    /// 1 reaches the table's Count, an OK message with text 300 is shown.
    /// </summary>
    public void OnClickInventoryExtension()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        int currCount = 0;
        int maxCount = 0;

        PelveBex.EvilOfDarkness.Data.CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        PelveBex.EvilOfDarkness.GameDatascript.InvenExtend extend = EodGameDatascriptManager.Get.InvenExtendTable.GetData(character.InvenExtendGrade);
        PelveBex.EvilOfDarkness.GameDatascript.InvenExtend nextExtend = EodGameDatascriptManager.Get.InvenExtendTable.GetData(character.InvenExtendGrade + 1);


        if (extend != null && nextExtend != null)
        {
            currCount = extend.accumulateValue;
            maxCount = nextExtend.accumulateValue;

            string content = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(299)
                                           , currCount, maxCount);

            EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
            EodUIConsumeMessage.Get.SetText(nextExtend.equipType, nextExtend.invenExtendPrice, content, SendNetworkEventExtendItemInventory, null);
        }

        if (character.InvenExtendGrade + 1 >= EodGameDatascriptManager.Get.InvenExtendTable.Count)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(300), null, null, null);
        }
    }

    private void SendNetworkEventExtendItemInventory()
    {
        // Create Waiting UI
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // SendEvent
        extendItemInventoryEvent = EodNetworkManager.Get.GetEventHandlerTest<ExtendItemInventoryEvent>(eProtocolCode.GG_EXTENDITEMINVENTORY);
        // Both callbacks are attached before Transfer, so the request gets filled and the reply
        // handled; the waiting UI created above stays up until the reply arrives.
        extendItemInventoryEvent.OnTransfer = OnTransferExtendItemInventory;
        extendItemInventoryEvent.OnComplete = OnCompleteExtendItemInventory;
        extendItemInventoryEvent.Transfer();
    }

    /// <summary>
    /// Fills the request with the stored auto-login number and the selected character ID. If the
    /// stored account cannot be loaded, only an error is logged and the request is left unfilled.
    /// </summary>
    private void OnTransferExtendItemInventory(PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory.Request request)
    {
        CAutoLoginAccount AutoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount))
        {
            ulong iTempALN = ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
            request.authenticationNumber = iTempALN;

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else
        {
            Debug.LogError("auto login error - request");
        }
    }

    /// <summary>
    /// The waiting UI is removed whatever the result. Result 0 with a response applies the new
    /// extension grade, refreshes the count label, and charges the price of the grade now reached
    /// to its currency. For example, a price of 100 gold calls AddWorthesItemCount with Gold and
    /// -100. The lobby goods display is then updated, and gold or star spending is logged to
    /// analytics.
    /// </summary>
    private void OnCompleteExtendItemInventory(int result, PelveBex.EvilOfDarkness.Protocol.Game.ExtendItemInventory.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (result == 0)
        {
            if (response != null)
            {
                // Data Update
                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                characterInfo.InvenExtendGrade = response.extendGrade;
                SetInventoryItemCount();

                PelveBex.EvilOfDarkness.GameDatascript.InvenExtend extend = EodGameDatascriptManager.Get.InvenExtendTable.GetData(characterInfo.InvenExtendGrade);
                if (extend != null)
                {
                    characterInfo.AddWorthesItemCount(extend.equipType, -extend.invenExtendPrice);

                    EodUILobby lobbyUi = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (lobbyUi != null)
                    {
                        lobbyUi.UpdateGoodsTween();
                    }

                    // send 2018-07-09
                    if (extend.equipType == eEquipType.eEquipType_Gold)
                    {
                        AnalyticsManager.Instance.LogGoldToBAG(extend.invenExtendPrice, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
                    }
                    else if (extend.equipType == eEquipType.eEquipType_Star)
                    {
                        AnalyticsManager.Instance.LogGemToBag(extend.invenExtendPrice, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
                    }
                }              
            } // if(response != null)
            else
            {
                Debug.LogError("invalid response value");
            }
        }
        else
        {
            Debug.LogError("[Network Event Error] - OnCompleteExtendItemInventory : " + result);
        }
    }

    // serverConnectFail pref

    private void SendNetworkChangeCombatPower()
    {
        // Create Waiting UI
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // SendEvent
        saveCombatPowerEvent = EodNetworkManager.Get.GetEventHandlerTest<SaveCombatPowerEvent>(eProtocolCode.GG_CHANGECOMBATPOWER);
        saveCombatPowerEvent.OnTransfer = OnTransferChangeCombatPower;
        saveCombatPowerEvent.OnComplete = OnCompleteChangeCombatPower;
        saveCombatPowerEvent.Transfer();
    }

    private void OnTransferChangeCombatPower(PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request request)
    {
        CAutoLoginAccount AutoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, AutoLoginAccount))
        {
            ulong iTempALN = ulong.Parse(AutoLoginAccount.strAutoLoginNumber);
            request.authenticationNumber = iTempALN;

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }

            if (EodEntityManager.Get.MyEntity.GetCombateAblility() != null)
            {
                request.combatPower = EodEntityManager.Get.MyEntity.GetCombateAblility().GetBattlePower();
            }

            request.needUpdates = (int)m_PowerChangeType;
        }
        else
        {
            Debug.LogError("auto login error - request");
        }
    }

    private void OnCompleteChangeCombatPower(int result, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (result == 0)
        {
            if (response == null)
            {
                Debug.LogError("invalid response value");
            }
        }
        else
        {
            Debug.LogError("[Network Event Error] - OnCompleteChangeCombatPower : " + result);
        }

        // refresh !!
        if (noticeStates != null)
        {
            noticeStates.CloseInventory();
        }

        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);
        StartCoroutine(ChangeItemParts());

        // 인벤창이 닫힐 때 스탯 갱신
        if (onEndCombatUpdate != null)
        {
            onEndCombatUpdate();
            onEndCombatUpdate = null;
        }
    }
    #endregion
}
