/*
 * Shows one equipment slot of the inventory. The slot is bound to an equip type and looks up the
 * selected character's equipped item of that type in its item rack. It fills the icon, grade
 * background, enhance level, grade letter, rune-stone sockets, set-effect icon and mark cover from
 * that item and the game data tables. SetEodUIInventoryEquipItemSlot must run first to store the
 * type; SetEquipItemSlotInformation later repeats the lookup with the stored type. When no
 * equipped item is found, the per-item widgets are hidden and the textures stay cleared.
 * m_SetItemCheck, set while drawing, is what FindSetGroupID reads later, and a click opens the
 * item detail popup for the found item.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIInventoryEquipItemSlot : MonoBehaviour
{
    public EodUIInventoryEquipItemSlotManager m_Parent;

    public GameObject m_RuneStoneSlot1;
    public GameObject m_RuneStoneSlot2;

    public GameObject m_GradeRoot;
    public GameObject m_LorvitorMarkCover;

    public UITexture m_TextureRuneIcon1;
    public UITexture m_TextureRuneIcon2;

    /// <summary>
    /// The equipped item found for this slot's type, or null when the character has nothing
    /// equipped there. Every Set helper reads it, and it holds the last lookup's result until the
    /// next lookup replaces it.
    /// </summary>
    public ItemInfo m_ItemInfo = null;

    public UILabel m_LabelGrade;

    public UILabel m_labelItemLevel;

    public UISprite m_SpriteEquipTypeIcon;
    public UISprite m_SpriteSetIcon;

    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;

    /// <summary>
    /// Stored by SetEodUIInventoryEquipItemSlot and reused by SetEquipItemSlotInformation to repeat
    /// the rack search; it stays None until the first call.
    /// </summary>
    private eEquipType m_eItemEquipType = eEquipType.None;

    /// <summary>
    /// True only after SetItemSetEffect counted two or more equipped items in this item's set
    /// group. FindSetGroupID returns a group id only while it is true. A redraw with no item, or
    /// with an item whose set row is missing, leaves the last value in place.
    /// </summary>
    public bool m_SetItemCheck = false;

    private UISprite m_SpriteSetEffect;

    void Awake()
    {
        // Clears the textures before the first draw, so a slot that never gets an item shows empty
        // icons rather than the prefab's own.
        InitTexture();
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
    }

    //==============================================================
    // Inventory EquipItem Slot 
    //==============================================================
    private void InitializeText()
    {


    }

    /// <summary>
    /// Every draw starts here. If an image lookup fails later, the slot therefore shows empty icons
    /// instead of the previous item's, and the set icon stays hidden unless SetItemSetEffect turns
    /// it back on.
    /// </summary>
    private void InitTexture()
    {
        m_ItemIcon.mainTexture = null;
        m_BackgroundIcon.mainTexture = null;
        m_SpriteSetIcon.gameObject.SetActive(false);
    }

    //==============================================================
    // Common
    //==============================================================
    public void SetEodUIInventoryEquipItemSlot(eEquipType equipType)
    {
        // equipType 이 none 일때는 처리하지 않기
        if (equipType == eEquipType.None)
            return;

        // The type is kept so later refreshes search the same slot type. A None call has already
        // returned above and leaves the slot untouched.
        m_eItemEquipType = equipType;

        InitTexture();

        // 장비 타입별 아이콘
        SetEquipTypeIcon(equipType);

        // The search below takes the first rack item whose equip type matches and that is flagged
        // equipped, so unequipped spares of the same type are skipped.
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        m_ItemInfo = characterInfo.ItemRack.Find(
            delegate(ItemInfo data)
            {
                bool result = true;
                return ((data.EquipType == m_eItemEquipType) && (data.IsEquipCheck == result));
            });

        // With a found item, each helper fills its widget. Without one, the rune slots, level
        // label, set icon, grade root and mark cover are hidden, while the equip-type icon set
        // above stays visible.
        if (m_ItemInfo != null)
        {
            SetItemImage();
            SetItemSetEffect(characterInfo);

            SetItemLevel();
            SetRuneStoneImage();
            SetItemGradeText();
            SetLorvitorMark();
        }
        else
        {
            SetRuneStoneImage();
            
            m_labelItemLevel.gameObject.SetActive(false);
            m_SpriteSetIcon.gameObject.SetActive(false);
            m_GradeRoot.SetActive(false);
            m_LorvitorMarkCover.SetActive(false);
        }
    }

    public void SetEquipItemSlotInformation()
    {
        // Redraws with the stored type after the equipment changes. Unlike the first setup, it
        // does not reset the equip-type icon, and it clears m_ItemInfo first so the new search
        // result fully replaces it.
        m_ItemInfo = null;

        InitTexture();

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        m_ItemInfo = characterInfo.ItemRack.Find(
            delegate(ItemInfo data)
            {
                bool result = true;
                return ((data.EquipType == m_eItemEquipType) && (data.IsEquipCheck == result));
            });

        if (m_ItemInfo != null)
        {
            SetItemImage();
            SetItemSetEffect(characterInfo);

            SetItemLevel();
            SetRuneStoneImage();
            SetItemGradeText();
            SetLorvitorMark();
        }
        else
        {
            SetRuneStoneImage();

            m_labelItemLevel.gameObject.SetActive(false);
            m_SpriteSetIcon.gameObject.SetActive(false);
            m_GradeRoot.SetActive(false);
            m_LorvitorMarkCover.SetActive(false);
        }
    }

    private void SetEquipTypeIcon(eEquipType equipType)
    {
        // Maps each of the eight equipment types to its sprite name; any other type leaves the
        // sprite name empty.
        string spriteName = string.Empty;

        switch (equipType)
        {
            case eEquipType.Head:
                spriteName = "icon_helmet";
                break;

            case eEquipType.Weapon:
                spriteName = "icon_weapon";
                break;

            case eEquipType.Body:
                spriteName = "icon_armor";
                break;

            case eEquipType.Arm:
                spriteName = "icon_hands";
                break;

            case eEquipType.Leg:
                spriteName = "icon_pants";
                break;

            case eEquipType.Foot:
                spriteName = "icon_shoes";
                break;

            case eEquipType.Neck:
                spriteName = "icon_necklace";
                break;

            case eEquipType.Finger:
                spriteName = "icon_ring";
                break;
        }
        m_SpriteEquipTypeIcon.spriteName = spriteName;
    }

    private void SetRuneStoneImage()
    {
        // With no item, both socket frames are hidden and the icons are left as they were.
        if (m_ItemInfo == null)
        {
            m_RuneStoneSlot1.SetActive(false);
            m_RuneStoneSlot2.SetActive(false);
            return;
        }

        // Shows one frame per socket allowed by the item data, up to two: socketCount 1 shows only
        // the first frame, and 2 or more shows both.
        m_RuneStoneSlot1.SetActive(m_ItemInfo.ItemData.socketCount >= 1 ? true : false);
        m_RuneStoneSlot2.SetActive(m_ItemInfo.ItemData.socketCount >= 2 ? true : false);

        // Icons are cleared first, and only sockets with a positive code in SocketOptionList get a
        // rune image, so an empty socket shows a bare frame.
        m_TextureRuneIcon1.mainTexture = null;
        m_TextureRuneIcon2.mainTexture = null;

        if (m_ItemInfo.SocketOptionList.Count > 0 && m_ItemInfo.SocketOptionList[0].generalCode > 0)
        {
            SetRuneStoneImage(m_ItemInfo.SocketOptionList[0].generalCode, m_TextureRuneIcon1);
        }

        if (m_ItemInfo.SocketOptionList.Count > 1 && m_ItemInfo.SocketOptionList[1].generalCode > 0)
        {
            SetRuneStoneImage(m_ItemInfo.SocketOptionList[1].generalCode, m_TextureRuneIcon2);
        }
    }

    private void SetLorvitorMark()
    {
        m_LorvitorMarkCover.SetActive(m_ItemInfo.ItemData.lorvitorItem);
    }

    void SetRuneStoneImage(int itemCode, UITexture iconTexture)
    {
        // Resolves an item code to its icon through the item table and then the image table, and
        // loads the texture from under GameData/. A missing row or texture leaves the given
        // texture cleared.
        GameDatascript.Item ItemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
        if (ItemData != null)
        {
            GameDatascript.Image ImageData = EodGameDatascriptManager.Get.ImageTable.GetData(ItemData.iconImageCode);

            if (ImageData != null)
            {
                string strFilePath = "GameData/" + ImageData.filePath + ImageData.fileName;
                Texture texture = EodResourceManager.Get.LoadTexture(strFilePath);

                if (texture != null)
                {
                    iconTexture.mainTexture = texture;
                }
            }
        }
    }

    private void SetItemImage()
    {
        // The icon comes from the item-table row found by GeneralTypeCode and that row's image
        // entry. The grade background is set only when both rows exist, so a missing row leaves
        // both textures empty.
        if (m_ItemInfo != null)
        {
            string backgroundGradeName = string.Empty;

            // 바탕 배경색
            backgroundGradeName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemInfo.ItemGrade);

            // 아이템 아이콘 이미지
            GameDatascript.Item ItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
            if (ItemData != null)
            {
                GameDatascript.Image ImageData = EodGameDatascriptManager.Get.ImageTable.GetData(ItemData.iconImageCode);
                if (ImageData != null)
                {
                    // 아이템 아이콘 
                    SetItemImage(false, ImageData.filePath + ImageData.fileName);

                    // 아이템 바탕 배경 그라데이션
                    SetItemImage(true, "Image/" + backgroundGradeName);
                }
            }
        }
    }

    // 아이템 아이콘 셋팅
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        // Both the icon and background paths resolve under GameData/. A failed load returns early
        // and leaves the texture that InitTexture cleared.
        string strFilePath = "GameData/" + filePathName;

        Texture texture = EodResourceManager.Get.LoadTexture(strFilePath);

        if (texture == null)
        {
            return;
        }

        if (backgroundCheck)
        {
            m_BackgroundIcon.mainTexture = texture;
        }
        else
        {
            m_ItemIcon.mainTexture = texture;
        }
    }

    // 아이템 숫자 강화 레벨
    private void SetItemLevel()
    {
        // Level Root
        m_labelItemLevel.gameObject.SetActive(true);
        // The label is switched on here because the empty-slot branch hides it; for example,
        // EnhanceLevel 7 shows as 7.
        m_labelItemLevel.text = string.Format("{0}", m_ItemInfo.EnhanceLevel);
    }

    // 아이템 알파벳 문자 GRADE
    private void SetItemGradeText()
    {
        m_GradeRoot.SetActive(m_ItemInfo != null ? true : false);
        // The label shows the name of the Grade enum value.
        m_LabelGrade.text = m_ItemInfo.Grade.ToString();
    }

    //==============================================================
    // 아이템 세트 효과
    //==============================================================
    // 세트 아이템을 2개 이상 착용시 세트 효과가 발동된다.

    private void SetItemSetEffect(PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo)
    {
        // Counts the equipped items whose item-table set group equals this item's, including this
        // item whenever GetEquipItems returns it. For example, a helmet and an armor both in group
        // 12 give a count of 2, which shows the set icon. If the set table has no row for the
        // group, nothing here changes and the icon stays hidden.
        System.Collections.Generic.List<ItemInfo> equipItems = characterInfo.GetEquipItems();

        // 1. 아이템 세트 이펙트를 가져올 아이템(m_ItemInfo) 의 데이터를 찾아온다.
        //    m_ItemInfo.GeneralTypeCode 로 Item Table 에서 찾는다.
        int nSetGroupID = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode).setGroupId;
        GameDatascript.ItemSet itemSetData = EodGameDatascriptManager.Get.ItemSetTable.GetData(nSetGroupID);

        // 2. 현재 캐릭터가 착용하고 있는 아이템 중 세트 아이템과 동일한 세트 아이템이 2개 이상인가?
        if (itemSetData != null)
        {
            int nEquipSetItemCount = 0;

            foreach (ItemInfo info in equipItems)
            {
                int nCurrentSetGroupID = EodGameDatascriptManager.Get.ItemTable.GetData((int)info.GeneralTypeCode).setGroupId;

                // 착용중인 아이템 중에 현재 세트 아이템 세트 그룹과 동일한 아이템 개수 카운트
                if (nCurrentSetGroupID == nSetGroupID)
                {
                    nEquipSetItemCount += 1;
                }
            }

            // 세트 효과는 2개 이상 착용시 발동.
            if (nEquipSetItemCount >= 2)
            {
                m_SetItemCheck = true;

                // 세트 아이템 이미지 셋업
                m_SpriteSetIcon.gameObject.SetActive(true);

                // The set icon is a sprite, so only the image row's file name is used, as the
                // sprite name, without its path.
                GameDatascript.Image ImageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemSetData.iconImageCode);

                if (ImageData != null)
                {
                    m_SpriteSetIcon.spriteName = ImageData.fileName;
                }
            }
            // 2개 이상의 세트 아이템이 발견되지 않으면
            else
            {
                m_SetItemCheck = false;
                m_SpriteSetIcon.gameObject.SetActive(false);
            }
        }
    }

    public int FindSetGroupID()
    {
        // Returns the item's set group only while a set effect is active on this slot, and 0
        // otherwise.
        if (m_ItemInfo != null)
        {
            // 1. 세트 아이템을 가져오고 싶은 아이템(m_ItemInfo) 의 데이터를 찾아온다.
            // m_ItemInfo.GeneralTypeCode 로 Item Table 에서 찾는다.
            if (m_SetItemCheck == true)
            {
                int nSetGroupID = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode).setGroupId;

                return nSetGroupID;
            }
        }

        return 0;
    }

    public void OnClickEquipItemSlot()
    {
        // Ignores the click while more than one finger touches the screen.
        if (Input.touchCount > 1)
            return;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (m_ItemInfo == null)
        {
            return;
        }
        else
        {
            // Enters the item-info state, then gets the inventory UI and shows its selected-item
            // object. It adds the info popup under that UI's popup manager at a fixed offset and
            // hands it the found item.
            EodStateManager.Get.InState(eStatePosition.SelectItemInfo);

            // UIItemInventory
            EodUIItemInventory itemUI = EodUIManager.Get.GenerateUIUnit("ItemInventory") as EodUIItemInventory;
            NGUITools.SetActive(itemUI.m_SelectItemObject, true);
            
            // InvenSelectItemInfo
            GameObject ObjSelectUI = EodUIManager.Get.CreateSubUI("InvenSelectItemInfo");
            if (ObjSelectUI == null)
            {
                return;
            }
            
            GameObject SpectItemUI = NGUITools.AddChild(itemUI.m_ItemInfoPopupManager, ObjSelectUI);
            SpectItemUI.transform.localPosition = new Vector3(-260.0f, -21.0f, 0.0f);

            itemUI.m_InvenSelectItemInfo = SpectItemUI.GetComponent<EodUIInvenSelectItemInfo>();
            itemUI.m_InvenSelectItemInfo.SetInvenItem(itemUI, m_ItemInfo, 1);
        }
    }
}
