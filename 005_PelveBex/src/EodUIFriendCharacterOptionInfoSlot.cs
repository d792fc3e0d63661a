/*
 * Renders one stat row of the friend panel. optionDivision picks an option parameter row, which
 * supplies the localized name and whether the value is a percentage. The total value comes from
 * the ability status, and the base value, selected by baseOptionDivision, is capped at that total.
 * The label shows the total in the label's design-time color, followed by the base value in white
 * brackets.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;

public sealed class EodUIFriendCharacterOptionInfoSlot : MonoBehaviour
{
    #region [하위 UI 컴포넌트 변수]
    public UILabel labelOptionName;     // Level
    public UILabel labelOptionValue;    // 능력치
    #endregion

    // Data(Table 및 Code)
    public int optionDivision = 0;                                      // 능력치(스킬 + 장착아이템 + 아바타까지 합산된 종합 능력치)
    public int baseOptionDivision = 0;                                  // 기본능력치 (어떤 레벨 이든 변하지 않는 능력치 값. 지금 현재 수호신 성장 레벨별 능력치 값)

    // 데이터 테이블(String TextDataTable)
    private OptionParameter optionParameterTable = null;
    /// <summary>
    /// Holds the label's original color as RGB hex. It is captured in Awake before the label is
    /// turned white, so the color survives as inline markup.
    /// </summary>
    private string hexColor;

    private void Awake()
    {
        hexColor = ColorUtility.ToHtmlStringRGB(labelOptionValue.color);
        labelOptionValue.color = Color.white;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// An option division of zero or less, or one with no table row, leaves the row's text as it
    /// was.
    /// </summary>
    public void SetEodUIFriendCharacterOptionInfoSlot(EodAbilityStatus abilityStatus)
    {
        if (optionDivision > 0)
        {
            optionParameterTable = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionDivision);
            if (optionParameterTable != null)
            {
                SetOptionName();
                SetOptionValue(abilityStatus);
            }
        }
    }

    public void SetOptionName()
    {
        labelOptionName.text = string.Empty;
        labelOptionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterTable.optionTextCode);
    }

    public void SetOptionValue(EodAbilityStatus abilityStatus)
    {
        float statusOptionValue = 0;
        float baseOptionValue = 0;

        labelOptionValue.text = string.Empty;
        if (abilityStatus != null)
        {
            statusOptionValue = abilityStatus.GetUIOptionAbility(optionDivision);
            baseOptionValue = abilityStatus.GetBaseAbility((EOptionBase)baseOptionDivision, true);

            // Caps the base at the total: a base of 150 with a total of 120 shows 120 in the
            // brackets.
            if(baseOptionValue > statusOptionValue)
            {
                baseOptionValue = statusOptionValue;
            }
        }

        bool percantageCheck    = (optionParameterTable.optionDataType == eOptionDataType.Percent) ? true : false;                                                           // Percetage 계산 or 정수 계산
        // Percent values keep one decimal and integers get thousands separators, so 12.34 becomes
        // "12.3 %" and 12345 becomes "12,345".
        string optionValue      = string.Format("{0}{1}", percantageCheck ? statusOptionValue.ToString("0.#") : statusOptionValue.ToString("#,##0"),  percantageCheck ? " %" : string.Empty);
        string baseOptionValue_ = string.Format(" [ {0}{1} ]", percantageCheck ? baseOptionValue.ToString("0.#") : baseOptionValue.ToString("#,##0"), percantageCheck ? " %" : string.Empty);  // 기본 능력치

        // With a null status both values stay 0, so the label shows 0 followed by [ 0 ].
        labelOptionValue.text = string.Format("[{0}]{1}[FFFFFF]{2}", hexColor, optionValue, baseOptionValue_);
    }
}
