/*
 * Drives one grade slot of a weekly stage: for a weekday and m_StageGrade it looks up the weekly
 * stage row and shows a lock with the recommended level when the selected character is below it.
 * It also loads the reward icon, and on click shows the recommended level in an OK message.
 * Initialize must run before OnClickStage so that m_RecommendLevel holds the row's value.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIWeeklyStageGrade : MonoBehaviour 
{
    #region public member variables.

    public GameObject m_SpriteLock = null;
    public UITexture m_ItemIcon = null;
    public UILabel m_Labellevel = null;

    /// <summary>
    /// Set per slot; together with the weekday it selects the weekly stage row.
    /// </summary>
    public int m_StageGrade = 0;
    public int m_RecommendLevel = 0;

    #endregion

    #region private member variables.

    #endregion

    #region setter and getter.

    #endregion

    #region unity callback function lists.

    private void Awake() { }

    private void Start() { }

    private void Update() { }

    #endregion

    #region animation callback function lists.

    #endregion

    #region user define function lists.
    
    /// <summary>
    /// DayOfWeek is cast to its integer (Sunday 0 to Saturday 6) as the table key. Example:
    /// recommended level 30 with a level 25 character shows the lock and "Lv.30", while level 30 or
    /// more hides the lock and clears the label. Without a row, the lock and label keep their state
    /// and m_RecommendLevel stays 0.
    /// </summary>
    public void Initialize(DayOfWeek eType)
    {
        InitializeText();

        m_RecommendLevel = 0;
        WeeklyStage weeklyStageBasicData = EodGameDatascriptManager.Get.WeeklyStageTable.GetDataInfo((int)eType, m_StageGrade);
        if (weeklyStageBasicData != null)
        {
            CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int nMyLevel = (int)info.Level;
            m_RecommendLevel = weeklyStageBasicData.recommendLevel;
            if (nMyLevel >= m_RecommendLevel)
            {
                NGUITools.SetActive(m_SpriteLock, false);
                m_Labellevel.text = string.Empty;
            }
            else
            {
                NGUITools.SetActive(m_SpriteLock, true);
                m_Labellevel.text = string.Format("Lv.{0}", m_RecommendLevel);
            }
        }
    }

    private void InitializeText() { }

    public void SetWeeklyRewardImage(DayOfWeek eType)
    {
        WeeklyStage weeklyStageBasicData = EodGameDatascriptManager.Get.WeeklyStageTable.GetDataInfo((int)eType, m_StageGrade);
        if(weeklyStageBasicData != null)
        {
            Image image = EodGameDatascriptManager.Get.ImageTable.GetData(weeklyStageBasicData.imageCode);
            if (image != null)
            {
                SetItemImage(image.filePath + image.fileName);
            }
        }
    }

    private void SetItemImage(string filePathName)
    {
        // The texture is loaded from under GameData/ using the image row's path followed by its
        // file name; a failed load keeps the current icon.
        string str = "GameData/" + filePathName;
        Texture prefab = EodResourceManager.Get.LoadTexture(str);
        if (prefab == null)
        {
            return;
        }

        m_ItemIcon.mainTexture = prefab;
    }
    #endregion

    #region event callback function lists.
    public void OnClickStage()
    {
        // Ignored while more than one finger is touching.
        if (Input.touchCount > 1) { return; }

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        // Text code 128 is used as a format string, with the recommended level as its argument.
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(128), m_RecommendLevel), null, null, null);
    }
    #endregion
}
