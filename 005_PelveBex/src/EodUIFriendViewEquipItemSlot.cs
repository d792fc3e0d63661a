/*
 * Shows one equipment slot of the friend view window in two phases. Setting the equip type stores
 * it, picks the slot's type icon and hides every item widget. Binding an equipment item then looks
 * up its item table row. Only when both the server item and the row exist does it show rune
 * sockets, the icon with its grade background, enhance level, grade text, the lorvitor cover and a
 * set icon. The setters all read the stored equipItemData and itemData fields, so those fields are
 * assigned before any setter runs. Clicking the slot opens an item detail window under the parent,
 * using the parent's entity.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIFriendViewEquipItemSlot : MonoBehaviour
{
    #region [하위 UI 컴포넌트 변수]
    #region [Root]
    public GameObject runeStoneSlot1;               // Active : TRUE, FALSE
    public GameObject runeStoneSlot2;               // Active : TRUE, FALSE
    public GameObject gradeRoot;                    // Active : TRUE, FALSE
    public GameObject lorvitorMarkCover;                 // Active : TRUE, FALSE
    #endregion

    #region [Texture]
    public UITexture textureRuneIcon1;              // Texture
    public UITexture textureRuneIcon2;              // Texture
    public UITexture textureItemIcon;               // Texture
    public UITexture textureItemIconBack;           // Texture
    #endregion

    #region [Sprite]
    public UISprite spriteEquipTypeIcon;            // EquipType 별 Icon
    public UISprite spriteSetIcon;                  // Item 세트 Icon
    #endregion

    #region [Lable]
    public UILabel labelGrade;                      // Grade
    public UILabel labelEnhanceLevel;               // 아이템 레벨
    #endregion
    #endregion

    // Data(Server To User Client, GameTable)
    private eEquipType slotEquipType;
    private EquipmentItem equipItemData;
    private Item itemData;       // Client Data Table : Item
    /// <summary>
    /// Set by SetItemSetEffect: true when at least two equipped items share this item's set.
    /// </summary>
    public bool m_SetItemCheck;
    
    private UISprite m_SpriteSetEffect;

    // 부모 UI
    private EodUIFriendViewWindow parent;

    public eEquipType SlotEquipType { get { return slotEquipType; } }

    public void Initialize()
    {
    }

    /// <summary>
    /// A None type returns before anything is stored, so the slot keeps its previous type and
    /// widgets.
    /// </summary>
    public void SetEodUIFriendViewEquipItemSlot(eEquipType equipType)
    {
        if (equipType == eEquipType.None)
        {
            return;
        }

        this.slotEquipType = equipType;

        SetEquipTypeIcon(equipType);                // FriendEquipTypeIcon
        SetRuneStoneImage(false);                   // RuneStone
        SetItemImage(false);                        // Item Image
        SetItemLevel(false);                        // Item Level
        SetItemGradeText(false);                    // Item Grade Text
        SetLorvitorMark(false);                          // Lorvitor Mark
        SetItemSetEffect(false, null);                     // Item Set Active
    }

    /// <summary>
    /// The table row is only looked up for a non-null item, so a null item leaves the old row in
    /// itemData. The visibility flag below is false in that case, so every widget is hidden.
    /// </summary>
    public void SetEquipItemData(EodUIFriendViewWindow parent, EquipmentItem equipItemData, EodEntity entity)
    {
        this.equipItemData = equipItemData;
        this.parent = parent;
        if(equipItemData != null)
        {
            this.itemData = EodGameDatascriptManager.Get.ItemTable.GetData(equipItemData.itemCode);
        }

        // True only when both the server item and its item table row exist.
        var value = (equipItemData != null && itemData != null) ? true : false;

        SetRuneStoneImage(value);                   // RuneStone
        SetItemImage(value);                        // Item Image
        SetItemLevel(value);                        // Item Level
        SetLorvitorMark(value);                          // Lorvitor Mark
        SetItemGradeText(value);                    // Item Grade Text
        SetItemSetEffect(value, entity);                   // Set Effect
    }

    #region [Slot Info Setter]
    // Friend Character EquipType Icon
    private void SetEquipTypeIcon(eEquipType equipType)
    {
        string spriteName = string.Empty;
        // Types without a case leave the icon with an empty sprite name.
        switch (equipType)
        {
            case eEquipType.Head:
                {
                    spriteName = "icon_helmet";
                }
                break;
            case eEquipType.Weapon:
                {
                    spriteName = "icon_weapon";
                }
                break;
            case eEquipType.Body:
                {
                    spriteName = "icon_armor";
                }
                break;
            case eEquipType.Glove:
                {
                    spriteName = "icon_hands";
                }
                break;
            case eEquipType.Pants:
                {
                    spriteName = "icon_pants";
                }
                break;
            case eEquipType.Necklace:
                {
                    spriteName = "icon_necklace";
                }
                break;
            case eEquipType.Shoes:
                {
                    spriteName = "icon_shoes";
                }
                break;
            case eEquipType.Ring:
                {
                    spriteName = "icon_ring";
                }
                break;
        }
        spriteEquipTypeIcon.spriteName = spriteName;
    }

    // RuneStone
    private void SetRuneStoneImage(bool activeValue)
    {
        if (activeValue == false)
        {
            runeStoneSlot1.SetActive(false);
            runeStoneSlot2.SetActive(false);
            return;
        }

        if (itemData != null)
        {
            // Socket count decides which rune slots show: 1 shows only the first, 2 or more show
            // both, and 0 shows none.
            runeStoneSlot1.SetActive(itemData.socketCount >= 1 ? true : false);
            runeStoneSlot2.SetActive(itemData.socketCount >= 2 ? true : false);

            // Both icons are cleared first, so a socket whose code has no table row shows no icon
            // instead of a previous one.
            textureRuneIcon1.mainTexture = null;
            textureRuneIcon2.mainTexture = null;

            var runestoneSlot1 = EodGameDatascriptManager.Get.ItemTable.GetData(equipItemData.runestoneSocket1);
            if (runestoneSlot1 != null)
            {
                textureRuneIcon1.mainTexture = EodUIBase.GetTexture(runestoneSlot1);
            }

            var runestoneSlot2 = EodGameDatascriptManager.Get.ItemTable.GetData(equipItemData.runestoneSocket2);
            if (runestoneSlot2 != null)
            {
                textureRuneIcon2.mainTexture = EodUIBase.GetTexture(runestoneSlot2);
            }
        }
        else
        {
            runeStoneSlot1.SetActive(false);
            runeStoneSlot2.SetActive(false);
        }
    }

    // Item Image
    private void SetItemImage(bool activeValue)
    {
        if (activeValue == false)
        {
            textureItemIcon.mainTexture = null;
            textureItemIconBack.mainTexture = null;
            return;
        }

        if (itemData != null)
        {
            textureItemIcon.mainTexture = EodUIBase.GetTexture(itemData);

            // The background texture path is "Image/" plus a name chosen by the item's grade.
            string resPath = "Image/";
            string iconfileName = BackgroundGradeName.GetBackgroundGradeName(itemData.grade);
            textureItemIconBack.mainTexture = EodUIBase.GetTexture(resPath + iconfileName);
        }
        else
        {
            textureItemIcon.mainTexture = null;
            textureItemIconBack.mainTexture = null;
        }
    }

    // Item Level
    private void SetItemLevel(bool activeValue)
    {
        // The label is hidden for an empty slot and shown for a bound one before the text is
        // written.
        labelEnhanceLevel.gameObject.SetActive(activeValue ? true : false);
        if (activeValue == false)
        {
            return;
        }

        if (itemData != null)
        {
            labelEnhanceLevel.text = equipItemData.enhanceLevel.ToString();
        }
        else
        {
            labelEnhanceLevel.gameObject.SetActive(false);
        }
    }

    // Item Grade Text
    private void SetItemGradeText(bool activeValue)
    {
        // Grade root visibility follows the flag, and the text is the table row's itemGrade.
        gradeRoot.gameObject.SetActive(activeValue ? true : false);
        if (activeValue == false)
        {
            return;
        }

        if(itemData != null)
        {
            labelGrade.text = itemData.itemGrade.ToString();
        }
    }

    private void SetLorvitorMark(bool activeValue)
    {
        // The cover is shown first and then set from the item's lorvitorItem flag, so it stays visible
        // only for those items.
        lorvitorMarkCover.SetActive(activeValue ? true : false);
        if (activeValue == false)
        {
            return;
        }

        if (itemData != null)
        {
            lorvitorMarkCover.SetActive(itemData.lorvitorItem);
        }
    }

    // Set Item Icon
    private void SetItemSetEffect(bool activeValue, EodEntity entity)
    {
        // Counts the entity's equipped items whose table set group equals this item's, including
        // this item when the entity has it equipped. A helmet and armor from one set give 2 and
        // show the icon; a lone helmet gives 1 and hides it.
        if (activeValue == false)
        {
            spriteSetIcon.gameObject.SetActive(false);
            return;
        }

        // Item Table에서 SetGroupCode (SetItem 세팅)==================================
        // 0. 장착하고 있는 아이템 읽어옴.
        List<ItemInfo> equipItemList = entity.characterInfo.GetEquipItems(null);

        // 1. 현재 아이템 GroupIndex를 가져옴.
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData(equipItemData.itemCode);
        int groupCode = data.setGroupId;

        // 2. ItemSet Table 조회
        ItemSet ItemSetTable = EodGameDatascriptManager.Get.ItemSetTable.GetData(groupCode);
        // When the group has no ItemSet row, the method returns without touching the icon or
        // m_SetItemCheck, so both keep their earlier state.
        if (ItemSetTable == null)
        {
            return;
        }

        // 3.ItemSet이 같은게 있다면 카운트를 더해준다.
        int setItemCount = 0;
        foreach (var equipItem in equipItemList)
        {
            // Item Table에서 ID 검색(Equip된 아이템)
            Item equipData = EodGameDatascriptManager.Get.ItemTable.GetData((int)equipItem.GeneralTypeCode);
            // Equipped items are matched by using their GeneralTypeCode as an item table code.
            if (equipData.setGroupId == groupCode)
            {
                setItemCount++;
            }
        }

        // 4. 장착된 ItemSet == 2개 이상일 시
        if (setItemCount >= 2)
        {
            m_SetItemCheck = true;
            spriteSetIcon.gameObject.SetActive(true);

            // itemset Table 자료에서 Set Item Icon을 가져온다. (IconImageCode)
            PelveBex.EvilOfDarkness.GameDatascript.Image setIconTable = EodGameDatascriptManager.Get.ImageTable.GetData(ItemSetTable.iconImageCode);
            // If the set's icon image has no row, the icon is shown with whatever sprite name it
            // already had.
            if (setIconTable != null)
            {
                // 매칭되는 Icon 정보를 UISprite에 세팅한다. 
                spriteSetIcon.spriteName = setIconTable.fileName;
            }

            return;
        }

        // 장착된 ItemSet이 2개 미만일 시 보여지지 않는다.
        m_SetItemCheck = false;
        spriteSetIcon.gameObject.SetActive(false);
    }
    #endregion

    #region [UI Event Hanler]
    public void OnClickItem()
    {
        // Multi-finger taps and empty slots do nothing.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (equipItemData == null)
        {
            return;
        }

        // The state is entered before the window is created. The window is parented under the
        // parent window and given the parent's entity to show the item details.
        EodStateManager.Get.InState(eStatePosition.FriendViewSelectItemInfo);
        var friendViewSelectItemInfo = EodUIManager.Get.GenerateUIUnit("FriendViewSelectItemInfo", parent.transform) as EodUIFriendViewSelectItemInfo;
        if (friendViewSelectItemInfo != null)
        {
            friendViewSelectItemInfo.SetVisible(true);
            friendViewSelectItemInfo.SetEodUIFriendViewSelectItemInfo(equipItemData, parent.entity);
        }
    }
    #endregion
}
