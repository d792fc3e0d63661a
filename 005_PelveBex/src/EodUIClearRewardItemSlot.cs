/*
 * A reusable slot that draws one clear-reward item. SetClearRewardItem resets the slot and stores
 * the index and ItemInfo. When the info is non-null, it runs the fill steps in a fixed order:
 * count, name, name colour, icons, grade, Lorvitor mark and bonus back. Name, colour and mark each
 * look up the item table by the info's GeneralTypeCode. When no row is found, the name stays empty
 * and the colour and mark keep their earlier state. Showing the slot with SetVisible(true) clears
 * the count and hides both overlays, so an item has to be set after the slot is shown.
 */
using System;
using UnityEngine;

using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client.Define;

using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using eGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;

public sealed class EodUIClearRewardItemSlot : EodUIBase
{
    public GameObject m_GradeRoot = null;
    public GameObject m_BonustBack = null;
    public GameObject m_spriteLorvitorMark = null;
    public UILabel m_LabelItemName = null;
    public UILabel m_LabelItemGrade = null;
    public UILabel m_labelItemCount = null;
    
    public UITexture m_ItemIcon = null;
    public UITexture m_ItemIconServantBack = null;
    public UITexture m_BackgroundIcon = null;
    public UISprite m_itemIcon = null;
    
    /// <summary>
    /// The item currently drawn. The private fill steps dereference it without a check, so they are
    /// only reached through SetClearRewardItem with a non-null value.
    /// </summary>
    public ItemInfo m_itemInfo = null;
    /// <summary>
    /// Index passed in by the caller. Nothing in this class reads it.
    /// </summary>
    public int m_SlotIndex = 0;

    private void Awake()
    {
    }
    
    private void Start () 
    {   
        
    }
    
    private void Update ()
    {
        
    }

    /// <summary>
    /// Every time the slot is shown it is reset, so the count label, the Lorvitor mark and the bonus
    /// back are cleared until SetClearRewardItem draws an item again.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (true == visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Resets only the count label and the two overlays. Name, colour, icons and grade keep their
    /// previous values until the next item is drawn.
    /// </summary>
    public void Initialize()
    {
        
        InitializeText();
        ActiveLorvitorMark(false);
        ActiveBonusBack(false);
    }

    private void InitializeText()
    {
        m_labelItemCount.text = string.Empty;
    }

    /// <summary>
    /// Every step reads m_itemInfo, so calling this with a null info throws.
    /// </summary>
    public void InitClearRewardItemSlot()
    {
        SetItemCount();
        SetItmeName();
        SetItemColor();
        SetItemImage();
        SetItemGrade();
        SetLorvitorItemMark();
        SetBonusItemBack();
    }

    public void ActiveLorvitorMark(bool bCheck)
    {
        NGUITools.SetActive(m_spriteLorvitorMark, bCheck);
    }

    private void ActiveBonusBack(bool bCheck)
    {
        NGUITools.SetActive(m_BonustBack, bCheck);
    }

    public void SetClearRewardItem(int nIndex, ItemInfo itemInfo)
    {
        // Resetting first means that a reused slot given a null info shows no stale count, mark or
        // bonus back.
        Initialize();
        
        m_SlotIndex = nIndex;
        m_itemInfo = itemInfo;
        
        if(null != m_itemInfo)
        {
            InitClearRewardItemSlot();
        } else
        {
        }
    }

    public void SetItemCount()
    {
        // The count only appears above one. For example, Count 1 leaves the label empty and Count
        // 5 shows "x5".
        m_labelItemCount.text = string.Empty;
        if (1 < m_itemInfo.Count)
        {
            m_labelItemCount.text = string.Format("x{0}", m_itemInfo.Count);
        }
    }

    private void SetItmeName()
    {
        m_LabelItemName.text = string.Empty;
        Item tableData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        if(null != tableData)
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableData.nameTextKey);
        } else
        {
        }
        
        
    }

    /// <summary>
    /// Maps the table grade to an ItemGradeColor index: Normal 0, Superior 1, Rare 2, Unique 3, and
    /// any other grade falls back to 0. Alpha is forced to 1 whatever the stored colour holds. With
    /// no table row, the colour is left as it was.
    /// </summary>
    private void SetItemColor()
    {
        Item tableData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (null != tableData)
        {
            if (eGrade.Normal == tableData.grade)
            {
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g,EodDataManager.Get.ItemGradeColor[0].b,1.0f);
            }
            else if (eGrade.Superior == tableData.grade)
            {
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b, 1.0f);
            }
            else if (eGrade.Rare == tableData.grade)
            {
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[2].r, EodDataManager.Get.ItemGradeColor[2].g, EodDataManager.Get.ItemGradeColor[2].b, 1.0f);
            }
            else if (eGrade.Unique == tableData.grade)
            {
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[3].r, EodDataManager.Get.ItemGradeColor[3].g, EodDataManager.Get.ItemGradeColor[3].b, 1.0f);
            }
            else
            {
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1.0f);
            }
        }
    }

    private void SetItemImage()
    {
        // The base SetImage takes the type code and all three icon widgets.
        SetImage((int)m_itemInfo.GeneralTypeCode, m_ItemIcon, m_ItemIconServantBack, m_itemIcon);

        string key = "Image/";
        // The background uses the ItemGrade carried by the info, not the table row's grade, and is
        // loaded under the "Image/" key.
        string backbackName = BackgroundGradeName.GetInvenSlotBackgroundName(m_itemInfo.ItemGrade);
        m_BackgroundIcon.mainTexture = GetTexture(key + backbackName);
    }
    
    /// <summary>
    /// The grade root is turned on for a grade above 0 and off otherwise, so a reused slot shows
    /// the grade of its current item.
    /// </summary>
    private void SetItemGrade()
    {
        if (m_itemInfo.Grade > 0)
        {
            m_GradeRoot.SetActive(true);
            m_LabelItemGrade.text = m_itemInfo.Grade.ToString();
        }
        else
        {
            m_GradeRoot.SetActive(false);
        }
    }
    
    /// <summary>
    /// The mark follows the table's lorvitorItem flag. When there is no row, it stays hidden as
    /// Initialize left it.
    /// </summary>
    private void SetLorvitorItemMark()
    {
        Item tableData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        if (null != tableData)
        {
            ActiveLorvitorMark(tableData.lorvitorItem);
        } else
        {
        }
    }

    /// <summary>
    /// Loads the atlas from filePath and selects the sprite named fileName on the sprite icon.
    /// </summary>
    private void SetItemImageAtals(string filePath, string fileName)
    {
        m_itemIcon.atlas = GetAtlas(filePath);
        m_itemIcon.spriteName = fileName;
    }
    
    private void SetBonusItemBack()
    {
        // The bonus back is visible only when the info's BonusCheck is set.
        ActiveBonusBack(m_itemInfo.BonusCheck);
    }
    
    public void OnClickItem()
    {
        // Taps made with more than one finger are ignored.
        if (1 < Input.touchCount)
        {
            return;
        }
    }
}
