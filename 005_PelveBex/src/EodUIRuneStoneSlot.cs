/*
 * Represents one rune stone cell in a category table of the registration popup. From its index and
 * equip type it picks a grade and looks up the first matching item in the item table. It then
 * shows the grade level, the current character's held count, the icon and a grade background.
 * Clicking the cell hands the item, type and grade back to the parent popup, which records them as
 * the inventory's selected rune stone. SetRuneStoneSlot must run before a click, since the click
 * handler uses the parent and state it sets.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using Image = PelveBex.EvilOfDarkness.GameDatascript.Image;
using eGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade;
using BackgroundGradeName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName;
public sealed class EodUIRuneStoneSlot : MonoBehaviour
{
    public EodUIRuneStoneRegistrationPopup m_Parent = null;
    public UITexture m_ItemIcon = null;
    public UITexture m_BackgroundIcon = null;
    public UILabel m_LabelRuneStoneGrade = null;
    public UILabel m_LabelRuneStoneCount = null;

    public eEquipType m_eEquipType = eEquipType.None;
    /// <summary>
    /// Keeps its previous value when the slot index falls outside 0 to 5, because the switch below
    /// has no default case.
    /// </summary>
    private eGrade m_Grade = eGrade.Grade0;

    /// <summary>
    /// Null when there is no current character, no table match, or the index is out of range. In
    /// those cases labels and images are not updated, and a click passes null, which clears the
    /// inventory's selection.
    /// </summary>
    public Item m_ItemData = null;

    public int m_SlotIndex = 0;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Initialize()
    {
        InitializeText();
    }

    void InitializeText()
    {
        m_LabelRuneStoneGrade.text = string.Empty;
        m_LabelRuneStoneCount.text = string.Empty;
    }

    public void SetRuneStoneSlot(EodUIRuneStoneRegistrationPopup pParent, int nSlot, eEquipType eType)
    {
        m_Parent = pParent;
        m_SlotIndex = nSlot;
        m_eEquipType = eType;
        m_ItemData = null;

        // The character lookup only gates the rest; the item table search itself does not use it.
        CharacterInfo pCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (pCharacterInfo != null)
        {
            // Maps the slot position to a grade, 0 to Grade1 through 5 to Grade6, matching the six
            // slots the popup creates per table.
            switch (m_SlotIndex)
            {
                case 0:
                    m_Grade = eGrade.Grade1;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
                case 1:
                    m_Grade = eGrade.Grade2;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
                case 2:
                    m_Grade = eGrade.Grade3;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
                case 3:
                    m_Grade = eGrade.Grade4;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
                case 4:
                    m_Grade = eGrade.Grade5;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
                case 5:
                    m_Grade = eGrade.Grade6;
                    m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(m_eEquipType, m_Grade);
                    break;
            }

            if (m_ItemData != null)
            {
                SetRuneStoneGrade();
                SetRuneStoneCount();
                SetItemImage();
            }
          
        }
        else
        {
        }
    }
   
    //룬스톤 등급
    public void SetRuneStoneGrade()
    {
        m_LabelRuneStoneGrade.text = string.Empty;
        // Shows "Lv." followed by the integer value of the eGrade enum.
        m_LabelRuneStoneGrade.text = string.Format("Lv.{0}", (int)m_Grade);
    }

    //룬스톤 등급에 따른 개수
    public void SetRuneStoneCount()
    {
        m_LabelRuneStoneCount.text = string.Empty;

        // Shows the count of the matching item the current character holds, or "0" if it has none.
        // If there is no current character the label stays blank.
        CharacterInfo pCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (pCharacterInfo != null)
        {
            int nValue = 0;
            ItemInfo ItemInfoData = pCharacterInfo.GetWorthesTypeAndGrade(m_eEquipType, m_Grade);
            if (ItemInfoData != null)
            {
                nValue = ItemInfoData.Count;
            }

            m_LabelRuneStoneCount.text = nValue.ToString();
        }
        else
        {
        }
    }


    private void SetItemImage()
    {
        string gradeAlphaBoard = string.Empty;

        // The background name comes from the item's grade and the icon path from the ImageTable
        // record. Without that record neither texture changes.
        gradeAlphaBoard = BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);       

        Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
        if (imageData != null)
        {
            SetItemImage(false, imageData.filePath + imageData.fileName);
            SetItemImage(true, "Image/" + gradeAlphaBoard);
        }
        else
        {
        }
    }

    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        // Every path is prefixed with "GameData/". A failed load returns early and leaves the
        // existing texture in place.
        string ImageName = "GameData/" + filePathName;

        Texture DataTexture = EodResourceManager.Get.LoadTexture(ImageName);
        if (DataTexture == null)
        {
            return;
        }
        if (backgroundCheck)
        {
            m_BackgroundIcon.mainTexture = DataTexture;
        }
        else
        {
            m_ItemIcon.mainTexture = DataTexture;
        }

    }

    public void OnClose()
    {

    }

    public void OnClickRuneStoneSlot()
    {
        m_Parent.SetSelectRuneStoneSlotInfo(m_ItemData, m_eEquipType , m_Grade);
        //아이템 룬 슬롯 선택      
    }
}
