/*
 * Fills one reward slot from a CRewardItemData entry: the grade number, a marker driven by an
 * item-table flag, a localized name colored by grade, the item icon and a grade background
 * texture. SetRewardItemSlot runs the steps in order, and each step looks the item up again by its
 * GeneralTypeCode. Making the slot visible hides the marker again, so a show that follows
 * SetRewardItemSlot clears a marker that was already set.
 */
using static PelveBex.EvilOfDarkness.GameDatascript.AddReward;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using UnityEngine;

public sealed class EodUIRewardItemSlot : EodUIBase
{
    public GameObject			m_GradeRoot;
    public GameObject           m_spriteLorvitorMark;
    public UILabel				m_LabelItemGrade;
    public UILabel				m_LabelItemName;
    public UITexture            m_ItemIcon;
    public UITexture            m_ItemIconServantBack;
    public UITexture			m_BackgroundIcon;
    public CRewardItemData      m_RewardItemData;
    /// <summary>
    /// Position of this entry in the parent's data list, not its position in the grid.
    /// </summary>
    public int                  m_SlotIndex;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible == true)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        ActiveLorvitorMark(false);
    }

    public void ActiveLorvitorMark(bool bCheck)
    {
        NGUITools.SetActive(m_spriteLorvitorMark, bCheck);
    }

    public void SetRewardItemSlot(int nSlot, CRewardItemData rewardItemData)
    {
        m_SlotIndex         = nSlot;
        m_RewardItemData    = rewardItemData;

        // With null data the index and reference are still stored, but the labels and textures are
        // left as they were.
        if(m_RewardItemData != null)
        {
            SetItemGrade();
            SetLorvitorItemMark();
            SetItmeName();
            SetItemColor();

            string        curBGGrade     = string.Empty;
            curBGGrade    = BackgroundGradeName.GetBackgroundGradeName(m_RewardItemData.Grade);
            SetItemImage();
        }
        else
        {
        }
    }

    private void SetItemGrade()
    {
        // A grade of zero or less hides the whole grade root instead of showing "0". A positive
        // grade shows the root again.
        if((int)m_RewardItemData.Grade > 0)
        {
            m_GradeRoot.SetActive(true);
            m_LabelItemGrade.text = ((int)m_RewardItemData.Grade).ToString();
        }
        else
        {
            m_GradeRoot.SetActive(false);
        }
    }

    private void SetLorvitorItemMark()
    {
        // If the item code has no table row, the marker keeps whatever state it already had.
        PelveBex.EvilOfDarkness.GameDatascript.Item item =  EodGameDatascriptManager.Get.ItemTable.GetData(m_RewardItemData.GeneralTypeCode);

        if (item != null)
        {
            ActiveLorvitorMark(item.lorvitorItem);
        }
        else
        {
        }
    }

    private void SetItmeName()
    {
        if (m_RewardItemData != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Item item =  EodGameDatascriptManager.Get.ItemTable.GetData(m_RewardItemData.GeneralTypeCode);

            if(item != null)
            {
                m_LabelItemName.text    = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey);
            }
            else
            {
                // With no table row the name is blanked, so a reused slot does not keep an earlier
                // name.
                m_LabelItemName.text = string.Empty;
            }
        }
        else
        {
        }
    }

    private void SetItemColor()
    {
        // The grade picks a color index: Normal 0, Unique 1, Hero 2, Legend 3. Any other grade
        // falls back to index 0. Alpha is always forced to 1. The color table needs at least four
        // entries once a Legend item appears.
        switch (m_RewardItemData.Grade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal:
                m_LabelItemName.color   = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Unique:
                m_LabelItemName.color   = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Hero:
                m_LabelItemName.color   = new Color(EodDataManager.Get.ItemGradeColor[2].r, EodDataManager.Get.ItemGradeColor[2].g, EodDataManager.Get.ItemGradeColor[2].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.Legend:
                m_LabelItemName.color   = new Color(EodDataManager.Get.ItemGradeColor[3].r, EodDataManager.Get.ItemGradeColor[3].g, EodDataManager.Get.ItemGradeColor[3].b, 1f);
                break;
            default:
                m_LabelItemName.color   = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1f);
                break;
        }
    }

    private void SetItemImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item item =  EodGameDatascriptManager.Get.ItemTable.GetData(m_RewardItemData.GeneralTypeCode);

        if (item != null)
        {
            SetImage(item.generalTypeCode, m_ItemIcon, m_ItemIconServantBack, null);
            string              szCurrentPath   = "Image/";
            // The background uses the grade from the item table row, not the grade carried in the
            // reward data that the label shows.
            string              szBackgroundGradName    = BackgroundGradeName.GetBackgroundGradeName(item.grade);
            m_BackgroundIcon.mainTexture                = GetTexture(szCurrentPath + szBackgroundGradName);
        }
    }

    public void OnClickItem()
    {
        // With more than one finger on the screen, the click returns at once.
        if(Input.touchCount > 1)
        {
            return;
        }
    }
}
