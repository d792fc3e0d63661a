/*
 * Shows the selected character's skill point totals for either the normal pool (active and
 * passive) or the guardian pool, gates the look of the enhance and reset buttons, and sends
 * enhance and reset requests to the server. Opening the view loads characterInfo, and
 * SetSelectSkillInfo stores the table skill, its type and the character's matching record.
 * SkillPointUpdate recomputes the remaining points from what has been spent and writes the result
 * back into CurrentNormalSkillPoint or CurrentGuardianSkillPoint, which the button gating and
 * click checks then read. The point display follows eSkillType, while the reset and click paths
 * follow the tab state read from parent.parent.m_skillTabState. Each network call shows a waiting
 * UI, binds transfer and complete callbacks, and on result 0 updates the character and asks the
 * parent to redisplay the selected skill.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using EnhanceSkill = PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using ResetCharacterSkill = PelveBex.EvilOfDarkness.Protocol.Game.ResetCharacterSkill;
using ResetGuardianSkill = PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill;

/// <summary>
/// 스킬 정보 포인트
/// </summary>
public sealed class EodUISkillInfoPoint : EodUIBase
{
    /// <summary>
    /// Its own parent holds m_skillTabState, which chooses between the normal and guardian paths
    /// when resetting and clicking. It also receives ReceiveSelectSkillInfo after a server update.
    /// </summary>
    public EodUISkillInfoWindow parent;                 // 스킬 윈도우 정보    
    /// <summary>
    /// Faded in with fresh character info when the buy button is clicked, and closed after points
    /// are recomputed.
    /// </summary>
    public EodUIBuySkillPointPopup buySkillPointPopup;  // 스킬 포인트 팝업    

    /// <summary>
    /// Hidden on Initialize and SetSkillPoint, and shown again by EnhanceButtonTrans only while a
    /// skill is selected.
    /// </summary>
    public GameObject enhanceButton;                    //내가 배운 스킬 아닐 경우 버튼 제어
    /// <summary>
    /// Shown for the normal pool and hidden for the guardian pool, which has no purchase option
    /// here.
    /// </summary>
    public GameObject buySkillPointButton;              //흔적 스킬 구매

    public UILabel labelTotalSkillPoint;
    public UILabel labelBasicSkillPoint;
    public UILabel labelBuySkillPoint;

    public UILabel labelInit;                           //스킬포인트 초기화 텍스트
    public UILabel labelEnhance;                        //스킬 강화    

    /// <summary>
    /// Alpha 1 gives the button a disabled look and 0 removes it. The click handlers repeat the
    /// same conditions and show a message instead of acting.
    /// </summary>
    public UISprite spriteInitButtonInActive;
    public UISprite spriteEnhanceButtonInActive;

    private Skill skillInfo;                            //스킬 정보    
    private CharacterInfo characterInfo;                //캐릭터 정보                                             
    /// <summary>
    /// The character's own record for the selected skill, looked up by code and type. When it is
    /// null, enhancing stops early.
    /// </summary>
    private SkillInfo characterSkillInfo;

    private PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType;
    private EnhanceSkillEvent enhanceSkillEvent;        //스킬 강화 이벤트        
    private ResetCharacterSkillEvent resetCharacterSkillEvent;      //스킬 초기화
    private ResetGuardianSkillEvent resetGuardianSkillEvent;        //스킬 초기화

    #region Built-in methods

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    #endregion

    /// <summary>
    /// Only showing the view triggers Initialize.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        //변수 초기화
        InitializeText();

        // The character is fetched again by the current selection ID on every open. If none is
        // found, the labels and buttons keep their previous values.
        characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            //강화 버튼 닫아줌.
            NGUITools.SetActive(enhanceButton, false);
            SkillPointUpdate();
        }
        else
        {
            // 캐릭터 정보 없음
        }
    }

    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    private void InitializeText()
    {
        labelEnhance.text = string.Empty;
        labelInit.text = string.Empty;

        labelInit.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21154);
        labelEnhance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21080);
    }

    /// <summary>
    /// 포인트 초기화 버튼 비활성화
    /// </summary>
    private void InitButtonTrans()
    {
        // The reset button looks disabled when nothing has been spent, that is when current >=
        // max. For example, normal 30 plus bought 5 gives a max of 35: current 35 gives alpha 1,
        // and current 30 gives alpha 0. Tab states without a case leave the alpha as it was.
        switch(parent.parent.m_skillTabState)
        {
            case eSkillTabState.ActiveSkillState:
            case eSkillTabState.PassiveSkillState:

                int skillPoint = characterInfo.CurrentNormalSkillPoint;
                int maxSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
                if (skillPoint >= maxSkillPoint)
                    spriteInitButtonInActive.alpha = 1;
                else
                    spriteInitButtonInActive.alpha = 0;
                break;
            case eSkillTabState.GuardianSkillState:
                skillPoint = characterInfo.CurrentGuardianSkillPoint;
                // The guardian maximum comes from the guardian level table rather than from
                // character fields.
                maxSkillPoint = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount(characterInfo.GuardianLevel);

                if (skillPoint >= maxSkillPoint)
                    spriteInitButtonInActive.alpha = 1;
                else
                    spriteInitButtonInActive.alpha = 0;
                break;
        }
    }

    /// <summary>
    /// 수련 포인트 팝업창 처리
    /// </summary>
    private void ActiveSkillPointPopup(bool bCheck)
    {
        // Opening fades in over 0.2 seconds using freshly fetched character info. Closing
        // recomputes the points before closing the popup, so the labels match the character's
        // current totals.
        if (bCheck)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            buySkillPointPopup.StartFadeIn(0.2f, characterInfo);
        }
        else
        {
            SkillPointUpdate();
            buySkillPointPopup.OnClose();
        }
    }

    /// <summary>
    /// 가디언 스킬 포인트 카운트 셋팅
    /// </summary>
    private void SetAccountSkillPoint()
    {
        NGUITools.SetActive(buySkillPointButton, false);
        NGUITools.SetActive(labelBuySkillPoint.gameObject, false);
        //가디언 스킬 사용 카운트

        int usedPointCount = characterInfo.GetUpgradeGuardianSkillPointByType(PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN);
        int point = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount(characterInfo.GuardianLevel);
        // Remaining equals the table count minus points spent on guardian upgrades. For example,
        // 10 available and 3 used shows "7/10" and stores 7 as CurrentGuardianSkillPoint. The
        // basic label then shows this remaining value, not the maximum.
        int remainder = point - usedPointCount;
        characterInfo.CurrentGuardianSkillPoint = point - usedPointCount;

        labelTotalSkillPoint.text = string.Format("{0}/{1}", remainder, point);
        labelBasicSkillPoint.text = string.Format("{0}:{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21160), characterInfo.CurrentGuardianSkillPoint);
    }

    /// <summary>
    /// 스킬의 정보값
    /// </summary>
    public void SetSelectSkillInfo(Skill skill, PelveBex.EvilOfDarkness.TableEnum.eSkillType eType)
    {
        // With a null skill the character record is not looked up again, and SkillPointUpdate then
        // hides the enhance button. characterInfo must already be loaded.
        skillInfo = skill;
        eSkillType = eType;
        if (skill != null)
            SetCharacterSkillInfo(eSkillType);

        SkillPointUpdate();
    }

    private void SetCharacterSkillInfo(PelveBex.EvilOfDarkness.TableEnum.eSkillType eType)
    {
        if (skillInfo == null)
            return;

        characterSkillInfo = characterInfo.FindAllTypeSkill(skillInfo.generalTypeCode, eType);
    }

    /// <summary>
    /// 캐릭터 스킬 포인트 카운트
    /// </summary>    
    private void SetCharacterSkillPoint()
    {
        // Buy controls are shown for the normal pool. Used points are the active plus passive
        // upgrade totals.
        NGUITools.SetActive(buySkillPointButton, true);
        NGUITools.SetActive(labelBuySkillPoint.gameObject, true);

        int usedPointCount = characterInfo.GetUpgradeActiveSkillPointByType(PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active)
            + characterInfo.GetUpgradePassiveSkillPointByType(PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE);
        // For example, normal 20, bought 5 and used 8 store 17 as current and show "17 / 25". The
        // basic and buy labels show the two maximums rather than what is left.
        characterInfo.CurrentNormalSkillPoint = characterInfo.MaxBuySkillPoint + characterInfo.MaxNormalSkillPoint - usedPointCount;

        int maxPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
        int remainder = maxPoint - usedPointCount;
        labelTotalSkillPoint.text = string.Format("{0} / {1}", remainder, maxPoint);
        labelBasicSkillPoint.text = string.Format("{0}:{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21065), characterInfo.MaxNormalSkillPoint);
        labelBuySkillPoint.text = string.Format("{0}:{1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21153), characterInfo.MaxBuySkillPoint);
    }

    /// <summary>
    /// Loads the character only if it is missing, switches the pool type and recomputes. Skill
    /// types other than the three handled here skip the recompute. Unlike SkillPointUpdate, it
    /// always hides the enhance button, then updates the reset button's look.
    /// </summary>
    public void SetSkillPoint(PelveBex.EvilOfDarkness.TableEnum.eSkillType eType)
    {
        if (characterInfo == null)
            characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        eSkillType = eType;

        switch(eType)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active:
            case PelveBex.EvilOfDarkness.TableEnum.eSkillType.PASSIVE:
                SetCharacterSkillPoint();
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN:
                SetAccountSkillPoint();
                break;
        }

        //비활성화
        enhanceButton.SetActive(false);

        InitButtonTrans();
    }

    /// <summary>
    /// 스킬 정보 포인트 갱신
    /// </summary>
    public void SkillPointUpdate()
    {
        // Every type other than GUARDIAN uses the normal pool, and EnhanceButtonTrans then
        // re-evaluates the enhance button against the new current values.
        if (eSkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN)
            SetAccountSkillPoint();
        else
            SetCharacterSkillPoint();

        EnhanceButtonTrans();
    }

    /// <summary>
    /// 사용한 스킬 포인트 갯수
    /// </summary>
    private int GetActiveSkillUpgradePointCount()
    {
        //전체 스킬을 가져옴
        int nPoint = 0;
        // Sums levels above 1 over the active skills the character owns. A level 1 skill adds 0,
        // level 4 adds 3, and level 0 or an unowned skill adds nothing. A null table list returns
        // 0.
        List<Skill> skillList = EodGameDatascriptManager.Get.SkillTable.GetActiveSkills(characterInfo.GeneralTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active);
        if (skillList != null)
        {
            foreach (var item in skillList)
            {
                //캐릭터 스킬 정보 가져옴
                SkillInfo skillInfo = characterInfo.FindActiveSkillByCode(item.generalTypeCode);
                if (skillInfo != null)
                {                    
                    if (skillInfo.SkillUpgradeLv >= 1)
                        nPoint += skillInfo.SkillUpgradeLv - 1;
                }
                else
                {
                    //현재 가지고 있지 않은 스킬
                }
            }
        }
        else
        {
            //가지고 있는 스킬 없음.
        }

        return nPoint;
    }


    //스킬 제한 레벨
    private int GetSkillLimiedLevel()
    {
        int nLimitLevel = 0;

        // Reads characterSkillInfo, so callers must check it for null first. With no table row the
        // limit is 0, and any upgrade level then counts as at the limit.
        SkillType skillType = EodGameDatascriptManager.Get.SkillTypeTable.GetDataBySkillCode(characterSkillInfo.GeneralTypeCode);
        if (skillType != null)
        {
            nLimitLevel = skillType.skillLevelLimit;
        }
        else
        {
            //스킬 강화 레벨 정보 없음
        }

        return nLimitLevel;
    }

    /// <summary>
    /// 강화 버튼 비활성화
    /// </summary>
    private void EnhanceButtonTrans()
    {
        // The button is visible whenever a table skill is selected. If the character lacks that
        // skill, the method returns before touching the overlay, which keeps its previous alpha.
        if (skillInfo == null)
            NGUITools.SetActive(enhanceButton, false);
        else
        {
            NGUITools.SetActive(enhanceButton, true);

            int nSkillPoint = characterInfo.CurrentNormalSkillPoint;
            if (eSkillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN)
                nSkillPoint = characterInfo.CurrentGuardianSkillPoint;

            if (characterSkillInfo == null)
                return;

            // The disabled look applies when the level is below OpenLevel, the upgrade level has
            // reached the limit, or no points remain. For example, level 30, OpenLevel 25, upgrade
            // 3 of limit 5 and 4 points gives alpha 0.
            if (characterInfo.Level < characterSkillInfo.OpenLevel ||
                characterSkillInfo.SkillUpgradeLv >= GetSkillLimiedLevel() ||
                nSkillPoint <= 0)
                spriteEnhanceButtonInActive.alpha = 1;
            else
                spriteEnhanceButtonInActive.alpha = 0;
                
        }
    }

    /// <summary>
    /// 스킬 포인트 초기화
    /// </summary>
    public void OnMessageInitializeSkillPoint()
    {
        // Passed as the OK callback of the reset confirmation. The current tab chooses which reset
        // request is sent, and other tab states send nothing.
        switch (parent.parent.m_skillTabState)
        {
            case eSkillTabState.ActiveSkillState:
            case eSkillTabState.PassiveSkillState:
                SendNetworkResetSkillEnhancement();
                break;
            case eSkillTabState.GuardianSkillState:
                SendNetworkResetGuardianSkillEnhancement();
                break;
        }        
    }

    /// <summary>
    /// 스킬 포인트 강화
    /// </summary>
    private void OnMessageSkillPointUpgrade()
    {
        SendNetworkEnhanceSkill();
    }

    #region OnClick methods
    /// <summary>
    /// 스킬포인트 구매 클릭
    /// </summary>
    public void OnClickBuySkillPoint()
    {
        // Clicks are ignored while more than one finger touches the screen.
        if (Input.touchCount > 1)
            return;

        ActiveSkillPointPopup(true);
    }

    /// <summary>
    /// 구매 창 취소
    /// </summary>
    public void OnClickBuySkillPointClose()
    {
        if (Input.touchCount > 1)
            return;

        ActiveSkillPointPopup(false);
    }


    /// <summary>
    /// 포인트 초기화
    /// </summary>
    public void OnClickPointInit()
    {
        if (Input.touchCount > 1)
            return;

        // For each tab, a confirmation with OnMessageInitializeSkillPoint appears only when some
        // points are spent (current < max). Otherwise a plain OK message is shown. The active and
        // passive branches differ only in the prompt text.
        switch (parent.parent.m_skillTabState)
        {
            case eSkillTabState.ActiveSkillState:
                //초기화 비용 물음
                int nSkillPoint = characterInfo.CurrentNormalSkillPoint;
                int nMaxSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
                if (nSkillPoint < nMaxSkillPoint)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(129), OnMessageInitializeSkillPoint);
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(234));
                }
                break;
            case eSkillTabState.PassiveSkillState:
                //초기화 비용 물음
                nSkillPoint = characterInfo.CurrentNormalSkillPoint;
                nMaxSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
                if (nSkillPoint < nMaxSkillPoint)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(144), OnMessageInitializeSkillPoint);
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(234));
                }
                break;
            case eSkillTabState.GuardianSkillState:
                //초기화 비용 물음
                nSkillPoint = characterInfo.CurrentGuardianSkillPoint;
                nMaxSkillPoint = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount(characterInfo.GuardianLevel);
                if (nSkillPoint < nMaxSkillPoint)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(145), OnMessageInitializeSkillPoint);
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(234));
                }
                break;
        }

        
    }

    /// <summary>
    /// 스킬 강화
    /// </summary>
    public void OnClickSkillEnhance()
    {
        // Points are recomputed first, so the checks below read fresh current values. The checks
        // run in order: level, upgrade limit, points. The first one that fails shows its message
        // and stops.
        if (Input.touchCount > 1)
            return;

        //강화하기전에
        SkillPointUpdate();

        if (characterSkillInfo == null)
            return;

        //강화할 수 있는지 여부부터 확인
        if (characterInfo.Level < characterSkillInfo.OpenLevel)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(93));
            return;
        }

        if (characterSkillInfo.SkillUpgradeLv >= GetSkillLimiedLevel())
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(94));
            return;
        }

        // Starts from the normal pool, and the guardian tab switches it. Here the tab decides the
        // pool, while the button gating decides it by eSkillType.
        int nSkillPoint = characterInfo.CurrentNormalSkillPoint;
        switch(parent.parent.m_skillTabState)
        {
            case eSkillTabState.ActiveSkillState:
            case eSkillTabState.PassiveSkillState:
                nSkillPoint = characterInfo.CurrentNormalSkillPoint;
                break;
            case eSkillTabState.GuardianSkillState:
                nSkillPoint = characterInfo.CurrentGuardianSkillPoint;
                break;
        }        

        if (nSkillPoint <= 0)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(95));
            return;
        }

        // The popup is created under the parent's transform and receives both the character's
        // record and the table skill.
        EodUISkillEnhancePopup enhancePopup = EodUIManager.Get.GenerateUIUnit("SkillEnhancePopup", parent.transform) as EodUISkillEnhancePopup;
        if(enhancePopup != null)
        {
            EodStateManager.Get.InState(eStatePosition.SkillEnhancePopup);
            enhancePopup.SetVisible(true);
            enhancePopup.SetEodUISkillEnhancePopup(characterSkillInfo, this.skillInfo);
        }
        else
        {
            //팝업 생성 실패
        }
    }

    public void OnClose()
    {
        if (Input.touchCount > 1)
            return;

        SetVisible(false);
    }
    #endregion

    #region Network methods

    /// <summary>
    /// 네트워크 - 스킬 강화
    /// </summary>
    private void SendNetworkEnhanceSkill()
    {
        // The waiting UI is removed at the start of OnCompleteEnhanceSkill.
        EodUIManager.Get.CreateWaitingUI();

        enhanceSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceSkillEvent>(eProtocolCode.EnhanceSkill);
        enhanceSkillEvent.OnTransfer = OnTransferEnhanceSkill;
        enhanceSkillEvent.OnComplete = OnCompleteEnhanceSkill;
        enhanceSkillEvent.Transfer();
    }

    private void OnTransferEnhanceSkill(EnhanceSkill.Request request)
    {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID))
        {
            // The authentication number is parsed from the stored auto-login entry. The character
            // ID and skill code are filled only when that entry and the character are found.
            request.authenticationNumber = UInt64.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.skillCode = skillInfo.generalTypeCode;
            }
            else
            {
                // 캐릭터 정보 없음
            }
        }
        else
        {
            // 파일 자동로그인 정보 읽기 실패
        }
    }

    private void OnCompleteEnhanceSkill(int result, EnhanceSkill.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // Only result 0 is handled. Any other code just removes the waiting UI.
        switch (result)
        {
            case 0:
                CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (response != null)
                {
                    // The reply is applied only when it concerns the skill still selected. The
                    // server's level replaces the local one before the points are recomputed and
                    // the parent redisplays the skill.
                    if (skillInfo.generalTypeCode == response.targetSkill)
                    {
                        characterSkillInfo.SkillUpgradeLv = response.enhanceLevel;
                        
                        SkillPointUpdate();
                        parent.ReceiveSelectSkillInfo(skillInfo, eSkillType);
                    }
                }
                else
                {
                    // 트랜잭션 실패
                }
                break;
        }
    }

    /// <summary>
    /// 스킬 강화 초기화
    /// </summary>
    private void SendNetworkResetSkillEnhancement()
    {
        EodUIManager.Get.CreateWaitingUI();

        resetCharacterSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetCharacterSkillEvent>(eProtocolCode.ResetCharacterSkill);
        resetCharacterSkillEvent.OnTransfer = OnTransferResetSkillEnhancement;
        resetCharacterSkillEvent.OnComplete = OnCompleteResetSkillEnhancement;
        resetCharacterSkillEvent.Transfer();
    }

    private void OnTransferResetSkillEnhancement(ResetCharacterSkill.Request request)
    {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID))
        {
            request.authenticationNumber = UInt64.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;                
            }
            else
            {
                // 캐릭터 정보 없음
            }
        }
        else
        {
            // 파일 자동로그인 정보 읽기 실패
        }
    }

    private void OnCompleteResetSkillEnhancement(int result, ResetCharacterSkill.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (response != null)
                {
                    // The server's remaining default and purchased points are handed to the
                    // character, then the parent redisplays, the SkillReset quest is completed and
                    // notice marks are refreshed.
                    characterInfo.SetSkillLevelInitialize(response.remainDefaultSkillPoint, response.remainPurchasedSkillPoint);
                    parent.ReceiveSelectSkillInfo(skillInfo, eSkillType);

                    EodQuestManager.Get.SetState(eQuestKindType.SkillReset, EodQuestEvent.eQuestState.Completed);
                    parent.parent.RefreshNoticeMark();


                }
                else
                {
                    // 트랜잭션 실패
                }
                break;
        }
    }

    /// <summary>
    /// 가디언 스킬 강화 초기화
    /// </summary>
    private void SendNetworkResetGuardianSkillEnhancement()
    {
        EodUIManager.Get.CreateWaitingUI();

        resetGuardianSkillEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetGuardianSkillEvent>(eProtocolCode.ResetGuardianSkill);
        resetGuardianSkillEvent.OnTransfer = OnTransferResetGuardianSkillEnhancement;
        resetGuardianSkillEvent.OnComplete = OnCompleteResetGuardianSkillEnhancement;
        resetGuardianSkillEvent.Transfer();
    }

    private void OnTransferResetGuardianSkillEnhancement(ResetGuardianSkill.Request request)
    {
        CAutoLoginAccount autoLoginData = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginData, PelveBex.EvilOfDarkness.Define.Character.eClass.INVALID))
        {
            request.authenticationNumber = UInt64.Parse(autoLoginData.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
            else
            {
                // 캐릭터 정보 없음
            }
        }
        else
        {
            // 파일 자동로그인 정보 읽기 실패
        }
    }

    private void OnCompleteResetGuardianSkillEnhancement(int result, ResetGuardianSkill.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (response != null)
                {
                    // The guardian reset passes only the remaining default guardian points, then
                    // refreshes the parent, quest and notices in the same order as the normal
                    // reset.
                    characterInfo.SetGuardianSkillLevelInitialize(response.remainDefaultGuardianSkillPoint);
                    parent.ReceiveSelectSkillInfo(skillInfo, eSkillType);

                    EodQuestManager.Get.SetState(eQuestKindType.GuardianSkillReset, EodQuestEvent.eQuestState.Completed);
                    parent.parent.RefreshNoticeMark();

                }
                else
                {
                    // 트랜잭션 실패
                }
                break;
        }
    }

    #endregion
}
