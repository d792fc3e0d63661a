/*
 * Plays a level-up congratulation popup. Showing it resets the fade tween, delay values and flags,
 * reads the selected character's name and level, and fades the main object in. When a fade
 * finishes for the first time, the talk label is filled with a localized line built from the name
 * and level. Tween and talk callbacks wired to OnFinishTweenAlpha and OnFinishTalk drive those
 * steps, and the close button removes the popup through the UI manager by name.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;

public sealed class EodUICongratulationLeveUp : EodUIBase
{
    public GameObject m_MainObject = null;
    public UILabel m_labelMainTitle = null;
    public UILabel m_labelLorvitorTalk = null;
    public float m_nowDelayTime = 0f;
    public float m_maxDelayTime = 0f;
    public bool m_checkStart = false;
    public bool m_checkTalkEnd = false;
    public int m_characterLevel;
    public string m_strCharacterName;

    public EodUICongratulationLeveUp()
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

    /// <summary>
    /// Disables the tween so it does not run until SetTweenAlpha sets its range. The delay values
    /// are reset to 0 and 4 seconds.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        (m_MainObject.gameObject.GetComponent("TweenAlpha") as TweenAlpha).enabled = false;
        m_nowDelayTime = 0f;
        m_maxDelayTime = 4f;
        m_checkStart = false;
        m_checkTalkEnd = false;
    }

    void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelLorvitorTalk.text = string.Empty;
        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(364);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
            SetCongratulationLeveUp();
        }
    }

    public void SetCongratulationLeveUp()
    {
        SetCharacterInfo();
        SetTweenAlpha(eDirectPositionType.eFront);
    }

    /// <summary>
    /// If no character info is found, the name and level keep their previous values, which are null
    /// and 0 the first time.
    /// </summary>
    public void SetCharacterInfo()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if( characterInfo != null )
        {
            m_characterLevel = (int)characterInfo.Level;
            m_strCharacterName = characterInfo.Name;
        }
    }
    /// <summary>
    /// Front fades alpha from 0.5 to 1 and back fades from 1 to 0.5, both over 0.3 seconds. Each
    /// case enables the tween, sets its range, plays it forward and rewinds it to its start value.
    /// </summary>
    public void SetTweenAlpha(eDirectPositionType eType)
    {
        switch (eType)
        {
            case eDirectPositionType.eFront:
                (m_MainObject.gameObject.GetComponent("TweenAlpha") as TweenAlpha).enabled = true;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().from = 0.5f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().to = 1.0f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().duration = 0.3f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().PlayForward();
                m_MainObject.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                break;
            case eDirectPositionType.eBack:
                (m_MainObject.gameObject.GetComponent("TweenAlpha") as TweenAlpha).enabled = true;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().from = 1.0f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().to = 0.5f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().duration = 0.3f;
                m_MainObject.gameObject.GetComponent<TweenAlpha>().PlayForward();
                m_MainObject.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                break;
        }
    }

    /// <summary>
    /// The m_checkStart flag makes only the first finished fade fill the talk text, so a later back
    /// fade leaves it alone. The format gets the name as arguments 0 and 2 and the level as
    /// argument 1.
    /// </summary>
    public void OnFinishTweenAlpha()
    {
        if (m_checkStart == false)
        {
            m_checkStart = true;
            m_labelLorvitorTalk.text = string.Empty;
            m_labelLorvitorTalk.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(365), m_strCharacterName, m_characterLevel, m_strCharacterName);
        }
    }

    public void OnFinishTalk()
    {
        m_checkTalkEnd = true;
    }

    /// <summary>
    /// Multi-touch taps are ignored, and the popup is removed by its registered name rather than
    /// just hidden.
    /// </summary>
    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        EodUIManager.Get.RemoveUI("CongratulationLeveUp");
    }
}
