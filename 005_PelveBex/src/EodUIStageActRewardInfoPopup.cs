/*
 * Fills a popup for one story entry's reward. SetEodUIStageActRewardInfoPopup resets the labels
 * and hides both info panels. For non-null data it then picks a localized title and a panel by the
 * reward-state flag, shows the reward item count, and loads the item icon. The icon comes either
 * from a standalone texture under GameData or from an atlas sprite, chosen by the image entry's
 * atlas name. When the image entry is found, exactly one of the two icon widgets is shown.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStageActRewardInfoPopup : MonoBehaviour
{
    public EodUIStorySelectWindow m_mainParent = null;
    public GameObject m_rewardInfoObject = null;
    public GameObject m_reviewInfoObject = null;

    public UITexture m_ItemIcon;
    public UISprite m_itemIcon;

    public UILabel m_labelMainTitle = null;
    public UILabel m_labelRewardPrice = null;

    public StoryCutscene.Unit m_storyGroupInfo = null;

    /// <summary>
    /// True selects the review panel and text code 21187; false selects the reward panel and text
    /// code 21186.
    /// </summary>
    public bool m_checkRewardState = false;

    // Use this for initialization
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

    public void ActiveRewardInfoObject(bool bCheck)
    {
        NGUITools.SetActive(m_rewardInfoObject, bCheck);
    }

    public void ActiveReviewInfoObject(bool bCheck)
    {
        NGUITools.SetActive(m_reviewInfoObject, bCheck);
    }

    public void Initialize()
    {
        InitializeText();
        m_checkRewardState = false;
        ActiveRewardInfoObject(m_checkRewardState);
        ActiveReviewInfoObject(m_checkRewardState);
    }

    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelRewardPrice.text = string.Empty;
    }

    /// <summary>
    /// Initialize clears the flag, so it must be stored after that call. With null data the labels
    /// stay empty and both panels stay hidden.
    /// </summary>
    public void SetEodUIStageActRewardInfoPopup(StoryCutscene.Unit pStoryGroupInfo, bool bRewardState)
    {
        Initialize();

        m_storyGroupInfo = pStoryGroupInfo;
        m_checkRewardState = bRewardState;

        if (m_storyGroupInfo != null)
        {
            SetMainTitel();
            SetRewardPrice();
            SetRewardState();
            SetItemImage();
        }
    }

    private void SetMainTitel()
    {
        m_labelMainTitle.text = string.Empty;

        if(m_checkRewardState)
        {
            m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21187);
        }
        else
        {
            m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21186);
        }
    }

    private void SetRewardPrice()
    {
        m_labelRewardPrice.text = string.Empty;
        m_labelRewardPrice.text = m_storyGroupInfo.rewardItemCount.ToString();
    }

    /// <summary>
    /// Hides both panels first so that only one ends up visible. For example, bRewardState false
    /// shows the reward info object, and true shows the review object.
    /// </summary>
    private void SetRewardState()
    {
        ActiveRewardInfoObject(false);
        ActiveReviewInfoObject(false);

        if(m_checkRewardState)
        {
            ActiveReviewInfoObject(m_checkRewardState);
        }
        else
        {
            ActiveRewardInfoObject(!m_checkRewardState);
        }
    }

    /// <summary>
    /// Both icon widgets start hidden, so if the item or its image entry is missing, no icon is
    /// shown.
    /// </summary>
    private void SetItemImage()
    {
        NGUITools.SetActive(m_ItemIcon.gameObject, false);
        NGUITools.SetActive(m_itemIcon.gameObject, false);

        string backgrounfGradeName = string.Empty;

        Item itemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(m_storyGroupInfo.rewardItemCode);
        if (itemInfo != null)
        {
            backgrounfGradeName = BackgroundGradeName.GetBackgroundGradeName(itemInfo.grade);

            Image image = EodGameDatascriptManager.Get.ImageTable.GetData(itemInfo.iconImageCode);
            if (image != null)
            {
                // The sentinel atlas name marks an image stored as a separate texture file, loaded
                // by the path made of filePath plus fileName. Any other value names the atlas that
                // holds the sprite.
                if (image.atlasName == "None_Data")
                {
                    NGUITools.SetActive(m_ItemIcon.gameObject, true);
                    SetItemImage(image.filePath + image.fileName);

                }
                else
                {
                    NGUITools.SetActive(m_itemIcon.gameObject, true);
                    SetItemImageAtals(image.atlasName, image.fileName);
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Prepends GameData/ to the combined path. When loading fails, the texture widget stays active
    /// with its previous texture.
    /// </summary>
    private void SetItemImage(string filePathName)
    {
        string path = "GameData/" + filePathName;
        Texture texture = EodResourceManager.Get.LoadTexture(path);
        if (texture == null)
        {
            return;
        }

        m_ItemIcon.mainTexture = texture;
    }

    private void SetItemImageAtals(string filePath, string fileName)
    {
        m_itemIcon.atlas = EodUIBase.GetAtlas(filePath);
        m_itemIcon.spriteName = fileName;
    }

    public void OnClickCancel()
    {

    }

    public void OnClickProgress()
    {

    }
}
