/*
 * Fills one party member's row in the challenge party panel: level, name, life, vitality and
 * contribution. Initialize blanks the labels, loads the contribution caption from the text table
 * and zeroes the three sliders. The SetXxxPoint methods each turn a current and maximum value into
 * a slider ratio, which stays 0 when the maximum is within epsilon of zero.
 */
using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUIChallengePartyUser : MonoBehaviour
{
    public UILabel m_labelUserLevel = null;
    public UILabel m_labelUserName = null;
    public UILabel m_labelNowLifeValue = null;
    public UILabel m_labelMaxLifeValue = null;
    public UILabel m_labelNowVitalityValue = null;
    public UILabel m_labelMaxVitalityValue = null;
    public UILabel m_labelContributionDesc = null;
    public UILabel m_labelContributionPer = null;
    public UISlider m_sliderLife = null;
    public UISlider m_sliderVitality = null;
    public UISlider m_sliderContribution = null;

    public EodUIChallengePartyUser()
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
    /// The panel that owns this row calls this while the row is hidden, before filling it.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        m_sliderLife.value = 0.0f;
        m_sliderVitality.value = 0.0f;
        m_sliderContribution.value = 0.0f;
    }

    void InitializeText()
    {
        m_labelUserLevel.text = string.Empty;
        m_labelUserName.text = string.Empty;
        m_labelNowLifeValue.text = string.Empty;
        m_labelMaxLifeValue.text = string.Empty;
        m_labelNowVitalityValue.text = string.Empty;
        m_labelMaxVitalityValue.text = string.Empty;
        m_labelContributionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21341);
        m_labelContributionPer.text = string.Empty;
    }

    public void SetUserBaseInfo()
    {
        m_labelUserLevel.text = string.Empty; ;
        m_labelUserName.text = string.Empty;
    }

    /// <summary>
    /// For 450 of 600 the slider gets 0.75 and the labels read "450" and "600". The casts truncate,
    /// so 450.9 shows as "450".
    /// </summary>
    public void SetLifePoint(float nowValue, float maxValue)
    {
        float percent = 0.0f;
        if (Utility.EqualEpsilon(maxValue, 0f) == false)
        {
            percent = (nowValue / maxValue);
        }
        m_sliderLife.value = percent;
        m_labelNowLifeValue.text = string.Format("{0}", (int)nowValue);
        m_labelMaxLifeValue.text = string.Format("{0}", (int)maxValue);
    }

    public void SetVitalityPoint(float nowValue, float maxValue)
    {
        float percent = 0.0f;
        if (Utility.EqualEpsilon(maxValue, 0f) == false)
        {
            percent = (nowValue / maxValue);
        }
        m_sliderVitality.value = percent;
        m_labelNowVitalityValue.text = string.Format("{0}", (int)nowValue);
        m_labelMaxVitalityValue.text = string.Format("{0}", (int)maxValue);
    }

    /// <summary>
    /// The percentage keeps at most one decimal. For 37 of 120 the ratio is about 0.3083, shown as
    /// "30.8%". For 60 of 120 it shows "50%".
    /// </summary>
    public void SetContributionPoint(float nowValue, float maxValue)
    {
        float percent = 0.0f;
        if (Utility.EqualEpsilon(maxValue, 0f) == false)
        {
            percent = (nowValue / maxValue);
        }
        m_sliderContribution.value = percent;
        // The ratio is not clamped here, so a current value above the maximum gives more than
        // 100%.
        float changePercent = (percent * 100.0f);
        m_labelContributionPer.text = string.Format("{0}%", changePercent.ToString("0.#"));
    }

    public void OnClickClose()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
    }
}
