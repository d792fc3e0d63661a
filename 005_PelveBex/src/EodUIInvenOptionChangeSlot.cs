/*
 * Shows one item option as a selectable row inside the option change popup. The popup fills the
 * label through one of the two SetEodUIInvenOptionChangeSlot overloads: one takes an equipped
 * option's exact value, the other a random option group's min-max range. It then sets the toggle
 * group, enable state and locking through the other public methods. When the player toggles the
 * row on, OnToggleOptionSlot reports the slot's OptionData and slot type back to the stored parent
 * popup. Awake must run before either overload or ChangeLabelColor is used, because it caches the
 * toggle, the collider and the label's starting color.
 */
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;
using UnityEngine;

public sealed class EodUIInvenOptionChangeSlot : MonoBehaviour
{
    public GameObject m_SelectButton;
    public GameObject m_OptionChangeFX;
    public UILabel m_LabelOption;

    private BoxCollider m_BoxCollider;
    private UIToggle m_Toggle;

    private OptionData m_OptionData;
    private EodUIInvenOptionChangePopup m_Parent;
    private EodUIInvenOptionChangePopup.eOptionSlotType m_OptionSlotType;
    /// <summary>
    /// Label color restored when a change-option row loses its yellow highlight; it is set by
    /// Awake, by the string overload of ChangeLabelColor and by OnToggleOptionSlot.
    /// </summary>
    private Color m_OriginalColor;
    private TweenColor m_TweenOptionLabel;

    public OptionData OptionData
    {
        get { return m_OptionData; }
    }

    private void Awake()
    {
        m_BoxCollider = GetComponent<BoxCollider>();
        m_Toggle = GetComponent<UIToggle>();
        m_OriginalColor = m_LabelOption.color;
    }

    private void Start()
    {

    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        InitializeText();
    }

    /// <summary>
    /// 텍스트 구성
    /// </summary>
    private void InitializeText()
    {

    }

    /// <summary>
    /// 장착되어 있는 옵션 정보 초기화
    /// </summary>
    public void SetEodUIInvenOptionChangeSlot(EodUIInvenOptionChangePopup parent, OptionData optionData, EodUIInvenOptionChangePopup.eOptionSlotType optionSlotType)
    {
        m_Parent = parent;
        m_OptionData = optionData;
        m_OptionSlotType = optionSlotType;

        // A null lookup for the division leaves the label empty, though parent, data and slot type
        // are still stored.
        var ENTITY_OPTION_PARAMETER = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionData.optionDivision);

        if(ENTITY_OPTION_PARAMETER != null)
        {
            var OPTION_TEXT = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(ENTITY_OPTION_PARAMETER.optionTextCode);
            var IS_PERCENT = (ENTITY_OPTION_PARAMETER.optionDataType == eOptionDataType.edt_Percent) ? true : false;
            // Percent values keep at most one decimal and other values get thousands separators,
            // with "+ " inserted when optionInitial contains "Adjust". For example, an Adjust
            // percent value of 12.34 shows as "{text} + 12.3 %" and an Adjust flat value of 1500
            // as "{text} + 1,500".
            m_LabelOption.text = string.Format("{0} {1}{2}{3}", OPTION_TEXT, ENTITY_OPTION_PARAMETER.optionInitial.Contains("Adjust") ? "+ " : string.Empty, IS_PERCENT ? optionData.value.ToString("0.#") : optionData.value.ToString("#,##0"), IS_PERCENT ? " %" : string.Empty);
        }
        else
        {
            m_LabelOption.text = string.Empty;
        }
    }

    /// <summary>
    /// 변경되기 이전의 옵션 정보 초기화
    /// </summary>
    public void SetEodUIInvenOptionChangeSlot(EodUIInvenOptionChangePopup parent, OptionItemRandom.Group randomOptionData, EodUIInvenOptionChangePopup.eOptionSlotType optionSlotType)
    {
        m_Parent = parent;
        m_OptionSlotType = optionSlotType;

        var ENTITY_OPTION_PARAMETER = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(randomOptionData.optionDivision);

        if (ENTITY_OPTION_PARAMETER != null)
        {
            // 임시 데이터 구성
            m_OptionData = new OptionData();
            m_OptionData.optionDivision = randomOptionData.optionDivision;
            // The OptionData built here carries the group's maximum value, so selecting this row
            // reports the top of the range to the parent.
            m_OptionData.value = randomOptionData.optionValueMax;

            var IS_PERCENT = (ENTITY_OPTION_PARAMETER.optionDataType == eOptionDataType.edt_Percent) ? true : false;
            var VALUE_TEXT = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(ENTITY_OPTION_PARAMETER.optionTextCode);
            // A percent group with min 5 and max 12.5 gives "[ 5 ~ 12.5 ]", which is later
            // followed by " %".
            var VALUE_MIN_MAX = string.Format("[ {0} ~ {1} ]", IS_PERCENT ? randomOptionData.optionValueMin.ToString("0.#") : randomOptionData.optionValueMin.ToString("#,##0"), IS_PERCENT ? randomOptionData.optionValueMax.ToString("0.#") : randomOptionData.optionValueMax.ToString("#,##0"));
            // The label's current color is captured for the option name before the label itself is
            // set to white, so the inline color tags below give the name its former color and the
            // range white.
            var NAME_STRING = UnityEngine.ColorUtility.ToHtmlStringRGB(m_LabelOption.color);
            var VALUE_STRING = UnityEngine.ColorUtility.ToHtmlStringRGB(Color.white);
            m_LabelOption.color = Color.white;
            m_LabelOption.text = string.Format("[{0}]{1}[-] [{2}]{3}{4}{5}[-]", NAME_STRING, VALUE_TEXT, VALUE_STRING,
                ENTITY_OPTION_PARAMETER.optionInitial.Contains("Adjust") ? "+ " : string.Empty, VALUE_MIN_MAX, IS_PERCENT ? " %" : string.Empty);
        }
        else
        {
            m_LabelOption.text = string.Empty;
        }
    }

    /// <summary>
    /// Reveals the label, starts the change effect object and then waits 0.7 seconds, so a caller
    /// that yields on this coroutine pauses for that time while the effect plays.
    /// </summary>
    public IEnumerator AddWriterEffect()
    {
        m_LabelOption.enabled = true;

        m_OptionChangeFX.SetActive(true);

        yield return new WaitForSeconds(0.7f);
    }

    /// <summary>
    /// 옵션 라벨의 색 변경
    /// </summary>
    public void ChangeLabelColor(string hexColor)
    {
        Color color;
        // An unparsable string leaves both colors unchanged; unlike the Color overload, a
        // successful parse also becomes the color restored after highlighting.
        if (ColorUtility.TryParseHtmlString(hexColor, out color))
        {
            m_LabelOption.color = color;
            m_OriginalColor = color;
        }
    }

    /// <summary>
    /// 옵션 라벨의 색 변경
    /// </summary>
    public void ChangeLabelColor(Color color)
    {
        m_LabelOption.color = color;
    }

    /// <summary>
    /// 단일 옵션 변경 시 잠금한 경우를 제외한 옵션 비활성화
    /// </summary>
    /// <param name="optionChangeType">변경 옵션 구분</param>
    /// <param name="division">잠금한 옵션의 구분값</param>
    public void CompareTargetDivision(eOptionChangeType optionChangeType, int division, int optionChangeCount)
    {
        // Runs only for a single-option change or when optionChangeCount is positive; otherwise
        // the slot stays interactive. When it runs, the slot loses its collider and select button,
        // and a slot whose division matches is also marked to start toggled on. One of the setup
        // overloads must have run first so that m_OptionData is set.
        if (optionChangeType == eOptionChangeType.Single || optionChangeCount > 0)
        {
            if (m_OptionData.optionDivision == division)
            {
                m_Toggle.startsActive = true;
            }

            m_BoxCollider.enabled = false;
            m_SelectButton.SetActive(false);
        }
    }

    /// <summary>
    /// 타입별 토글에 가진 그릅 설정
    /// </summary>
    public void SetToggleGroup(EodUIInvenOptionChangePopup.eOptionSlotType slotType)
    {
        // Separate group numbers give each slot type its own one-of-many selection, so picking an
        // assigned option does not clear the selected change option; any other slot type keeps its
        // current group.
        switch (slotType)
        {
            case EodUIInvenOptionChangePopup.eOptionSlotType.AssignedOption:
                m_Toggle.group = 25;
                break;

            case EodUIInvenOptionChangePopup.eOptionSlotType.ChangeOption:
                m_Toggle.group = 26;
                break;
        }
    }

    /// <summary>
    /// 토글의 활성/비활성화
    /// </summary>
    public void SetToggleEnable(bool isActive)
    {
        // Whatever isActive is, the attached UIButtonScale is disabled and the select button
        // hidden, so this object must carry a UIButtonScale.
        m_Toggle.enabled = isActive;
        GetComponent<UIButtonScale>().enabled = false;
        m_SelectButton.SetActive(false);
    }

    public void OnToggleOptionSlot()
    {
        // Restoring the color before the checks means a change-option row that is toggled off also
        // drops its yellow highlight.
        if (m_OptionSlotType == EodUIInvenOptionChangePopup.eOptionSlotType.ChangeOption)
        {
            m_LabelOption.color = m_OriginalColor;
        }

        // Input with more than one finger down is ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Only the change to on is reported to the parent.
        if (!m_Toggle.value)
        {
            return;
        }

        m_Parent.SetSelectOptionSlot(m_OptionData, m_OptionSlotType);

        if(m_OptionSlotType == EodUIInvenOptionChangePopup.eOptionSlotType.ChangeOption)
        {
            if (m_TweenOptionLabel != null)
            {
                m_TweenOptionLabel.enabled = false;
            }

            // The color is saved after the restore above, so a later toggle-off brings back the
            // plain color rather than yellow. The tween, if assigned, is stopped first so it
            // cannot overwrite the yellow.
            m_OriginalColor = m_LabelOption.color;
            m_LabelOption.color = Color.yellow;
        }
    }
}
