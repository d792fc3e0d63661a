/*
 * Draws one rune stone entry: icon, grade background, name, owned count, and a new mark read from
 * the character's Worthes. The list popup builds slots with the three-argument setup, which ties
 * the slot to its parent and form so clicks and toggles can open popups. The one-argument setup
 * instead shows a required amount against the owned count and disables the slot's collider. Icons
 * load as textures, and if a load fails the icon texture is swapped for an atlas sprite.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIRuneStoneItemSlot : MonoBehaviour
{
    public GameObject m_SpriteNewMark;
    public UILabel m_LabelItemCount;
    public UIToggle m_Toggle;
    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;
    public UILabel m_LabelItemName;
    private EodUIJewelryBoxWindow m_mainParent;
    private EodUIRuneStoneItemListPopup m_Parent;
    private Item m_ItemData;
    /// <summary>
    /// Inventory opens the detail popup on click, while JewelryBox acts on toggle.
    /// </summary>
    private EodUIRuneStoneItemListPopup.PopupForm m_PopupForm;

    private void Awake()
    {
    }

    public void Initialize()
    {
        this.InitializeText();
    }

    private void InitializeText()
    {
    }

    public void OnClickItemSlot()
    {
        if (this.m_PopupForm == EodUIRuneStoneItemListPopup.PopupForm.Inventory)
        {
            this.m_Parent.CreateDetailInfoPopup(eStatePosition.RuneStoneDetailInfoPopup, this.m_PopupForm, this.m_ItemData);
        }
    }

    public void OnClose()
    {
    }

    /// <summary>
    /// Acts only when the toggle turns on. A visible new mark is cleared on the owned item as well,
    /// so it stays off on later refreshes. In jewelry box form the window's notice mark is then
    /// recomputed.
    /// </summary>
    public void OnToggleItemSlot()
    {
        if (this.m_Toggle.value)
        {
            CharacterInfo characterInfo;
            ItemInfo info2;
            if (this.m_SpriteNewMark.activeSelf)
            {
                characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                info2 = characterInfo.Worthes.Find(target => target.GeneralTypeCode == this.m_ItemData.generalTypeCode);
                if (info2 != null)
                {
                    info2.IsNewItem = false;
                    this.m_SpriteNewMark.SetActive(false);
                }
                if (this.m_PopupForm == EodUIRuneStoneItemListPopup.PopupForm.JewelryBox)
                {
                    EodUIJewelryBoxWindow uIUnit = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
                    if (uIUnit != null)
                    {
                        uIUnit.RefreshNoticeMark();
                    }
                }
            }
            if (this.m_PopupForm == EodUIRuneStoneItemListPopup.PopupForm.JewelryBox)
            {
                string key = "SelectRuneStoneInfoPopup";
                EodUISelectRuneStoneInfoPopup uiUnit = EodUIManager.Get.GenerateUIUnit(key, null) as EodUISelectRuneStoneInfoPopup;
                if (uiUnit != null)
                {
                    uiUnit.SetEodUISelectRuneStoneInfoPopup(this.m_PopupForm, this.m_ItemData);
                    // The selection is recorded only when the select popup could be generated, so
                    // the list's detail button targets this rune.
                    this.m_Parent.m_SelectItemData = this.m_ItemData;
                }
            }
        }
    }

    /// <summary>
    /// Shows the owned count with thousands separators, so 12345 becomes "12,345". It shows "0"
    /// when the character owns none.
    /// </summary>
    private void SetItemCount()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        ItemInfo info2 = characterInfo.FindWorthes(this.m_ItemData.generalTypeCode);
        if (info2 != null)
        {
            this.m_LabelItemCount.text = info2.Count.ToString("#,##0");
        }
        else
        {
            this.m_LabelItemCount.text = "0";
        }
    }

    private void SetItemImage()
    {
        string str = string.Empty;
        // The background name comes from the item grade, and the icon path joins the image entry's
        // folder and file name.
        str = BackgroundGradeName.GetBackgroundGradeName(this.m_ItemData.grade);
        PelveBex.EvilOfDarkness.GameDatascript.Image data = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_ItemData.iconImageCode);
        if (data != null)
        {
            this.SetItemImage(false, data.filePath + data.fileName);
            this.SetItemImage(true, "Image/" + str);
        }
    }

    /// <summary>
    /// Loads from under "GameData/". When either texture is missing, the item icon is switched to a
    /// sprite, including when only the background fails.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string str = "GameData/" + filePathName;
        Texture itemTexture = EodResourceManager.Get.LoadTexture(str);
        if (itemTexture == null)
        {
            this.SetSpriteImage();
        }
        else if (backgroundCheck)
        {
            this.m_BackgroundIcon.mainTexture = itemTexture;
        }
        else
        {
            this.m_ItemIcon.mainTexture = itemTexture;
        }
    }

    private void SetItemName(bool active)
    {
        this.m_LabelItemName.gameObject.SetActive(active);
        this.m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.m_ItemData.nameTextKey);
    }

    /// <summary>
    /// The mark shows only for an owned entry that is flagged new and has a nonzero count. An entry
    /// with Count 0, or no entry at all, hides it.
    /// </summary>
    private void SetItemNewMark()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        ItemInfo info2 = characterInfo.Worthes.Find(target => target.GeneralTypeCode == this.m_ItemData.generalTypeCode);
        if (info2 != null)
        {
            this.m_SpriteNewMark.SetActive(info2.IsNewItem);
            if (info2.Count == 0)
            {
                this.m_SpriteNewMark.SetActive(false);
            }
        }
        else
        {
            this.m_SpriteNewMark.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the icon's UITexture with a UISprite on the same object, keeping its depth. The
    /// sprite is taken from the atlas prefab named by the image entry. If that prefab does not
    /// load, the sprite stays without an atlas.
    /// </summary>
    private void SetSpriteImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Image data = EodGameDatascriptManager.Get.ImageTable.GetData(this.m_ItemData.iconImageCode);
        if (data != null)
        {
            UISprite sprite = this.m_ItemIcon.gameObject.AddComponent<UISprite>();
            sprite.depth = this.m_ItemIcon.depth;
            UnityEngine.Object.Destroy(this.m_ItemIcon);
            GameObject original = Resources.Load(data.atlasName) as GameObject;
            if (original != null)
            {
                sprite.atlas = original.GetComponent<UIAtlas>();
                sprite.spriteName = data.fileName;
            }
        }
    }

    /// <summary>
    /// Shows owned over needed. Owning 1234 with needCount 2000 gives "1,234/2000" in red, while
    /// owning 2500 gives "2,500/2000" in white. With no owned entry the count is 0 and the label is
    /// red.
    /// </summary>
    private void SetTotalCountPerNeedCount(int needCount)
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        ItemInfo info2 = characterInfo.FindWorthes(this.m_ItemData.generalTypeCode);
        this.m_LabelItemCount.color = Color.white;
        int num = 0;
        if (info2 != null)
        {
            num = info2.Count;
            if (needCount > num)
            {
                this.m_LabelItemCount.color = Color.red;
            }
        }
        else
        {
            this.m_LabelItemCount.color = Color.red;
        }
        this.m_LabelItemCount.text = $"{num:#,##0}/{needCount}";
    }

    /// <summary>
    /// List setup: the name label is hidden, and the count and new mark come from the selected
    /// character.
    /// </summary>
    public void SetEodUIRuneStoneItemSlot(EodUIRuneStoneItemListPopup parent, Item itemData, EodUIRuneStoneItemListPopup.PopupForm popupType)
    {
        this.Initialize();
        this.m_ItemData = itemData;
        this.m_Parent = parent;
        this.m_PopupForm = popupType;
        if (this.m_ItemData != null)
        {
            this.SetItemImage();
            this.SetItemCount();
            this.SetItemName(false);
            this.SetItemNewMark();
        }
    }

    /// <summary>
    /// Requirement setup: itemInfo.Count is taken as the needed amount, the name is shown, and the
    /// collider is disabled so the slot takes no clicks. Without item data the whole slot is
    /// hidden. Parent and form are not set by this overload.
    /// </summary>
    public void SetEodUIRuneStoneItemSlot(ItemInfo itemInfo)
    {
        this.m_ItemData = itemInfo.ItemData;
        if (this.m_ItemData != null)
        {
            this.SetItemImage();
            this.SetItemName(true);
            this.SetTotalCountPerNeedCount(itemInfo.Count);
            base.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws only the count and new mark; the icon and name stay as set.
    /// </summary>
    public void SetRefreshSlot()
    {
        this.SetItemCount();
        this.SetItemNewMark();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public Item ItemData
    {
        get
        {
            return this.m_ItemData;
        }
    }
}
