/*
 * Shows one story entry inside an act as a selectable slot. SetEodUIStageSelectSlot resets the
 * slot and sets the localized title. It then decides from the selected character's farthest played
 * normal stage and level whether the lock overlay m_openState stays visible. It marks the entry as
 * received if its story scene is complete, and shows the reward item icon only while the entry is
 * not received. A click checks level, then stage progress, and either shows a system message or
 * opens the parent's reward popup.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Stage = PelveBex.EvilOfDarkness.GameDatascript.Stage;

public sealed class EodUIStageSelectSlot : MonoBehaviour
{
    private EodUIStorySelectWindow m_mainParent = null;

    public GameObject m_receiptObject = null;
    public GameObject m_openState = null;

    public UILabel m_labelStageTitle = null;

    public UILabel m_labelReceipt = null;

    public UITexture m_ItemIcon;

    public Item m_itemInfo = null;

    public StoryCutscene.Unit m_storyGroupInfo = null;

    /// <summary>
    /// Kept in step with the receipt object's visibility by ActiveReceiptObject. It is set by
    /// SetCompleteState before SetItemIconImage reads it, so that order must hold. It is also
    /// passed to the parent popup as the reward state.
    /// </summary>
    private bool m_checkReceiptState = false;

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

    public void ActiveReceiptObject(bool bCheck)
    {
        m_checkReceiptState = bCheck;
        NGUITools.SetActive(m_receiptObject, bCheck);
    }

    public void ActiveOpenStateObject(bool bCheck)
    {
        NGUITools.SetActive(m_openState, bCheck);
    }

    public void ActiveRewardItemIcon(bool bCheck)
    {
        NGUITools.SetActive(m_ItemIcon.gameObject, bCheck);
    }

    /// <summary>
    /// Sets the default look: no receipt mark, overlay shown, icon hidden, and the receipt label
    /// filled with localized text code 21366.
    /// </summary>
    public void Initialize()
    {
        ActiveReceiptObject(false);
        ActiveOpenStateObject(true);
        ActiveRewardItemIcon(false);
        InitializeText();
        m_itemInfo = null;
    }

    private void InitializeText()
    {
        m_labelStageTitle.text = string.Empty;
        m_labelReceipt.text = string.Empty;

        m_labelReceipt.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21366);
    }

    public void SetEodUIStageSelectSlot(EodUIStorySelectWindow pParent, StoryCutscene.Unit pStoryGroup)
    {
        Initialize();

        m_mainParent = pParent;
        m_storyGroupInfo = pStoryGroup;

        // With null data the slot keeps the default look and no item is looked up.
        if (m_storyGroupInfo != null)
        {
            SetStageTitle();
            SetOpenState();
            SetCompleteState();

            m_itemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(m_storyGroupInfo.rewardItemCode);
            if (m_itemInfo != null)
            {
                SetItemIconImage();
            }
        }
    }

    private void SetStageTitle()
    {
        m_labelStageTitle.text = string.Empty;
        m_labelStageTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_storyGroupInfo.storyTextCode);
    }

    /// <summary>
    /// The overlay is hidden only when the stage is reached and the character level meets
    /// needCharLevel. A stage counts as reached when the farthest played act is greater than the
    /// stage's act, or equal to it with a farthest stage number at least the stage's number. A
    /// farthest act of 0 keeps the overlay shown. Example: farthest act 2, stage 4, at level 10
    /// against stage 2-3 needing level 8 hides the overlay; the same case at level 7 keeps it
    /// shown. Missing player or stage data leaves the overlay unchanged.
    /// </summary>
    public void SetOpenState()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (playerInfo != null)
        {
            Stage stageInfo = EodGameDatascriptManager.Get.StageTable.GetData(m_storyGroupInfo.stageCode);
            if (stageInfo != null)
            {
                if (playerInfo.StageNormalInfoData.farPlayedActNormal == 0)
                {
                    ActiveOpenStateObject(true);
                }
                else
                {
                    if (playerInfo.StageNormalInfoData.farPlayedActNormal > stageInfo.actNumber)
                    {
                        if ((int)playerInfo.Level >= m_storyGroupInfo.needCharLevel)
                        {
                            ActiveOpenStateObject(false);
                        }
                        else
                        {
                            ActiveOpenStateObject(true);
                        }
                    }
                    else
                    {
                        // This branch unlocks only within the same act, by comparing the stage
                        // number. A lower far act stays locked. For example, far act 1, stage 5
                        // against stage 2-3 stays locked.
                        if (playerInfo.StageNormalInfoData.farPlayedActNormal == stageInfo.actNumber &&
                            playerInfo.StageNormalInfoData.farPlayedStageNumberInActNormal >= stageInfo.stageNumberInAct)
                        {
                            if ((int)playerInfo.Level >= m_storyGroupInfo.needCharLevel)
                            {
                                ActiveOpenStateObject(false);
                            }
                            else
                            {
                                ActiveOpenStateObject(true);
                            }
                        }
                        else
                        {
                            ActiveOpenStateObject(true);
                        }
                    }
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
    /// Depends on m_storyGroupInfo being set. With no player info, the receipt object and the flag
    /// keep their current state.
    /// </summary>
    public void SetCompleteState()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (playerInfo != null)
        {
            if (playerInfo.CheckCompleteStorySceneCode(m_storyGroupInfo.generalTypeCode))
            {
                ActiveReceiptObject(true);
            }
            else
            {
                ActiveReceiptObject(false);
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Requires m_itemInfo to be non-null. The icon is hidden when the entry is already received or
    /// when the image entry is missing.
    /// </summary>
    public void SetItemIconImage()
    {
        Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
        if (imageInfo != null)
        {
            SetItemImage(imageInfo.filePath + imageInfo.fileName);

            if (m_checkReceiptState)
            {
                ActiveRewardItemIcon(false);
            }
            else
            {
                ActiveRewardItemIcon(true);
            }
        }
        else
        {
            NGUITools.SetActive(m_ItemIcon.gameObject, false);
        }
    }


    /// <summary>
    /// Tries a standalone texture under GameData first, and falls back to an atlas sprite only when
    /// the texture cannot be loaded.
    /// </summary>
    private void SetItemImage(string filePathName)
    {
        string path = "GameData/" + filePathName;
        Texture texture = EodResourceManager.Get.LoadTexture(path);
        if (texture == null)
        {
            SetSpriteImage();
        }
        else
        {
            m_ItemIcon.mainTexture = texture;
        }

    }
    /// <summary>
    /// Swaps the widget type on the same GameObject. A UISprite is added with the texture's depth,
    /// the UITexture is destroyed, and the atlas prefab is loaded from Resources by the image
    /// entry's atlas name. If that prefab is missing, the sprite has no atlas.
    /// </summary>
    private void SetSpriteImage()
    {
        Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);
        if (imageInfo != null)
        {
            UISprite tempSprite = m_ItemIcon.gameObject.AddComponent<UISprite>();

            tempSprite.depth = m_ItemIcon.depth;
            Destroy(m_ItemIcon);

            GameObject prefab = Resources.Load(imageInfo.atlasName) as GameObject;
            if (prefab != null)
            {
                tempSprite.atlas = prefab.GetComponent<UIAtlas>();
                tempSprite.spriteName = imageInfo.fileName;
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Returns false when no player info is found, so a missing character is treated as under the
    /// required level.
    /// </summary>
    public bool CheckNeedLevel()
    {
        bool checkNeedLevel = false;

        PelveBex.EvilOfDarkness.Data.CharacterInfo playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (playerInfo != null)
        {
            if ((int)playerInfo.Level >= m_storyGroupInfo.needCharLevel)
            {
                checkNeedLevel = true;
            }
            else
            {
                checkNeedLevel = false;
            }
        }
        else
        {
        }

        return checkNeedLevel;
    }

    /// <summary>
    /// Uses the same progress rule as SetOpenState without the level test, and a farthest act of 0
    /// goes through the same comparisons. Example: farthest act 1, stage 5 returns true against
    /// stage 1-5 and false against stage 2-1.
    /// </summary>
    public bool CheckStageClear()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        Stage stageInfo = EodGameDatascriptManager.Get.StageTable.GetData(m_storyGroupInfo.stageCode);
        if (stageInfo != null)
        {
            if (playerInfo.StageNormalInfoData.farPlayedActNormal > stageInfo.actNumber)
            {
                return true;
            }
            else
            {
                if (playerInfo.StageNormalInfoData.farPlayedActNormal == stageInfo.actNumber)
                {
                    if (playerInfo.StageNormalInfoData.farPlayedStageNumberInActNormal >= stageInfo.stageNumberInAct)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The checks run in order, level first, so an under-level character gets the level message
    /// even if the stage is also not cleared. Each failure enters the OK-message state and shows a
    /// system message, except a missing stage entry, which returns silently. Only when both checks
    /// pass does the parent open the reward popup with the current received flag.
    /// </summary>
    public void OnClickStageSlot()
    {
        if (CheckNeedLevel() != true)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string levelString = string.Format("{0}레벨 이후에 스토리를 볼 수 있습니다.", m_storyGroupInfo.needCharLevel);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, levelString, null, null, null);
            return;
        }

        if (CheckStageClear() != true)
        {
            Stage stageInfo = EodGameDatascriptManager.Get.StageTable.GetData(m_storyGroupInfo.stageCode);
            if (stageInfo != null)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string message = string.Format("{0}-{1} 스테이지 클리어 이후에 스토리를 볼 수 있습니다.", stageInfo.actNumber, stageInfo.stageNumberInAct);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
            }
            return;
        }

        m_mainParent.SetStageRewardInfoPopup(m_checkReceiptState, m_storyGroupInfo);
    }
}
