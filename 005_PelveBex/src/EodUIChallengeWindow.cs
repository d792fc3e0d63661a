/*
 * Drives the challenge menu with its convoy, occupation and gallant entries. Showing the window
 * loads the occupation opening and closing hours from the stage table and writes them into a
 * localized label. CheckOccupationOpenTime tests the current hour against those hours. Convoy and
 * gallant clicks only record the chosen challenge type. The occupation click also moves the state
 * stack to the occupation war window, swaps the visible UI, selects a fixed stage code and has the
 * occupation manager load the player's data.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIChallengeWindow : EodUIBase
{
    public UILabel m_labelTitle = null;
    public UILabel m_labelConvoyTitle = null;
    public UILabel m_labelOccupationTitle = null;
    public UILabel m_labelGallantTitle = null;
    public UILabel m_labelConvoyTimeDesc = null;
    public UILabel m_labelOccupationTimeDesc = null;
    public UILabel m_labelGallantTimeDesc = null;
    public UILabel m_labelConvoyOpenTime = null;
    public UILabel m_labelOccupationOpenTime = null;
    public UILabel m_labelGallantOpenTime = null;

    /// <summary>
    /// When set, CheckOccupationOpenTime reports the mode as open at any hour.
    /// </summary>
    public bool m_checkOccupationOpen = false;
    /// <summary>
    /// Fallback hours, kept when the stage table has no matching entry.
    /// </summary>
    public int m_openOccupationTime = 19;
    public int m_endOccupationTime = 21;

    public EodUIChallengeWindow()
    {
    }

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
        SetChallengeWindow();
    }

    void InitializeText()
    {
        m_labelOccupationOpenTime.text = string.Empty;
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    public void SetChallengeWindow()
    {
        SetOccupationOpenTime();
    }

    public void SetOccupationOpenTime()
    {
        // The fetched hours overwrite the fields. The localized text receives the opening hour as
        // argument 0 and the closing hour as argument 1.
        OccupationStage occupationStage = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataOccupationType(22);

        if (occupationStage != null)
        {
            m_openOccupationTime = occupationStage.occupationOpenHour;
            m_endOccupationTime = occupationStage.occupationCloseHour;
        }
        m_labelOccupationOpenTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(344), m_openOccupationTime, m_endOccupationTime);
    }

    /// <summary>
    /// The window is half open. With 19 and 21, hours 19 and 20 count as open and hour 21 does not.
    /// </summary>
    public bool CheckOccupationOpenTime()
    {
        bool isOpenTime = false;
        if (EodGameManager.Get.NowHour >= m_openOccupationTime && EodGameManager.Get.NowHour < m_endOccupationTime)
        {
            isOpenTime = true;
        }
        
        if( m_checkOccupationOpen )
        {
            return true; 
        }

        return isOpenTime;
    }

    /// <summary>
    /// Leaves the current state through the state manager. Multi-touch taps are ignored.
    /// </summary>
    public void OnClickToBack()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Switches the map lighting back on before hiding, and unlike the other handlers takes no
    /// multi-touch check.
    /// </summary>
    public void OnClickClose()
    {
        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight(true);

        SetVisible(false);
    }

    public void OnClickConvoy()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        EodSceneManager.Get.m_eChallengeType = eChallengeType.eConvoyType;
    }

    public void OnClickOccupation()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // The order is: record the type, push the war-window state, show that window, hide this
        // one, then set the stage code before the two occupation-manager calls.
        EodSceneManager.Get.m_eChallengeType = eChallengeType.eOccupationType;

        EodStateManager.Get.InState(eStatePosition.OccupationWarWindow);
        EodUIManager.Get.SetVisible("OccupationWarWindow", true);
        SetVisible(false);

        EodDataManager.Get.CurrentSelectedStageCode = 121101022;

        EodOccupationManager.Get.InitBaseMyUserData();
        EodOccupationManager.Get.SetPlayerInfo();
    }

    public void OnClickGallant()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        EodSceneManager.Get.m_eChallengeType = eChallengeType.eGallantType;
    }
}
