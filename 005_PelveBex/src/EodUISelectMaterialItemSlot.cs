/*
 * Shows one material item in a slot of the material item popup: its localized name, grade markers,
 * the selected character's held count, and its icon with a grade background.
 * SetSelectMaterialItemSlot resets the labels and stores the item table row. Only for a non-null
 * row does it run the setters, which all read m_ItemData.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Define;

public sealed class EodUISelectMaterialItemSlot : EodUIBase
{
	public EodUIMaterialItemPopup m_Parent = null;

    public UILabel m_LabelMaterialItemName = null;
    public UILabel m_LabelGradeDesc = null;
    public UILabel m_LabelMaterialItemCount = null;

    public UITexture m_ItemIcon = null;
    public UITexture m_BackgroundIcon = null;

    /// <summary>
    /// Grade markers, shown in order from index 0; the list needs at least as many entries as the
    /// highest grade value.
    /// </summary>
    public List<GameObject> m_GradeList = null;

    public PelveBex.EvilOfDarkness.GameDatascript.Item m_ItemData = null;

    public int m_ItemCount = 0;
    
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
        m_LabelMaterialItemName.text = string.Empty;
        m_LabelGradeDesc.text = string.Empty;
        m_LabelMaterialItemCount.text = string.Empty;
       
        m_LabelGradeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21094);
    }

    /// <summary>
    /// A null row leaves the labels cleared by Initialize, but the grade markers and textures keep
    /// the previous item's state.
    /// </summary>
    public void SetSelectMaterialItemSlot(PelveBex.EvilOfDarkness.GameDatascript.Item pItemData)
    {
        Initialize();

        m_ItemData = null;
        m_ItemData = pItemData;
        if(m_ItemData != null)
        {
            SetItemName();
            SetItemGrade();
            SetItemCount();
            SetItemImage();
        }
    }

    public void SetItemName()
    {
        m_LabelMaterialItemName.text = string.Empty;

        m_LabelMaterialItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
    }

    /// <summary>
    /// Hides all markers, then shows the first N for grade value N. Example: grade 2 turns on
    /// entries 0 and 1.
    /// </summary>
    public void SetItemGrade()
    {
        foreach (GameObject item in m_GradeList)
        {
            NGUITools.SetActive(item, false);
        }

        if ((int)m_ItemData.grade > 0)
        {
            for (int i = 0; i < (int)m_ItemData.grade; i++)
            {
                NGUITools.SetActive(m_GradeList[i], true);
            }
        }
    }

    /// <summary>
    /// The count comes from the selected character's held items of the EvolutionStone equip type,
    /// not from m_ItemData. If no character is found, the label stays empty.
    /// </summary>
    public void SetItemCount()
    {
        m_LabelMaterialItemCount.text = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(characterInfo != null)
        {
            m_LabelMaterialItemCount.text = characterInfo.GetWorthesItemCount(eEquipType.EvolutionStone).ToString();
        }
    }

    /// <summary>
    /// The background follows the row's grade. Both textures are set only when the image row is
    /// found, and filePath and fileName are joined with no separator added.
    /// </summary>
    void SetItemImage()
    {
        string backgroundName = string.Empty;
        backgroundName = BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

        PelveBex.EvilOfDarkness.GameDatascript.Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
        if (imageInfo != null)
        {
            SetItemImage(false, imageInfo.filePath + imageInfo.fileName);
            SetItemImage(true, "Image/" + backgroundName);
        }
    }

    /// <summary>
    /// Loads from under GameData/. A failed load returns and keeps the texture already shown.
    /// </summary>
    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string fileFullPath = "GameData/" + filePathName;
        Texture iconTexture = EodResourceManager.Get.LoadTexture(fileFullPath);
        if (iconTexture == null)
        {
            return;
        }

        if (backgroundCheck == true)
        {
            m_BackgroundIcon.mainTexture = iconTexture;
        }
        else
        {
            m_ItemIcon.mainTexture = iconTexture;
        }
    }

    public void OnClose()
	{
	}
}
