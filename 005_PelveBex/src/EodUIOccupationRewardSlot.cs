/*
 * SetOccupationEquipItemRewardSlot and SetOccupationWorthItemRewardSlot both reset the slot and
 * look up the item table row by code. If a row exists, both run the same six setters in a fixed
 * order. SetBackgroundName must run before SetIconImage, which builds the background texture path
 * from m_strBackgroundName. Initialize clears only m_itemData and the background name, so when the
 * lookup fails, the labels, marks and textures of an earlier item stay visible.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using Define = PelveBex.EvilOfDarkness.Client.Define;

/// <summary>
/// Shows one rewarded item, either equipment or worth, from its item table row: grade, lorvitor mark,
/// name colour, icon and grade background.
/// </summary>
public sealed class EodUIOccupationRewardSlot : MonoBehaviour
{
    public GameObject m_GradeRoot;
    public GameObject m_spriteLorvitorMark;

    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;

    public Item m_itemData = null;

    public string m_strBackgroundName = string.Empty;

    public UILabel m_LabelItemGrade;
    public UILabel m_LabelItemName;

    public int m_SlotIndex;

    void Awake()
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

        m_itemData = null;

        m_strBackgroundName = string.Empty;
    }

    private void InitializeText()
    {
    }

    public void ActiveGradeRoot(bool bCheck)
    {
        NGUITools.SetActive(m_GradeRoot, bCheck);
    }

    public void ActiveLorvitorMark(bool bCheck)
    {
        NGUITools.SetActive(m_spriteLorvitorMark, bCheck);
    }

    public void SetOccupationEquipItemRewardSlot(EquipmentItem pEquipItem)
    {
        Initialize();

        if (pEquipItem != null)
        {
            m_itemData = EodGameDatascriptManager.Get.ItemTable.GetData(pEquipItem.itemCode);
            if (m_itemData != null)
            {
                SetItemGrade();
                SetLorvitorItemMark();
                SetItmeName();
                SetItemColor();
                SetBackgroundName();
                SetIconImage();
            }
        }
    }

    /// <summary>
    /// The grade root is shown, with the grade's integer value, only when that value is above 0.
    /// </summary>
    private void SetItemGrade()
    {
        if ((int)m_itemData.grade > 0)
        {
            ActiveGradeRoot(true);
            m_LabelItemGrade.text = ((int)m_itemData.grade).ToString();
        }
        else
        {
            ActiveGradeRoot(false);
        }
    }

    private void SetLorvitorItemMark()
    {
        if (m_itemData != null)
        {
            ActiveLorvitorMark(m_itemData.lorvitorItem);
        }
    }

    private void SetItmeName()
    {
        m_LabelItemName.text = string.Empty;

        if (m_itemData != null)
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemData.nameTextKey);
        }
        else
        {
            m_LabelItemName.text = string.Empty;
        }
    }

    /// <summary>
    /// NORMAL, UNCOMMON, RARE and LEGEND use ItemGradeColor entries 0 to 3, and any other grade
    /// uses entry 0. The alpha is always forced to 1, whatever the table colour holds.
    /// </summary>
    private void SetItemColor()
    {
        switch (m_itemData.grade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.NORMAL:
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.UNCOMMON:
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.RARE:
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[2].r, EodDataManager.Get.ItemGradeColor[2].g, EodDataManager.Get.ItemGradeColor[2].b, 1f);
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.LEGEND:
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[3].r, EodDataManager.Get.ItemGradeColor[3].g, EodDataManager.Get.ItemGradeColor[3].b, 1f);
                break;
            default:
                m_LabelItemName.color = new Color(EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1f);
                break;
        }
    }

    /// <summary>
    /// Paths are relative to "GameData/". A texture that fails to load leaves the previous one on
    /// the widget.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string path = "GameData/" + filePathName;

        Texture texture = EodResourceManager.Get.LoadTexture(path);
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

    private void SetBackgroundName()
    {
        m_strBackgroundName = string.Empty;

        m_strBackgroundName = Define.BackgroundGradeName.GetBackgroundGradeName(m_itemData.grade);
    }

    /// <summary>
    /// The icon path is the image row's filePath plus fileName, and the background path is
    /// "GameData/Image/" plus the grade name. With no image row, neither texture changes.
    /// </summary>
    private void SetIconImage()
    {
        Image imageTData = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
        if (imageTData != null)
        {
            SetItemImage(false, imageTData.filePath + imageTData.fileName);

            SetItemImage(true, "Image/" + m_strBackgroundName);
        }
    }

    /// <summary>
    /// pWorth must not be null, since its worthCode is read directly.
    /// </summary>
    public void SetOccupationWorthItemRewardSlot(Worth pWorth)
    {
        Initialize();


        m_itemData = EodGameDatascriptManager.Get.ItemTable.GetData(pWorth.worthCode);
        if (m_itemData != null)
        {
            SetItemGrade();
            SetLorvitorItemMark();
            SetItmeName();
            SetItemColor();
            SetBackgroundName();
            SetIconImage();
        }
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
            return;
    }
}
