/*
 * Lets the player choose how many skill points to buy with runes, confirm the cost and send the
 * purchase to the server. Showing the popup resets its widgets and calls CalculationPoint. That
 * method turns the slider position into a point count, a rune cost and a cap label. The plus and
 * minus buttons move the slider by one step. The buy button opens a confirmation whose callback
 * sends a BuySkillPointEvent. The transfer handler fills the request from the slider, and the
 * completion handler applies the reply to the shared characterInfo and refreshes this popup and
 * its parent window.
 */
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint;
using UnityEngine;

[AddComponentMenu("EvilOfDarkness/UI/Equipment+/EodUIBuySkillPointPopup")]
public sealed class EodUIBuySkillPointPopup : EodUIBase
{
    private const int PerRuneCost = 300;       // 마법봉인석 1개 구매비용
    private const int MaxBuySkillPoint = 50;   // 최대 구매 스킬 포인트

    public EodUISkillInfoWindow m_Parent;

    public UILabel labelTitleMain;
    public UILabel labelBuySkillPointDesc;
    public UILabel labelBuySkillPointCount;
    public UILabel labelCurrentSkillPointCount;
    public UILabel labelBuyButtonText;
    public UILabel labelBuyButtonRuneCost;
    public UILabel labelBuyEnable;
    public UISlider pointSlideControl;

    public UISprite spriteBuyButtonActive;
    public UISprite spriteBuyButtonInActive;
    public UISprite spriteRuneIcon;

    /// <summary>
    /// Point count from the latest CalculationPoint call; the buy button uses it for the
    /// confirmation text and for the cost m_CalculationCount * PerRuneCost.
    /// </summary>
    public int m_CalculationCount;

    /// <summary>
    /// Set by StartFadeIn. CalculationPoint, the plus and minus handlers and the network handlers
    /// read its MaxBuySkillPoint, the points bought so far. SetVisible(true) reaches
    /// CalculationPoint, so this must be assigned before the popup is shown.
    /// </summary>
    private PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo;
    private BuySkillPointEvent buySkillPointEvent;

    #region Unity Evnet Method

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

    #region Override function

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    #endregion

    #region initialize

    private void Initialize()
    {
        // Restores the buyable view, since SkillPointMaxEvnet may have swapped the button sprites
        // and shown labelBuyEnable the last time the popup was open.
        m_CalculationCount = 0;
        NGUITools.SetActive(spriteBuyButtonActive.gameObject, true);
        NGUITools.SetActive(spriteBuyButtonInActive.gameObject, false);
        NGUITools.SetActive(labelBuyEnable.gameObject, false);
        InitializeText();
        CalculationPoint();
    }

    private void InitializeText()
    {
        labelTitleMain.text = string.Empty;
        labelBuySkillPointCount.text = string.Empty;
        labelBuyButtonText.text = string.Empty;
        labelBuySkillPointDesc.text = string.Empty;

        labelTitleMain.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.DLG_TAB_BUY_SKILL_POINT);
        labelBuySkillPointCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.BUY_SKILL_POINT_COUNT);
        labelBuyButtonText.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_BTN_BUY);
        labelBuySkillPointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.TEXT_BUY_SKILL_POINT_POPUP_DESC);
    }
    #endregion

    public void StartFadeIn(float duration, PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo)
    {
        characterInfo = charInfo;

        NGUITools.SetActive(gameObject, true);
        StartCoroutine(FadeIn(duration));
    }

    public void SkillPointSliderControl()
    {
        CalculationPoint();
    }

    /// <summary>
    /// Maps slider value 0..1 onto 1..(50 - bought) points. With 9 points already bought, maxCount
    /// is 40 and the slider gets 41 steps. A value of 0.5 then gives RoundToInt(20) + 1 = 21
    /// points, costing 21 * 300 = 6300 runes. Setting numberOfSteps to maxCount + 1 makes every
    /// slider stop land on a whole count.
    /// </summary>
    private void CalculationPoint()
    {
        int maxCount = MaxBuySkillPoint - characterInfo.MaxBuySkillPoint - 1;
        int count = Mathf.RoundToInt(pointSlideControl.value * maxCount) + 1;
        int currentBuyPoint = characterInfo.MaxBuySkillPoint;

        pointSlideControl.numberOfSteps = maxCount + 1;
        m_CalculationCount = count;

        labelCurrentSkillPointCount.text = count.ToString();
        labelBuyButtonRuneCost.text = (count * PerRuneCost).ToString();
        // Appends the bought-so-far total against the cap, e.g. " 9 / 50", to the localized
        // caption.
        labelBuySkillPointCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.BUY_SKILL_POINT_COUNT) + string.Format(" {0} / {1}", currentBuyPoint, MaxBuySkillPoint);

        // Once the character has bought the full 50, the computed count is replaced by the capped
        // view, which shows 0 and disables buying.
        if (characterInfo.MaxBuySkillPoint >= MaxBuySkillPoint)
        {
            SkillPointMaxEvnet();
        }
    }

    /// <summary>
    /// Capped view: shows 0 points, the inactive button sprite and labelBuyEnable, and hides the
    /// cost, button text and rune icon.
    /// </summary>
    private void SkillPointMaxEvnet()
    {
        labelCurrentSkillPointCount.text = 0.ToString();
        NGUITools.SetActive(spriteBuyButtonActive.gameObject, false);
        NGUITools.SetActive(spriteBuyButtonInActive.gameObject, true);
        NGUITools.SetActive(labelBuyButtonRuneCost.gameObject, false);
        NGUITools.SetActive(labelBuyButtonText.gameObject, false);
        NGUITools.SetActive(spriteRuneIcon.gameObject, false);
        NGUITools.SetActive(labelBuyEnable.gameObject, true);
    }

    #region Event Method

    /// <summary>
    /// Accept callback handed to EodUIConsumeMessage in OnClickBuySkillPointButton; the purchase
    /// request is sent only from here.
    /// </summary>
    public void OnMessageBuySkillPoint()
    {
        SendNetworkBuySkillEnhancePoint();
    }
    #endregion

    #region OnClick

    public void OnClose()
    {
        // Ignores the tap while more than one finger is on the screen; the same guard is on each
        // click handler in this class.
        if(Input.touchCount >1)
        {
            return;
        }

        StartCoroutine(FadeOut(0.2f));
    }

    public void OnClickSkillPointMinus()
    {
        if(Input.touchCount >1)
        {
            return;
        }

        // One slider step is 1 / maxCount, so each press changes the count by one; with 9 points
        // bought, maxCount is 40 and a press moves the value by 0.025.
        int maxCount = MaxBuySkillPoint - characterInfo.MaxBuySkillPoint - 1;
        pointSlideControl.value -= (1.0f / maxCount);
    }

    public void OnClickSkillPointPlus()
    {
        if(Input.touchCount >1)
        {
            return;
        }

        int maxCount = MaxBuySkillPoint - characterInfo.MaxBuySkillPoint - 1;
        pointSlideControl.value += (1.0f / maxCount);
    }

    public void OnClickBuySkillPointButton()
    {
        if(Input.touchCount >1)
        {
            return;
        }

        // At the cap only an OK message is shown. Otherwise a consume confirmation opens with the
        // rune cost m_CalculationCount * 300 and OnMessageBuySkillPoint as its accept callback.
        if (characterInfo.MaxBuySkillPoint >= MaxBuySkillPoint)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.EM_CANNOT_BUY_MORE));
        }
        else
        {
            string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.LEARN_SKILL_POINT_BY_CONSUMING_RUNE), m_CalculationCount);
            EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
            EodUIConsumeMessage.Get.SetText(eEquipType.Skill37, (m_CalculationCount * PerRuneCost), message, OnMessageBuySkillPoint);
        }
    }

    #endregion

    #region Network function

    private void SendNetworkBuySkillEnhancePoint()
    {
        // The waiting UI stays up until OnCompleteBuySkillEnhancePoint removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Both handlers are assigned before Transfer, so OnTransferBuySkillEnhancePoint fills the
        // request and the reply reaches OnCompleteBuySkillEnhancePoint.
        buySkillPointEvent = EodNetworkManager.Get.GetEventHandlerTest<BuySkillPointEvent>(eProtocolCode.BuySkillPointGem);
        buySkillPointEvent.OnTransfer = OnTransferBuySkillEnhancePoint;
        buySkillPointEvent.OnComplete = OnCompleteBuySkillEnhancePoint;
        buySkillPointEvent.Transfer();
    }

    private void OnTransferBuySkillEnhancePoint(Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The request carries the auto-login number from the saved registry entry; ulong.Parse
        // throws if that string is not a plain decimal number. If the entry cannot be loaded, or
        // characterInfo is null, the request fields are left unset.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.None))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            if (characterInfo != null)
            {
                // Recomputes the count from the slider with the same formula as CalculationPoint
                // rather than reading m_CalculationCount.
                int maxCount = MaxBuySkillPoint - characterInfo.MaxBuySkillPoint - 1;
                int count = Mathf.RoundToInt(pointSlideControl.value * maxCount) + 1;

                request.characterId = characterInfo.CharacterID;
                request.skillPoint = (short)count;
            }
            else
            {
            }
        }
        else
        {
        }
    }

    private void OnCompleteBuySkillEnhancePoint(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    // Computed before MaxBuySkillPoint is raised below, so it matches the count
                    // the request was built from and the rune spend that gets logged.
                    int maxCount = MaxBuySkillPoint - characterInfo.MaxBuySkillPoint - 1;
                    int count = Mathf.RoundToInt(pointSlideControl.value * maxCount) + 1;

                    AnalyticsManager.Instance.LogGemToSkillPoint(count * PerRuneCost, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);

                    EodDataManager.Get.GameCashMoney = response.moneyGameCash;
                    var currentGui = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                    if (currentGui != null) 
                    { 
                        currentGui.UpdateGoodsTween();
                    }

                    // Adds the server's purchased points. The free points then become normal
                    // points plus bought points minus those spent on active skill upgrades; e.g.
                    // 30 + 10 - 25 leaves 15.
                    characterInfo.MaxBuySkillPoint = characterInfo.MaxBuySkillPoint + response.skillPointByPurchased;
                    int totalSkillPoint = characterInfo.MaxNormalSkillPoint + characterInfo.MaxBuySkillPoint;
                    int remainPoint = totalSkillPoint - characterInfo.GetUpgradeActiveSkillPointCount();
                    characterInfo.CurrentNormalSkillPoint = remainPoint;

                    // Resetting the slider and recomputing shows one point against the new, higher
                    // total, or the capped view if 50 is now reached.
                    pointSlideControl.value = 0.0f;

                    CalculationPoint();
                    // The parent window's skill point display and notice mark are refreshed after
                    // characterInfo has been updated.
                    m_Parent.skillPointProcessor.SkillPointUpdate();
                    m_Parent.parent.RefreshNoticeMark();
                }
                break;

            default:
                // Non-success results go to Result.Common.IsValid and the response is not applied.
                PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                break;
        }
    }

    #endregion

}
