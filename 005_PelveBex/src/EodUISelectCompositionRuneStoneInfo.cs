/*
 * Shows one material entry for rune stone composition: its name, its icon on a grade background
 * and its required count, and it records whether the requirement is met.
 * SetEodUISelectCompositionRuneStoneInfo resets state, stores the item and the two counts, and
 * then colors the count label. The name and images are set only when the item is non-null.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;
using Image = PelveBex.EvilOfDarkness.GameDatascript.Image;
using BackgroundGradeName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName;

public sealed class EodUISelectCompositionRuneStoneInfo : MonoBehaviour
{ 
    public UITexture m_ItemIcon = null;
    public UITexture m_BackgroundIcon = null;
    public Item m_ItemData = null;

    public UILabel m_LabelMaterialItemName = null;
    public UILabel m_LabelMaterialItemCount = null;
    public int      m_MaterialItemNeedCount = 0;
    public int      m_RuneStoneNeedCount = 0;
    /// <summary>
    /// Result of the last SetMaterialItemCount comparison; Initialize resets it to false.
    /// </summary>
    public bool     m_MaterialCountCheck = false;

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
        m_MaterialCountCheck = false;
    }

    void InitializeText()
    {
        m_LabelMaterialItemName.text = string.Empty;
        m_LabelMaterialItemCount.text = string.Empty;
    }

    public void SetEodUISelectCompositionRuneStoneInfo(Item pItemData, int nRuneStoneNeedCount, int nMaterialItemNeedCount )
    {
        Initialize();

        m_ItemData = pItemData;
        m_RuneStoneNeedCount = nRuneStoneNeedCount;
        m_MaterialItemNeedCount = nMaterialItemNeedCount;

        // The count label and check are updated even when pItemData is null.
        SetMaterialItemCount();
        if (m_ItemData != null)
        {
            SetItemName();
            SetItemImage();
        }
        else
        {
        }
    }

    public void SetMaterialItemCount()
    {
        m_LabelMaterialItemCount.text = string.Empty;
        m_LabelMaterialItemCount.text = string.Format("x{0}", m_MaterialItemNeedCount );

        m_MaterialCountCheck = false;

        // The requirement passes when m_RuneStoneNeedCount is at least m_MaterialItemNeedCount.
        // For example, 5 against 3 shows "x3" in white and sets the check true; 2 against 3 shows
        // red and leaves it false; equal counts pass.
        if ( m_RuneStoneNeedCount >= m_MaterialItemNeedCount  )
        {
            m_LabelMaterialItemCount.color = Color.white;
            m_MaterialCountCheck = true;
        }
        else
        {
            m_LabelMaterialItemCount.color = Color.red;
        }
    }
    //재료 아이템 이름
    public void SetItemName()
    {
        m_LabelMaterialItemName.text = string.Empty;
        m_LabelMaterialItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
    }


    private void SetItemImage()
    {
        string gradeAlphaBoard = string.Empty;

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

    /// <summary>
    /// Prefixes "GameData/" and loads through EodResourceManager. A failed load returns early and
    /// keeps the old texture.
    /// </summary>
    void SetItemImage(bool backgroundCheck, string filePathName )
    {
        string ImageName = "GameData/" + filePathName;

        Texture DataTexture = EodResourceManager.Get.LoadTexture(ImageName);
        if( DataTexture == null )
        {
            return;
        }
        if ( backgroundCheck )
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
}
