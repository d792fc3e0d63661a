/*
 * Shows one guardian raid table row as a slot in the stage list: a Roman-numeral grade, a lock
 * with the required level when the selected character is below the row's recommended level, and an
 * icon texture. The parent select screen passes the row in through SetEodUIGuardianRaidStageSlot,
 * which fills the grade, lock and image in that order. The grade stored here is what a later stage
 * click reports back to the parent, and the stored level feeds the lock message.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIGuardianRaidStageSlot : MonoBehaviour
{
    #region variables
    public EodUIGuardianRaidStageSelect m_mainParent;

    public GameObject m_SpriteLock;
    public GameObject m_selectIcon;
    public UITexture m_ItemIcon;
    public UILabel m_labelStageLimitedLevel;
    public UILabel m_labelStageGrade;

	public GuardianRaid m_guardianRaidTable;

    public int m_guardianRaidStageGrade;
	public int m_stageLimitedLevel;
	#endregion

	#region unity methods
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
	#endregion

    public void Initialize()
	{
        InitializeText();
	}

    private void InitializeText()
    {
        m_labelStageLimitedLevel.text = string.Empty;
        m_labelStageGrade.text = string.Empty;
    }

    public void ActiveSelectIcon(bool bCheck)
    {
        NGUITools.SetActive(m_selectIcon, bCheck);
    }

    public void SetEodUIGuardianRaidStageSlot(EodUIGuardianRaidStageSelect pParent, GuardianRaid pGuardianRaid)
    {
        m_mainParent = pParent;
        m_guardianRaidTable = pGuardianRaid;

        // With a null row, the grade, level, lock and icon keep whatever state they already had.
        if (m_guardianRaidTable != null)
        {
            SetGuardianRaidStageGrade();
            SetGuardianRaidStageLimitedLevel();
            SetStageBackImage();
        }
    }

    public void SetGuardianRaidStageGrade()
    {
        m_guardianRaidStageGrade = m_guardianRaidTable.stageNumberInAct;
		m_labelStageGrade.text = string.Empty;
        // Only act stage numbers 1 to 3 get a numeral; for example, 4 leaves the label empty but
        // still stores 4 as the grade used on click.
        switch (m_guardianRaidStageGrade)
        {
            case 1:
				m_labelStageGrade.text = "I";
                break;
            case 2:
				m_labelStageGrade.text = "II";
                break;
            case 3:
				m_labelStageGrade.text = "III";
                break;
            default:
                break;
        }
    }

	public void SetGuardianRaidStageLimitedLevel()
	{
		m_stageLimitedLevel = m_guardianRaidTable.recommendLevel;

		CharacterInfo tmpCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		// If no info is found for the selected character, the lock and level label keep their
		// previous state.
		if( tmpCharacterInfo != null )
		{
			// An equal level unlocks: with a recommended level of 30 and a character level of 30,
			// the lock is hidden and the label cleared.
			if( tmpCharacterInfo.Level >= m_stageLimitedLevel )
			{
				NGUITools.SetActive(m_SpriteLock, false);
				m_labelStageLimitedLevel.text = string.Empty;
			}
			else
			{
				NGUITools.SetActive(m_SpriteLock, true);
				m_labelStageLimitedLevel.text = string.Format("Lv.{0}", m_stageLimitedLevel);
			}
		}
	}

    private void SetStageBackImage()
    {
        var tmpImage = EodGameDatascriptManager.Get.ImageTable.GetData(m_guardianRaidTable.iconImageCode);

        if (tmpImage != null)
        {
            // The path and the name are joined with no separator added between them.
            SetItemImage(tmpImage.filePath + tmpImage.fileName);
        }
    }

    private void SetItemImage(string filePathName)
    {
        string tmpImageFolderPath = "GameData/" + filePathName;
        var texture2D = EodResourceManager.Get.LoadTexture(tmpImageFolderPath);
        // A failed load returns early, so the icon keeps its previous texture.
        if (texture2D == null)
        {
            return;
        }

        m_ItemIcon.mainTexture = (texture2D);
    }

    #region event

    public void OnClickLock()
    {
        // Taps made with more than one finger are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        // The localized text is used as a format string, with the stored recommended level as its
        // first argument.
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(128), m_stageLimitedLevel), null, null, null);
    }

    public void OnClickStage()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Clicking the grade the parent already has entered does nothing, so the stage information
        // is not set again.
        if (m_mainParent.EnterStageGrade != m_guardianRaidStageGrade)
        {
            m_mainParent.SetGuardiansRaidStageInformation(m_guardianRaidStageGrade);
        }
    }
    #endregion

}
