/*
 * Shows one stat line of the player's character: an option name plus a value with a bracketed base
 * amount. Awake saves the value label's editor color as a hex string and turns the label white, so
 * the color comes only from inline markup built in SetOptionValue. SetEodUICharacterOptionInfoSlot
 * looks up the option row for m_OptionDivision and fills both labels only when that division is
 * positive and a row exists.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUICharacterOptionInfoSlot : MonoBehaviour
{
    public EodUIInventoryCharacterInfo m_Parent;
    public UILabel m_labelOptionName;
    public UILabel m_labelOptionValue;
    
    public int m_OptionParts;
    public int m_OptionDivision;
    public int m_BaseOptionDivision;

    OptionParameter m_optionParameterTable;

    string hexColor;

    void Awake()
    {
        // Must run before SetOptionValue, which embeds this hex string in the value text.
        hexColor = UnityEngine.ColorUtility.ToHtmlStringRGB(m_labelOptionValue.color);
        m_labelOptionValue.color = Color.white;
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

        m_optionParameterTable = null;
    }

    private void InitializeText()
    {
        m_labelOptionName.text = string.Empty;
        m_labelOptionValue.text = string.Empty;
    }

    public void SetEodUICharacterOptionInfoSlot()
    {
        if (m_OptionDivision > 0)
        {
            m_optionParameterTable = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_OptionDivision);
            
            if (m_optionParameterTable != null)
            {
                SetOptionName();
                SetOptionValue();
            }
            else
            {
                //default.
            }
        }
        else
        {
            //default.
        }
    }

    public void SetOptionName()
    {
        m_labelOptionName.text = string.Empty;
        m_labelOptionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_optionParameterTable.optionTextCode);
    }

    public void SetOptionValue()
    {
        float optionValue = 0.0f;
        float baseOptionValue = 0.0f;

        m_labelOptionValue.text = string.Empty;
        
        if (EodEntityManager.Get.MyEntity.GetCombateAblility() != null)
        {
            // The shown value is the larger of the UI option ability and the base ability, e.g.
            // 1200 and 1500 give 1500; without combat ability data both stay 0.
            optionValue = EodEntityManager.Get.MyEntity.GetCombateAblility().GetUIOptionAbility(m_OptionDivision);
            baseOptionValue = EodEntityManager.Get.MyEntity.GetCombateAblility().GetBaseAbility((EOptionBase)m_BaseOptionDivision, true);
            if (baseOptionValue > optionValue)
            {
                optionValue = baseOptionValue;
            }
        }
        else
        {

        }

        bool checkPercent = m_optionParameterTable.optionDataType == eOptionDataType.Percent ? true : false;

        // Percent values keep one decimal, e.g. 12.34 gives "12.3 %"; others use thousands
        // separators, e.g. 1500 gives "1,500".
        string text = string.Format("{0}{1}",
                                    checkPercent ? optionValue.ToString("0.#") : optionValue.ToString("#,##0"),
                                    checkPercent ? " %" : string.Empty);

        string bonus =   string.Format(" [ {0}{1} ]",
                                        checkPercent ? baseOptionValue.ToString("0.#") : baseOptionValue.ToString("#,##0"),
                                        checkPercent ? " %" : string.Empty);

        // NGUI color markup: the main value uses the saved hex color and the bracketed base value
        // is white, e.g. "[hex]1,500[FFFFFF] [ 1,200 ]".
        m_labelOptionValue.text = string.Format("[{0}]{1}[FFFFFF]{2}", hexColor, text, bonus);
    }
}
