/*
 * Shows a popup that raises one skill's upgrade level and sends the request to the server.
 * SetEodUISkillEnhancePopup stores the skill and, depending on its type, fills the current-value
 * rows and the remaining skill points, which it also writes back onto the selected CharacterInfo.
 * The slider handler then works out the target level, previews values at that level, and tints the
 * label and button by whether the cost (target minus current level) is more than those remaining
 * points. OnClickSkillEnhance repeats that check before sending, and the completion callback
 * stores the new level, refreshes the skill screen and updates quests. destSkillEhanceLevel is set
 * only by the slider handler and is read by the check, the request and the analytics call.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;

using PelveBex.EvilOfDarkness.GameDatascript;


// 스킬 강화 팝업
public sealed class EodUISkillEnhancePopup : EodUIBase
{
    // (스킬 강화단계 설정) 강화단계 조절 UI
    public GameObject UnitSelectionToggleGroup;    
    
	// (스킬 정보 보기) UI
    public UILabel labelSkillName;
	
	// (스킬 정보 보기) 옵션명 UI
    public UILabel labelOptionNameFirst;
    /// <summary>
    /// Each row's name label is filled by its SetXxxOption method from the text table, looked up by
    /// key in the current language.
    /// </summary>
    public UILabel labelOptionNameSecond;
    public UILabel labelOptionNameThird;
	public UILabel labelOptionNameFourth;
	
	// (스킬 정보 보기) 현재 옵션 수치 UI
    public UILabel labelCurrentOptionValueFirst;
    /// <summary>
    /// There are only three current-value labels, so the fourth row shows a name but no current
    /// value.
    /// </summary>
    public UILabel labelCurrentOptionValueSecond;
	public UILabel labelCurrentOptionValueThird;
	
	// (스킬 정보 보기) 강화 시 변경될 옵션 수치 UI
    public UILabel labelDestOptionValueFirst;
    /// <summary>
    /// This preview column is filled only by the SetXxxDestOption methods, which run from the
    /// slider handler and not when the popup is first filled.
    /// </summary>
    public UILabel labelDestOptionValueSecond;    
    public UILabel labelDestOptionValueThird;
    public UILabel labelDestOptionValueFourth;

	// (스킬 정보 보기) 스킬 강화 단계
    public UILabel labelDestEnhanceLevel;

	// (스킬 정보 보기) 가용 스킬포인트/총 획득 스킬 포인트
    public UILabel labelTotalSkillPoint;

	// (스킬 정보 보기) 이용 가능 스킬포인트 설정
    public UILabel labelBasicSkillPoint;

	// (스킬 정보 보기) 강화 단계 설정 슬라이더
    public UISlider sliderSkillLevel;    

    // (스킬 정보 보기) 구입 스킬포인트 설정
    public UILabel labelBuySkillPoint;
	
	// (스킬 정보 보기) 스킬 강화 버튼
    public EodUIButtonExtension buttonSkillEnhance;
	
	// (스킬 정보 보기) 강화 시 변경될 스킬 포인트(개인 업데이트 변수)
    private int destSkillEhanceLevel = 0;

    /// <summary>
    /// The integer values are used directly as the number of levels one plus or minus click moves
    /// the slider.
    /// </summary>
    private enum eSkillEnhanceUnit
    { 
        One = 1, 
        Ten = 10,
        Hundred = 100,
    }   

    // Toggle 버튼의 선택
    private eSkillEnhanceUnit skillEnhanceUnit = eSkillEnhanceUnit.One;

    // 스킬 정보
    private SkillInfo skillInfo = null;
    /// <summary>
    /// This is the caller's object, passed back to the skill info window after a successful
    /// upgrade; SetSkillData looks up its own copy from the table instead.
    /// </summary>
    private Skill skillData = null; // 액티브 스킬만 설정이 사용됨

    // 스킬 강화 이벤트
    private EnhanceSkillEvent enhanceSkillEvent;

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Initialize runs on every show, but the skill content comes only from
        // SetEodUISkillEnhancePopup.
        if (visible == true)
        {
            Initialize();
        }
    }

    // 초기화 메서드
    public void Initialize()
    {
    }

    private void InitializeText()
    {
    }

    //스킬 정보 출력
    public void SetEodUISkillEnhancePopup(SkillInfo skillInfo, Skill skillData)
    {
        // Both are stored before anything is drawn, because the slider, button and network
        // handlers read skillInfo later.
        this.skillInfo = skillInfo;
        this.skillData = skillData;

        // With a null skillInfo the fields are still replaced, but the labels keep whatever the
        // previous skill left in them.
        if (skillInfo != null)
        {
            SetSkillData();
        }
    }

    // 스킬 정보 보기
    private void SetSkillData()
    {
        // GUARDIAN falls through into the PASSIVE block. Any other skill type leaves every label
        // as it was.
        switch (skillInfo.SkillType)
        {
            // 액티브 스킬
            case TableEnum.eSkillType.Active:
                {
                    // The unit toggles are hidden here, so the plus and minus buttons keep
                    // whichever unit was chosen last.
                    UnitSelectionToggleGroup.SetActive(false);

                    // Refresh character skill point
                    SetCharacterSkillPoint();

                    // This local shadows the skillData field, so the field stays as the caller
                    // passed it.
                    Skill skillData = EodGameDatascriptManager.Get.SkillTable.GetData(skillInfo.GeneralTypeCode);
                    if (skillData != null)
                    {
                        // The slider gets one step for each reachable target level, assuming a cap
                        // of 7. At level 2 there are 5 steps at values 0, 0.25, 0.5, 0.75 and 1,
                        // which map to targets 3 to 7.
                        sliderSkillLevel.numberOfSteps = 7 - (int)skillInfo.SkillUpgradeLv;
                        sliderSkillLevel.value = 0.0f;
                        // The value was just set to 0, so the label reads the current level + 1,
                        // which is the lowest target.
                        labelDestEnhanceLevel.text = (sliderSkillLevel.value * (sliderSkillLevel.numberOfSteps - 1) + ((int)skillInfo.SkillUpgradeLv + 1)).ToString();

                        // 스킬 레벨 사용 정보
                        SkillLevelUseData.LevelData skillLevelInfo =
                            EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(skillInfo.GeneralTypeCode, (int)skillInfo.SkillUpgradeLv);

                        // 스킬 강화 정보
                        SkillLevelup.SkillCode skillParameterData = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(skillInfo.GeneralTypeCode, (int)skillInfo.SkillUpgradeLv);

                        // (스킬 정보 보기) 스킬이름 설정
                        SetSkillName(skillData.skillNameTextCode);

                        SetFirstOption();
                        if (skillLevelInfo != null)
                        {
                            // The cooldown shown is the one at the current level. If that row is
                            // missing, row two keeps the text from the last skill shown.
                            SetSecondOption(21117, string.Format("{0} s", skillLevelInfo.skillCoolTime));
                        }

                        if (skillParameterData != null)
                        {
                            SetThirdOption(21155, string.Format("{0} %", skillParameterData.skDmgDisplay));
                        }

                        // Row four is shown by default and hidden again just below when the damage
                        // display is 0.
                        SetFourthOption(true);

                        // With a zero damage display, row three keeps only its name (the empty
                        // value hides its value label) and row four is hidden. This matches the
                        // zero-damage branch of the slider preview.
                        if (skillParameterData != null && skillParameterData.skDmgDisplay == 0)
                        {
                            SetThirdOption(21156, string.Empty);
                            SetFourthOption(false);
                        }


                    }
                }
                break;

            // 스킬 수호자
            case TableEnum.eSkillType.GUARDIAN:

            // 패시브 스킬
            case TableEnum.eSkillType.PASSIVE:
                {
                    // Both types share this block and differ only in which point source they show
                    // and whether the unit toggles appear.
                    if (skillInfo.SkillType == TableEnum.eSkillType.PASSIVE)
                    {
                        UnitSelectionToggleGroup.SetActive(false);

                        // Refresh character skill point
                        SetCharacterSkillPoint();
                    }
                    else
                    {
                        // Guardian skills are the only case where the toggles appear, so they are
                        // the only case where steps of 10 or 100 can be picked.
                        UnitSelectionToggleGroup.SetActive(true);
                        
                        // Refresh account skill point
                        SetAccountSkillPoint();

                    }

                    // 선택된 스킬의 패시브 데이터
                    PassiveSkill passiveData =
                        EodGameDatascriptManager.Get.PassiveSkillTable.GetData(skillInfo.GeneralTypeCode);

                    // 스킬 데이터가 있으면 강화에 필요한 UI 활성화
                    if (passiveData != null)
                    {
                        // The step count runs from the next level up to skillLevelLimit. With a
                        // limit of 10 at level 4 there are 6 steps, for targets 5 to 10.
                        sliderSkillLevel.numberOfSteps = passiveData.skillLevelLimit - (int)skillInfo.SkillUpgradeLv;
                        sliderSkillLevel.value = 0.0f;
                        labelDestEnhanceLevel.text = (Mathf.RoundToInt((float)sliderSkillLevel.value * (sliderSkillLevel.numberOfSteps - 1)) + ((int)skillInfo.SkillUpgradeLv + 1)).ToString();

                        // Without an option parameter, the name and rows are not refreshed. With
                        // one, the current value is 0 at level 0 and otherwise optionBaseValue +
                        // level × optionUpAdd. For example, base 5, step 2 and level 3 give 11,
                        // printed with up to two decimals and a "%" for PERCENT options.
                        OptionParameter optionParameter = EodGameDatascriptManager.Get.OptionParameterTable.GetData(passiveData.optionCode);

                        // 옵션 데이터가 널이 아닌 값이면 설정 정보를 출력
                        if (optionParameter != null)
                        {
                            // (스킬 정보 보기) 스킬이름 설정
                            SetSkillName(passiveData.skillNameTextCode);

                            // 스킬 레벨을 출력, 첫 번째 출력은 레벨을 출력
                            SetFirstOption();

                            // 수치 출력 수식 = 기초 수치 (+ 레벨 * 옵션 상승폭) 
                            // 스킬 분류가 기본이면 기초수치만, 강화스킬이면 강화 처리
                            float dataValue = (int)skillInfo.SkillUpgradeLv == 0 ? 0 : passiveData.optionBaseValue + ((int)skillInfo.SkillUpgradeLv * passiveData.optionUpAdd);

                            // 두 번째 출력은 알맞은 수치를 출력
                            SetSecondOption(optionParameter.optionTextCode, string.Format("{0:0.##} {1}", dataValue, optionParameter.optionDataType == eOptionDataType.PERCENT ? "%" : string.Empty));

                            // 세번째 강화 슬라이더 조절 UI
                            SetThirdOption(21156, string.Empty);
                            // Row three shows only its name because the empty value hides its
                            // value label, and row four is hidden.
                            SetFourthOption(false);
                        }
                    }
                }
                break;
        }
    }
    private void SetSkillName(int nameKey)
    {
        labelSkillName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nameKey);
    }

    private void SetFirstOption()
    {
        labelOptionNameFirst.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(46001);
        // The current column shows "Lv.N", while the preview column uses "Lv. N" with a space.
        labelCurrentOptionValueFirst.text = "Lv." + skillInfo.SkillUpgradeLv;
    }

    private void SetSecondOption(int nameKey, string value)
    {
        labelOptionNameSecond.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nameKey);
        labelCurrentOptionValueSecond.text = value;
    }

    private void SetThirdOption(int nameKey, string value)
    {
        // An empty value hides the value label while the name is still written. This is how the
        // zero-damage and passive layouts drop the third number.
        if (string.IsNullOrEmpty(value) == true)
        {
            labelCurrentOptionValueThird.gameObject.SetActive(false);
        }
        else
        {
            labelCurrentOptionValueThird.gameObject.SetActive(true);
        }
        labelOptionNameThird.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nameKey);
        labelCurrentOptionValueThird.text = value;
    }

    private void SetFourthOption(bool enabled)
    {
        // Only the name label is toggled. The fourth row has no current-value label, and its
        // preview value is written separately.
        labelOptionNameFourth.gameObject.SetActive(enabled);
        labelOptionNameFourth.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21156);
    }

    private void SetFirstDestOption(int level)
    {
        labelDestOptionValueFirst.text = "Lv. " + level.ToString();
    }

    private void SetSecondDestOption(string value)
    {
        labelDestOptionValueSecond.text = value;
    }

    private void SetThirdDestOption(string value)
    {
        labelDestOptionValueThird.text = value;
    }
    
    private void SetFourthDestOption(string value)
    {
        labelDestOptionValueFourth.text = value;
    }

    // 캐릭터 스킬 포인트 출력하기
    private void SetCharacterSkillPoint()
    {
        
            // Every point calculation reads the CharacterInfo for EodDataManager's currently
            // selected character ID.
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            // Points already spent count both active and passive upgrades, because both draw on
            // the same normal-plus-bought pool.
            int userPoint = (characterInfo.GetUpgradeActiveSkillPointByType(TableEnum.eSkillType.Active) + characterInfo.GetUpgradePassiveSkillPointByType(TableEnum.eSkillType.PASSIVE));

            // The remaining count is stored on the character because the slider preview and
            // OnClickSkillEnhance compare against CurrentNormalSkillPoint rather than recomputing
            // it. For example, 20 normal + 5 bought − 12 spent leaves 13.
            characterInfo.CurrentNormalSkillPoint = characterInfo.MaxBuySkillPoint + characterInfo.MaxNormalSkillPoint - userPoint;

            // 보유 스킬 포인트
            int totalSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
            // This is the same number as stored above; with the example values the label reads "13
            // / 25".
            int currentSkillpoint = totalSkillPoint - userPoint;


            // 가용 스킬포인트 / 총 획득 스킬 포인트
            labelTotalSkillPoint.text
                = string.Format("{0} / {1}"
                , currentSkillpoint
                , totalSkillPoint);

            // 이용 가능 스킬포인트 설정
            labelBasicSkillPoint.text
                        = string.Format("{0}:{1}"
                        , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065)
                        , characterInfo.MaxNormalSkillPoint);

            // 구입 스킬포인트 설정
            labelBuySkillPoint.text
                = string.Format("{0}:{1}"
                , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21153)
                , characterInfo.MaxBuySkillPoint);
    }

    // 가디언 스킬 포인트 출력하기
    private void SetAccountSkillPoint()
    {
        // Guardian points have no bought part, so the bought-points label is blanked.
        labelBuySkillPoint.text = string.Empty;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        // 사용 가디언 스킬포인트
        int userPoint = characterInfo.GetUpgradeGuardianSkillPointByType(TableEnum.eSkillType.GUARDIAN);

        // 획득 가디언 스킬 포인트
        int totalSkillPoint = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount((int)characterInfo.GuardianLevel);

        // 가디언 스킬 포인트
        int currentGuardianSkillPoint = totalSkillPoint - userPoint;

        // Stored for the guardian checks in the slider preview and OnClickSkillEnhance. For
        // example, a guardian level granting 8 points with 5 spent leaves 3, shown as "3/8".
        characterInfo.CurrentGuardianSkillPoint = totalSkillPoint - userPoint;


        // 가용 스킬포인트 / 총 획득 스킬 포인트
        labelTotalSkillPoint.text
            = string.Format("{0}/{1}"
            , currentGuardianSkillPoint
            , totalSkillPoint);

        // 초월자 스킬포인트
        labelBasicSkillPoint.text
            = string.Format("{0}:{1}"
            , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21160)
            , characterInfo.CurrentGuardianSkillPoint);
    }
    
    // 스킬 강화 단계 조절 슬라이더(소량 조절)
    public void OnClickSkillLevelMinus()
    {
        // Taps made with more than one finger are ignored, as in the other button handlers.
        if (Input.touchCount > 1)
        {
            return;
        }

        // One step is 1/(numberOfSteps − 1) of the slider, so the move is the unit times that.
        // With 11 steps and unit Ten, the change is 10/10 = 1.0, which covers the whole range in
        // one click.
        sliderSkillLevel.value -= (int)skillEnhanceUnit / (float)(sliderSkillLevel.numberOfSteps - 1);        
    }

    // 스킬 강화 단계 조절 슬라이더(대량 조절)
    public void OnClicSkillkLevelPlus()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // This mirrors the minus handler, moving the slider up by the same amount.
        sliderSkillLevel.value += (int)skillEnhanceUnit / (float)(sliderSkillLevel.numberOfSteps - 1);        
    }

    // 스킬 강화 단계 조절 슬라이더
    public void OnSliderSkillLevelControll()
    {
        // 강화 시 변경될 스킬 포인트(전역으로 변수가 없어서 만듬) = 조정값 * 남은 스킬강화 수치 + 현재 강화단계
        destSkillEhanceLevel = Mathf.RoundToInt((float)sliderSkillLevel.value * (sliderSkillLevel.numberOfSteps - 1)) + ((int)skillInfo.SkillUpgradeLv + 1);
        // The target is the rounded step index plus the current level + 1. At value 0.5 with 5
        // steps and level 2, that is 2 + 3 = 5. The local level below is the step index + 1, so it
        // is 3 here, the number of levels being added.
        labelDestEnhanceLevel.text = destSkillEhanceLevel.ToString();

        // 강화단계
        int level = Mathf.RoundToInt((float)sliderSkillLevel.value * (sliderSkillLevel.numberOfSteps - 1)) + (1);


        switch (skillInfo.SkillType)
        {
            // 액티브 스킬
            case TableEnum.eSkillType.Active:
                {
                    // 액티브 스킬 설정
                    Skill activeData =
                        EodGameDatascriptManager.Get.SkillTable.GetData(skillInfo.GeneralTypeCode);
                    if (activeData != null)
                    {
                        // 액티브 스킬 시간 설정
                        SkillLevelUseData.LevelData skillLevelData =
                            EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(skillInfo.GeneralTypeCode, destSkillEhanceLevel);
                        // Both tables are read at the target level, so the preview shows values
                        // after the upgrade. If a row is missing, the matching preview label keeps
                        // its old text.
                        SkillLevelup.SkillCode skillParameterData = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(skillInfo.GeneralTypeCode, destSkillEhanceLevel);

                        // 캐릭터 정보
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                        // 총 스킬 포인트에서 강화된 수치 * maxSkillPoint
                        int totalSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;

                        // 현재 보유 스킬포인트는 소모 되어야 하는 포인트와 비교 된다.
                        labelDestEnhanceLevel.color = ((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentNormalSkillPoint) ? Color.red : Color.white;

                        // The cost is target − current level. With target 5 at level 2 the cost is
                        // 3, so the label turns red and the button is greyed only if fewer than 3
                        // normal points remain. ActiveOnlyColor changes the look only, which is
                        // why OnClickSkillEnhance checks again.
                        buttonSkillEnhance.ActiveOnlyColor((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentNormalSkillPoint ? false : true);

                        SetFirstDestOption(destSkillEhanceLevel);

                        if (skillLevelData != null)
                        {
                            SetSecondDestOption(string.Format("{0} s", skillLevelData.skillCoolTime));
                        }

                        if (skillParameterData != null)
                        {
                            SetThirdDestOption(string.Format("{0} %", skillParameterData.skDmgDisplay));

                            if (skillParameterData != null && skillParameterData.skDmgDisplay == 0)
                            {
                                // With a zero damage display, row three's preview shows the number
                                // of levels being added instead of a percentage.
                                SetThirdDestOption(level.ToString());
                            }
                        }

                        // Row four's preview also shows the number of levels being added.
                        SetFourthDestOption(level.ToString());
                    }
                }
                break;

            // 스킬 수호자 & 패시브 스킬
            case TableEnum.eSkillType.PASSIVE:
            case TableEnum.eSkillType.GUARDIAN:
                {
                    // 패시브 스킬 설정
                    PassiveSkill passiveData = 
                        EodGameDatascriptManager.Get.PassiveSkillTable.GetData(skillInfo.GeneralTypeCode);
                    if (passiveData != null)
                    {
                        // optionParameter may be null; the point check below still runs, and only
                        // the value preview is skipped.
                        OptionParameter optionParameter = EodGameDatascriptManager.Get.OptionParameterTable.GetData(passiveData.optionCode);
                        
                        // 캐릭터 정보
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        
                        // 가디언 스킬의 경우
                        if (skillInfo.SkillType == TableEnum.eSkillType.GUARDIAN)
                        {
                            // Guardian skills are checked against CurrentGuardianSkillPoint, which
                            // only SetAccountSkillPoint writes, so the popup must have been filled
                            // first.
                            labelDestEnhanceLevel.color = ((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentGuardianSkillPoint) ? Color.red : Color.white;
                            buttonSkillEnhance.ActiveOnlyColor((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentGuardianSkillPoint ? false : true);
                        }
                        
                        // 패시브 스킬인 경우
                        else
                        {
                            // 총 스킬 포인트에서 강화된 수치 * maxSkillPoint
                            int totalSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
                            // Passive skills share the normal pool with active skills, so the
                            // check matches the active case.
                            labelDestEnhanceLevel.color = ((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentNormalSkillPoint) ? Color.red : Color.white;

                            buttonSkillEnhance.ActiveOnlyColor((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentNormalSkillPoint ? false : true);
                        
                        }

                        // 미리보기 옵션 가져오기
                        if (optionParameter != null)
                        {

                            // 스킬 이름
                            SetSkillName(passiveData.skillNameTextCode);

                            // 강화단계
                            SetFirstDestOption(destSkillEhanceLevel);

                            // Unlike the current-value row, there is no special case for level 0
                            // here. For example, base 5, step 2 and target 5 give 15.
                            float updateScale = passiveData.optionBaseValue + (destSkillEhanceLevel * passiveData.optionUpAdd);

                            SetSecondDestOption(string.Format("{0:0.##} {1}", updateScale, optionParameter.optionDataType == eOptionDataType.PERCENT ? "%" : string.Empty));

                        }

                        // For passive and guardian skills the third preview row holds the number
                        // of levels being added.
                        SetThirdDestOption(level.ToString());
                    }
                }
                break;
        }
    }

    // 스킬강화 버튼
    public void OnClickSkillEnhance()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Every case compares the same cost, destSkillEhanceLevel − SkillUpgradeLv, against the
        // character's stored remaining points.
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        switch (skillInfo.SkillType)
        {
            case TableEnum.eSkillType.Active:
            case TableEnum.eSkillType.PASSIVE:

                // 총 스킬 포인트에서 강화된 수치 * maxSkillPoint
                int totalSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;

                //보유 스킬 포인트
                if ((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentNormalSkillPoint)
                {
                    // The OK message state is entered before its text is set. The early return
                    // keeps the request from being sent.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "보유한 스킬포인트 이하로 강화 단계 설정을 해주세요.");

                    return;
                }
                break;
            case TableEnum.eSkillType.GUARDIAN:
                if ((destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv) > characterInfo.CurrentGuardianSkillPoint)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "보유한 스킬포인트 이하로 강화 단계 설정을 해주세요.");

                    return;
                }
                // Other skill types skip the checks and go straight to sending.
                break;
        }

        // 서버에 스킬 정보 전달
        SendNetworkEnhanceSkill();
    }

    // 닫기 버튼
    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Closing leaves the current UI state; the same call runs after a successful upgrade when
        // the skill screen is found.
        EodStateManager.Get.OutState();

    }

    // Radio 버튼
    public void ToggleUnitOne(UIToggle toggle)
    {
        // Each radio handler may also be called when its toggle turns off, so only the toggle that
        // turned on changes the unit.
        if (toggle.value)
        {
            skillEnhanceUnit = eSkillEnhanceUnit.One;
        }
    }

    public void ToggleUnitTen(UIToggle toggle)
    {
        if (toggle.value)
        {
            skillEnhanceUnit = eSkillEnhanceUnit.Ten;
        }
    }

    public void ToggleUnitHundred(UIToggle toggle)
    {
        if (toggle.value)
        {
            skillEnhanceUnit = eSkillEnhanceUnit.Hundred;
        }
    }
    
    //Analytics : 스킬 포인트 사용
    void AnalyticsUseSkillPoint()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Active and passive skills are logged as basic points and guardian skills as guardian
        // points. The name comes from the skill name label, which holds the localized text.
        if (skillInfo.SkillType != TableEnum.eSkillType.GUARDIAN)
        {
            // The logged amount is the same cost that was checked and sent to the server.
            AnalyticsManager.Instance.LogUseBasicSP(characterInfo.ClassType.ToString(), labelSkillName.text,
                destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv, characterInfo.Level, characterInfo.GuardianLevel);
        }
        else
        {
            AnalyticsManager.Instance.LogUseGuardianSP(characterInfo.ClassType.ToString(), labelSkillName.text,
                destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv, characterInfo.Level, characterInfo.GuardianLevel);
        }
    }

    // 네트워크: 스킬 강화 이벤트 처리
    void SendNetworkEnhanceSkill()
    {
        // The waiting UI stays up until OnCompleteEnhanceSkill removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // 이벤트 생성
        enhanceSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.TargetSkill_Enhance);

        // Both callbacks are attached before Transfer, so the request is filled by
        // OnTransferEnhanceSkill.
        enhanceSkillEvent.OnTransfer = OnTransferEnhanceSkill;
        enhanceSkillEvent.OnComplete = OnCompleteEnhanceSkill;
        enhanceSkillEvent.Transfer();
    }

    // 네트워크: 스킬 강화 이벤트 처리->Data sending
    void OnTransferEnhanceSkill(Request request)
    {
        CAutoLoginAccount TempAutoLoginAccount = new CAutoLoginAccount();

        // The request is filled only if the stored auto-login account loads; otherwise its fields
        // are left as the event created them.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, TempAutoLoginAccount) == true)
        {
            // 인증번호
            request.authenticationNumber = ulong.Parse(TempAutoLoginAccount.strAutoLoginNumber);

            // 캐릭터 번호
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                // The request carries the skill code and the number of levels to add (target −
                // current). The server reply then gives the resulting level.
                request.characterId = characterInfo.CharacterID;

                // 스킬 코드
                request.skillCode = skillInfo.GeneralTypeCode;

                // 강화 할 포인트
                request.addEnhancePoint = destSkillEhanceLevel - (int)skillInfo.SkillUpgradeLv;
            }
        }
    }

    // 네트워크: 스킬 강화 이벤트 처리 ->Data 응답 받는 부분
    void OnCompleteEnhanceSkill(int result, Response response)
    {
        // The waiting UI is removed for every result, and any result other than SUCCESS does
        // nothing more.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            // 스킬 강화 성공 시
            case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    
                    // 강화 성공 상태처리
                    if (response != null)
                    {
                        // 애널리틱스 : 스킬 포인트 사용
                        AnalyticsUseSkillPoint();

                        // The level, screen refresh and per-type quest are handled only when the
                        // reply names this skill. The AllSkillUpgrade quest update below runs for
                        // any non-null success reply.
                        if (skillInfo.GeneralTypeCode == response.targetSkill)
                        {
                            // The new level is written into the shared SkillInfo so that the skill
                            // screen refreshed below shows it.
                            skillInfo.SkillUpgradeLv = response.enhanceLevel;

                            // The skill screen is refreshed only if it can be found under the
                            // "Skill" key.
                            EodUISkill skillUI = EodUIManager.Get.GetUIUnit("Skill") as EodUISkill;

                            if (skillUI != null)
                            {
                                //Refresh skill point ui.
                                skillUI.skillInfoWindow.skillPointProcessor.SkillPointUpdate();

                                // 스킬 정보창 업데이트
                                skillUI.skillInfoWindow.ReceiveSelectSkillInfo(skillData, skillInfo.SkillType);

                                skillUI.RefreshNoticeMark();

								// NORMAL stays in place only for a skill type not listed in the
								// switch.
								eCombatPowerChangeType cpType = eCombatPowerChangeType.NORMAL;

								switch (skillInfo.SkillType)
								{
									case TableEnum.eSkillType.Active: cpType = eCombatPowerChangeType.SKILL_ACTIVE; break;
									case TableEnum.eSkillType.PASSIVE: cpType = eCombatPowerChangeType.SKILL_PASSIVE; break;
									case TableEnum.eSkillType.GUARDIAN: cpType = eCombatPowerChangeType.SKILL_GUARDIAN; break;
								}

								skillUI.SetBattlePowerChanged(cpType);
								

								// The popup's state is left only inside this branch, so it stays
								// open if the skill screen is not found.
								EodStateManager.Get.OutState();
                            }

							// quest - 수행 : add 
							if (skillInfo.SkillType == TableEnum.eSkillType.Active)
							{
								// 스킬강화(Active) 퀘스트 갱신을 합니다.
								EodQuestManager.Get.SetState(eQuestKindType.ActiveSkillUpgrade, EodQuestEvent.eQuestState.Completed);
							}
							else if(skillInfo.SkillType == TableEnum.eSkillType.PASSIVE)
							{
								// 스킬강화(Passive) 퀘스트 갱신을 합니다.
								EodQuestManager.Get.SetState(eQuestKindType.PassiveSkillUpgrade, EodQuestEvent.eQuestState.Completed);
							}
							else if (skillInfo.SkillType == TableEnum.eSkillType.GUARDIAN)
							{
								// 스킬강화(Guardian) 퀘스트 갱신을 합니다.
								EodQuestManager.Get.SetState(eQuestKindType.GuardianSkillUpgrade, EodQuestEvent.eQuestState.Completed);
							}
						}

						// 스킬강화(ALL) 퀘스트 갱신을 한번더 합니다.
						EodQuestManager.Get.SetState(eQuestKindType.AllSkillUpgrade, EodQuestEvent.eQuestState.Completed);
					}
                }
                break;

            default:
                break;
        }
    }


}
