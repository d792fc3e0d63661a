/*
 * Shows one composition result: an item name, its icon, a grade background and a count label.
 * SetRuneStoneCompositionResultInfo blanks the labels, looks up the item by code and always writes
 * the count "x1". It fills in the name and the textures only when the lookup succeeds.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIRuneStoneCompositionResultInfo : MonoBehaviour
{
	public UITexture						m_ItemIcon						= null;
	
	public UITexture						m_BackgroundIcon				= null;

	public Item						    	m_ItemData						= null;

	public UILabel							m_LabelMaterialItemName	        = null;

	public UILabel							m_LabelMaterialItemCount        = null;

	void Awake()
	{

	}

	void Start()
	{

	}

	void Update()
	{
		
	}

	public void						Initialize()
	{
		InitializeText();
	}

	private void					InitializeText()
	{
		m_LabelMaterialItemName.text					= string.Empty;

		m_LabelMaterialItemCount.text					= string.Empty;
	}

    /// <summary>
    /// nGeneralCode is the item table key. When no item matches, the name stays blank, the count
    /// still reads "x1", and the textures keep whatever they showed before.
    /// </summary>
    public  void                    SetRuneStoneCompositionResultInfo(int nGeneralCode)
    {
        Initialize();

        m_ItemData                                      = EodGameDatascriptManager.Get.ItemTable.GetData(nGeneralCode);

        SetMaterialItemCount();

		if(m_ItemData != null)
		{
            SetItemName();
				
			SetItemImage();
		}
		else
		{
			
		}
    }

    public  void                    SetMaterialItemCount()
    {
        m_LabelMaterialItemCount.text                       = string.Format("x{0}", 1);
    }

	public void						SetItemName()
	{
        m_LabelMaterialItemName.text                        = string.Empty;

        m_LabelMaterialItemName.text					    = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
	}

	private void					SetItemImage()
	{
		string strBackgroundGrade							= string.Empty;

        // The background texture is chosen by the item's grade and not by its icon.
        strBackgroundGrade                                  = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

        PelveBex.EvilOfDarkness.GameDatascript.Image ImageTable = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);

        // Without an image row, neither texture is changed.
        if(ImageTable != null)
        {
            SetItemImage(false, ImageTable.filePath + ImageTable.fileName);

            SetItemImage(true, "Image/" + strBackgroundGrade);
        }
        else
        {
            
        }
	}

	private void					SetItemImage(bool backgroundCheck, string filePathName)
	{
		// Every path is rooted under "GameData/"; for example "Image/" plus a grade name becomes
		// "GameData/Image/" plus that name.
		string strBackgroundGrade								= "GameData/" + filePathName;

		Texture LoadTexture = EodResourceManager.Get.LoadTexture(strBackgroundGrade);

		// A failed load leaves the current texture in place instead of clearing it.
		if(LoadTexture == null)
		{
			return;
		}

        if(backgroundCheck == true)
        {
			m_BackgroundIcon.mainTexture					= LoadTexture;
		}
        else
        {
			m_ItemIcon.mainTexture							= LoadTexture;
        }
	}

	public void						OnClose()
	{

	}
}
