/*
 * Quest reward popup: each time it is shown, the title, description and OK button labels are reset
 * and filled from fixed text codes in the current language. Helpers build the reward item's name,
 * adding the count when above one, and its icon from m_itemData and m_questTitleInfo. The icon
 * first tries a texture loaded by file path and falls back to an atlas sprite. OK leaves the
 * current state through the state manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestRewardItem : EodUIBase
{
	public UITexture m_ItemIcon;
    /// <summary>
    /// Both data fields are read without null checks by the item helpers, so they must be assigned
    /// before those run.
    /// </summary>
    public QuestTitleInfo m_questTitleInfo;
    public Item m_itemData;

    public UILabel m_labelTitle;
    public UILabel m_labelItemName;
    public UILabel m_labelQuestRewardDesc;
    public UILabel m_labelBtnOK;

    void Awake()
    {
    }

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
        m_labelTitle.text = string.Empty;
        m_labelItemName.text = string.Empty;
        m_labelQuestRewardDesc.text = string.Empty;
        m_labelBtnOK.text = string.Empty;

        // The codes are fixed, so each show refreshes the same three labels in whatever language
        // is current.
        m_labelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21272);
        m_labelQuestRewardDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(227);
        m_labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    public override void SetVisible(bool visible)
    {
        // Base visibility is applied before the labels are refreshed.
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    public void SetEodUIQuestRewardItem()
    {

    }

    void SetItemName()
    {
        m_labelItemName.text = string.Empty;

        // A count above 1 is appended after the name, e.g. name plus " 3"; a count of 1 or less
        // shows the name alone.
        if (m_questTitleInfo.rewardItemCount > 1)
        {
            m_labelItemName.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemData.nameTextKey), m_questTitleInfo.rewardItemCount);
        }
        else
        {
            m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemData.nameTextKey);
        }
    }

    void SetItemImage()
    {
        Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
        
        if (image != null)
        {
            // Path and file name are joined with no separator, so any separator must already end
            // filePath.
            SetItemImage(image.filePath + image.fileName);
        }
    }

    void SetItemImage(string filePathName)
    {
        string path = "GameData/" + filePathName;
        
		Texture texture = EodResourceManager.Get.LoadTexture(path);
        
        // When no texture loads from the path, the icon switches to an atlas sprite instead.
        if (texture == null)
        {
            SetSpriteImage();
        }
        else
        {
            m_ItemIcon.mainTexture = texture;
        }
    }

    void SetSpriteImage()
    {
        Image image = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
        
        if (image != null)
        {
            // The sprite goes on the same object with the texture's depth, then the texture
            // component is destroyed so the sprite takes its place in draw order.
            UISprite itemSprite = m_ItemIcon.gameObject.AddComponent<UISprite>();
            itemSprite.depth = m_ItemIcon.depth;

            GameObject.Destroy(m_ItemIcon);

            GameObject itemAtlas = EodResourceManager.Get.GetResData(image.atlasName, eResFileType.Prefab, false) as GameObject;

            // If the atlas prefab is not found, the sprite is left with no atlas or sprite name.
            if (itemAtlas != null)
			{
				itemSprite.atlas = itemAtlas.GetComponent<UIAtlas>();
				itemSprite.spriteName = image.fileName;
			}
        }
    }

    public void OnClose()
    {
        SetVisible(false);
    }

	public void OnClickOK()
	{
		// Taps made while more than one finger is down are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}

        // Unlike OnClose, which only hides the panel, OK leaves the current state.
        EodStateManager.Get.OutState();
	}
}
