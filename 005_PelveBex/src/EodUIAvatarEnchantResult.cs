/*
 * Fills the avatar enchant or option-change result popup. SetAvatarEnchantResult first resets
 * everything through Initialize, then stores the success flag, result type, level number, avatar
 * table row and the player's avatar info in fields. It then calls setters that each write one
 * label or the icon from those fields. SetVisible(true) also calls Initialize, which empties every
 * label, so the result has to be set after the window is shown or it is wiped. The two click
 * handlers ignore multi-touch and either leave the current state or remove the UI registered as
 * "AvatarEnchantResult".
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIAvatarEnchantResult : EodUIBase
{
    public UILabel m_labelResultTitle;
    public UILabel m_labelAvatarName;
    public UILabel m_labelAvatarAbilityName;
    public UILabel m_labelAvatarAbilityValue;
    public UILabel m_labelAvatarUpgradeLevel;
    public UILabel m_labelButtonOK;
    public UILabel m_labelEnchantSuccessNum;
    public UISprite m_ItemIcon;

    /// <summary>
    /// Avatar table row for the shown avatar; when it is null, SetAvatarEnchantResult skips the
    /// name, ability and icon setters and those widgets keep their cleared or previous content.
    /// </summary>
    private PelveBex.EvilOfDarkness.GameDatascript.Avatar m_AvatarTabel = null;
    private AvatarInfo m_AvatarInfo = null;

    /// <summary>
    /// 1 selects the enchant title and 2 the option-change title; any other value leaves the title
    /// empty on success.
    /// </summary>
    public int m_avatarEnchantType = 0;
    /// <summary>
    /// Filled from the nbeforeLevel argument and printed after a "+" in the success count label.
    /// </summary>
    public int m_successLevelNum = 0;

    public bool m_checkSuccessState = false;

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
    /// Clears labels and all result fields; runs both when the window is shown and at the start of
    /// each SetAvatarEnchantResult, so nothing from an earlier result carries over.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_avatarEnchantType = 0;
        m_successLevelNum = 0;
        m_checkSuccessState = false;

        m_AvatarTabel = null;
        m_AvatarInfo = null;
    }

    private void InitializeText()
    {
        m_labelResultTitle.text = string.Empty;
        m_labelAvatarName.text = string.Empty;
        m_labelAvatarAbilityName.text = string.Empty;
        m_labelAvatarAbilityValue.text = string.Empty;
        m_labelAvatarUpgradeLevel.text = string.Empty;
        m_labelButtonOK.text = string.Empty;
        m_labelEnchantSuccessNum.text = string.Empty;

        // After the reset, the OK button is the only label left with text, taken from the
        // localized text table.
        m_labelButtonOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    #region 아바타 강화/옵션 변경 결과
    //강화 결과
    public void SetAvatarEnchantResult(bool bSuccessState, int avatarEnchantType, PelveBex.EvilOfDarkness.GameDatascript.Avatar pAvatarTabel, AvatarInfo pAvatarInfo, int nbeforeLevel)
    {
        // Reset must come before the assignments below, because Initialize nulls the same fields
        // that the setters then read.
        Initialize();

        m_checkSuccessState = bSuccessState;
        m_avatarEnchantType = avatarEnchantType;
        m_successLevelNum = nbeforeLevel;

        m_AvatarTabel = pAvatarTabel;
        m_AvatarInfo = pAvatarInfo;

        //강화 성공인가 아닌가
        SetAvatarEnchantSuccessState();

        //정보 테이블 내용이 있으면 강화 결과 창에 출력
        if (m_AvatarTabel != null)
        {
            //아바타 이름
            SetAvatarName();
            //아바타 능력
            SetAvatarAttribute();
            //아바타 아이콘 이미지
            SetAvatarIconImage();
        }

        //강화 정보
        if (m_AvatarInfo != null)
        {
            //강화 업그레이드
            SetAvatarUpgrade();
        }
    }

    //강화 결과 제목
    public void SetAvatarEnchantSuccessState()
    {
        // Both labels are cleared first, so a failed result shows only the failure title and an
        // empty count label.
        m_labelResultTitle.text = string.Empty;
        m_labelEnchantSuccessNum.text = string.Empty;

        if (m_checkSuccessState)
        {
            //강화
            if (m_avatarEnchantType == 1)
            {
                m_labelResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21175);
            }

            //옵션 변경
            else if (m_avatarEnchantType == 2)
            {
                m_labelResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21352);
            }

            // Level above 1 uses text 21356, otherwise text 21175 (the same text as the enchant
            // title); e.g. level 3 gives "<text 21356> +3", level 1 gives "<text 21175> +1", and 0
            // or negatives also take the else branch.
            if (m_successLevelNum > 1)
            {
                m_labelEnchantSuccessNum.text = string.Format("{0} +{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21356), m_successLevelNum);
            }
            else
            {
                m_labelEnchantSuccessNum.text = string.Format("{0} +{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21175), m_successLevelNum);
            }

            // Success and failure titles use different color indexes from the data manager.
            m_labelResultTitle.color = EodDataManager.Get.GetLabelTextColor(3);
        }
        else
        {
            m_labelResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21176);
            m_labelResultTitle.color = EodDataManager.Get.GetLabelTextColor(1);
        }
    }

    //아바타 이름
    public void SetAvatarName()
    {
        m_labelAvatarName.text = string.Empty;
        m_labelAvatarName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_AvatarTabel.nameTextKey);
    }

    //아바타 강화 레벨
    public void SetAvatarUpgrade()
    {
        m_labelAvatarUpgradeLevel.text = string.Empty;
        // Shows the player's enchant level, e.g. EnchantLevel 5 gives "Lv.5".
        m_labelAvatarUpgradeLevel.text = string.Format("Lv.{0}", m_AvatarInfo.EnchantLevel);
    }

    //아바타 능력 설정
    public void SetAvatarAttribute()
    {
        m_labelAvatarAbilityName.text = string.Empty;

        #region EquipTypeScript
        // Only a positive option division is looked up; otherwise, or when no option row exists,
        // the ability name and value stay empty.
        if (m_AvatarTabel.avatarOptionDivision > 0)
        {
            OptionParameter Option = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_AvatarTabel.avatarOptionDivision);

            if (Option != null)
            {
                SetOptionName(Option);
                SetOptionValue(Option);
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
        #endregion
    }

    //옵션 이름
    public void SetOptionName(OptionParameter optionParameterTable)
    {
        m_labelAvatarAbilityName.text = string.Empty;
        m_labelAvatarAbilityName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParameterTable.optionTextCode);
    }

    //옵션 수치
    public void SetOptionValue(OptionParameter optionParameterTable)
    {
        // Percent options get a "%" suffix; all other data types print the bare integer.
        bool checkPercent = optionParameterTable.optionDataType == eOptionDataType.Percent ? true : false;

        m_labelAvatarAbilityValue.text = string.Empty;

        int nUpgradeValue = 0;

        // With player info, enchant level 0 or below falls back to the table's base ability and
        // higher levels use the info's OptionAbility, e.g. level 0 with base 5 as a percent gives
        // "5%", level 2 with OptionAbility 8 as a flat value gives "8"; without info the table
        // value is always used.
        if (m_AvatarInfo != null)
        {
            if (m_AvatarInfo.EnchantLevel <= 0)
            {
                nUpgradeValue = m_AvatarTabel.avatarOptionAbility;
            }
            else
            {
                nUpgradeValue = m_AvatarInfo.OptionAbility;
            }

            if (checkPercent == true)
            {
                m_labelAvatarAbilityValue.text = string.Format("{0}%", nUpgradeValue);
            }
            else
            {
                m_labelAvatarAbilityValue.text = string.Format("{0}", nUpgradeValue);
            }
        }
        else
        {
            if (checkPercent == true)
            {
                m_labelAvatarAbilityValue.text = string.Format("{0}%", m_AvatarTabel.avatarOptionAbility);
            }
            else
            {
                m_labelAvatarAbilityValue.text = string.Format("{0}", m_AvatarTabel.avatarOptionAbility);
            }
        }
    }

    //아바타 아이콘 이미지
    private void SetAvatarIconImage()
    {
        // Looks up the icon by the row's image code; if no image row exists the sprite keeps
        // whatever atlas and sprite it already had.
        PelveBex.EvilOfDarkness.GameDatascript.Image iconImage = EodGameDatascriptManager.Get.ImageTable.GetData(m_AvatarTabel.iconImageCode);

        if (iconImage != null)
        {
            SetItemImage(iconImage.atlasName, iconImage.fileName);
        }
        else
        {
            //default.
        }
    }

    private void SetItemImage(string filePath, string fileName)
    {
        // The atlas is resolved by the image row's atlas name and the sprite picked by its file
        // name.
        m_ItemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        m_ItemIcon.spriteName = fileName;
    }
    //아바타 아이콘 이미지
    #endregion

    #region Interaction
    public void OnClickResultBack()
    {
        // Taps made with more than one finger are ignored.
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
            return;

        EodUIManager.Get.RemoveUI("AvatarEnchantResult");
    }
    #endregion
}
