/*
 * Runs a popup that levels up one servant by spending experience potions.
 * SetEodUIServantLevelupPopup shows the name, level, experience and icon, and gives each potion
 * slot the ServantExp item whose grade equals the slot index plus one. When a potion press starts,
 * StartPotionPress copies the servant into temporaryServantInfo with absolute experience.
 * ThrowExpPotioinValue then animates that copy level by level while the static clickCheck flag is
 * set. SetUsedPotionCount waits for that flag to clear and sends an EnhanceServant request for the
 * potions counted so far. The response writes the server's level, experience, slot and grade into
 * the character's servant and lowers the potion stock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Define = PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Request = PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Request;
using Response = PelveBex.EvilOfDarkness.Protocol.Game.EnhanceServant.Response;

/// <summary>
/// 서번트 레벨업 팝업
/// </summary>
public sealed class EodUIServantLevelupPopup : MonoBehaviour
{
    /// <summary>
    /// 서번트 정보
    /// </summary>
    public ServantInfo servantInfo { get; set; }
    /// <summary>
    /// 임시 서번트 정보
    /// </summary>
    public ServantInfo temporaryServantInfo { get; set; }

    /// <summary>
    /// 서번트 레벨업 포션 리스트
    /// </summary>
    public List<EodUIServantLevelupPopupPotionInfo> servantLevelupPopupInfos = new List<EodUIServantLevelupPopupPotionInfo>();
    /// <summary>
    /// Placeholder whose parent, local position and scale are used for the spawned icon. It is
    /// hidden afterwards.
    /// </summary>
    public GameObject servantIconRoot;
    /// <summary>
    /// Created on the first SetServantIcon call and reused by later calls.
    /// </summary>
    private EodUIServantIcon servantIcon;
    public UILabel labelServantName;
    public UILabel labelServantLevel;
    public UILabel labelProgressValue;
    public UILabel labelTitleName;
    public UILabel labelServantPotionDesc;
    public UIProgressBar progressBarLevel;


    /// <summary>
    /// Potion last handed in by a slot. Its type code and Count shape the request amount.
    /// </summary>
    private ItemInfo usedPotionItemInfo = new ItemInfo();
    /// <summary>
    /// Potions counted across animations since the last successful response. It is reset to 0 only
    /// there.
    /// </summary>
    private int usedPotionCount;
    [NonSerialized]
    public int accelerationConsumeValue = 1;
    /// <summary>
    /// Experience of one potion, used to turn overflow past the max level back into a potion count.
    /// It must be non-zero before an animation reaches the max level.
    /// </summary>
    private int originalPotionExpValue;
    private EnhanceServantEvent enhanceServantEvent;
    /// <summary>
    /// Set in Initialize from the experience table's row count. Levels below it show progress, and
    /// levels at or above it show "Max".
    /// </summary>
    private int servantMaxLevel;


    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    /// <summary>
    /// 스크립트 변수 초기화, 텍스트 초기화 시 사용
    /// </summary>
    private void Initialize()
    {
        servantMaxLevel = EodGameDatascriptManager.Get.ServantLevelExperienceTable.Count;

        InitializeText();
        // Clears the shared static flag, so a new popup does not wait on an animation left over
        // from an earlier one.
        EodUIServantLevelupPopupPotionInfo.clickCheck = false;
    }
    /// <summary>
    /// Text를 테이블에서 참조합니다.
    /// </summary>
    private void InitializeText()
    {
        labelTitleName.text = string.Empty;
        labelServantPotionDesc.text = string.Empty;

        // Title and description come from the text table by fixed keys in the current language.
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57033);
        labelServantPotionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(134);
    }
    /// <summary>
    /// 서번트 레벨업을 설정합니다.
    /// </summary>
    /// <param name="servantInfo">서번트 정보</param>
    public void SetEodUIServantLevelupPopup(ServantInfo servantInfo)
    {
        // Initialize runs first so servantMaxLevel is set before the progress methods compare
        // against it.
        Initialize();
        this.servantInfo = servantInfo;

        if (servantInfo != null)
        {
            SetServantName();
            SetServantLevel();

            SetProgressLabelValue();
            SetExpProgressBar();

            SetServantIcon();
            SetServantPotionSlot();
        }
    }
    /// <summary>
    /// 포션 경험치량을 임시 저장합니다.
    /// 포션수량이 0이 될 때 경험치 수치 초기화 시 사용합니다.
    /// </summary>
    /// <param name="value">임시 저장할 경험치량</param>
    public void SetPotionExpValue(int value)
    {
        originalPotionExpValue = value;
    }
    /// <summary>
    /// 닫기 버튼 - 버튼
    /// </summary>
    public void OnClickClose()
    {
        // Ignores the tap while several fingers are down.
        if (Input.touchCount > 1)
            return;

        // Leaves closing to the state manager instead of destroying the popup here.
        EodStateManager.Get.OutState();
    }
    /// <summary>
    /// 서번트 레벨업 팝업을 종료하고, EodUIServant의 ServantInfo를 null로 초기화합니다.
    /// </summary>
    public void OnClose()
    {
        // GetUIUnit is used to get the Servant UI so its selection can be cleared before this
        // popup is destroyed.
        EodUIServant eodUI = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
        if (eodUI != null)
            eodUI.OnToggleServantInfo(null);
        Destroy(gameObject);
    }
    /// <summary>
    /// 서번트 이름 설정
    /// </summary>
    private void SetServantName()
    {
        // If the servant row is missing, the name label keeps its previous text.
        var data = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.GeneralTypeCode);

        if (data != null)
        {
            labelServantName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.nameTextKey);
        }
    }
    /// <summary>
    /// 서번트 아이콘 설정
    /// </summary>
    private void SetServantIcon()
    {
        if (servantIcon == null)
        {
            // The first call instantiates the ServantIcon sub UI as a sibling of the placeholder.
            // Later calls only refresh the existing icon, always in Normal state with no parent
            // table.
            var icon = EodUIManager.Get.CreateSubUI("ServantIcon");

            if (icon == null)
                return;

            GameObject gameObj = NGUITools.AddChild(servantIconRoot.transform.parent.gameObject, icon);
            gameObj.transform.localPosition = servantIconRoot.transform.localPosition;
            gameObj.transform.localScale = servantIconRoot.transform.localScale;
            servantIconRoot.SetActive(false);

            servantIcon = gameObj.GetComponent<EodUIServantIcon>();
            servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal, null);
        }
        else
        {
            servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.Normal);
        }
    }
    /// <summary>
    /// 서번트의 현재 레벨을 설정합니다.
    /// </summary>
    private void SetServantLevel()
    {
        labelServantLevel.text = string.Format("LV.{0}", servantInfo.Level);
    }
    /// <summary>
    /// 서번트 레벨업 경험치 설정
    /// </summary>
    private void SetProgressLabelValue()
    {
        // needExperience is the absolute total at the start of this level, and
        // servantInfo.Experience is experience within the level. For example, 1,000 plus 250
        // against a 500 span shows "1,250 / 1,500".
        var data = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(servantInfo.Level);

        if (data != null)
        {
            // A missing table row leaves the label untouched. Levels at or past servantMaxLevel
            // show "Max".
            if (servantInfo.Level < servantMaxLevel)
            {
                labelProgressValue.text = string.Format("{0:#,##0} / {1:#,##0}", data.needExperience + servantInfo.Experience, data.needExperience + data.needExperienceToNextLevel);
            }
            else
            {
                labelProgressValue.text = "Max";
            }
        }
    }
    /// <summary>
    /// 서번트 레벨업 슬라이더 퍼센트 설정
    /// </summary>
    private void SetExpProgressBar()
    {
        var data = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(servantInfo.Level);

        if (data != null)
        {
            if (servantInfo.Level < servantMaxLevel)
            {
                // The bar shows within-level experience over the level span, so 250 of 500 gives
                // 0.5. The max level shows a full bar.
                progressBarLevel.value = (servantInfo.Experience) / data.needExperienceToNextLevel;
            }
            else
            {
                progressBarLevel.value = 1.0f;
            }
        }
    }
    /// <summary>
    /// 현재 서번트가 수용 가능한 수치와 커몬테이블에서 사용능한 포션 개수에 맞게 포션 슬롯을 설정합니다.
    /// </summary>
    private void SetServantPotionSlot()
    {
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // Collects every ServantExp item. Slot i gets the item whose grade equals i + 1, so slot 0
        // gets grade 1, and a missing grade hands that slot null.
        var list = EodGameDatascriptManager.Get.ItemTable.AllItems.FindAll(target => target.equipType == eEquipType.ServantExp);

        if (list == null)
            return;

        for (int i = 0; i < servantLevelupPopupInfos.Count; i++)
        {
            var data = list.Find(target => (int)target.grade == i + 1);
            servantLevelupPopupInfos[i].SetEodUIServantLevelupPopupPotionInfo(data, this);
        }
    }
    /// <summary>
    /// 사용 포션의 수치, 타입을 임시 ItemInfo에 선언하고, 코루틴을 시작합니다.
    /// </summary>
    /// <param name="itemInfo">사용할 아이템의 정보</param>
    public void SetUsedPotionCount(ItemInfo itemInfo)
    {
        // Replaces the remembered potion. The coroutine holds the request until the running
        // animation clears clickCheck.
        usedPotionItemInfo = itemInfo;
        StartCoroutine(WaitAnimation());
    }
    private IEnumerator WaitAnimation()
    {
        // Checks once per frame, so the request goes out the frame after the animation ends.
        while (EodUIServantLevelupPopupPotionInfo.clickCheck)
        {
            yield return null;
        }

        SendNetworkEnhanceServant();
    }
    /// <summary>
    /// 서번트 포션의 경험치 value값을 던져주고 프로그레스바 연출과 정보 변경을 코루틴으로 요청합니다.
    /// </summary>
    /// <param name="value">누적시킬 포션 경험치 수치</param>
    public void ThrowExpPotioinValue(int value, float duration)
    {
        StartCoroutine(ProgressBarAnimation(value, duration));
    }

    private IEnumerator ProgressBarAnimation(int potionExpValue, float duration)
    {
        // Set for the whole animation so WaitAnimation and the slots wait. It is cleared at the
        // end.
        EodUIServantLevelupPopupPotionInfo.clickCheck = true;
        EodStateManager.Get.SetStopState(duration);

        // With speed equal to 1 / duration, adding potionExpValue × deltaTime × speed each frame
        // totals about potionExpValue over the duration. For example, 0.5 seconds gives a speed of
        // 2.
        float speed = 1.0f / duration;
        // Requires StartPotionPress to have run, since temporaryServantInfo must already hold
        // absolute experience and the current level.
        var TempServantLevelData = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(temporaryServantInfo.Level);
        var result = temporaryServantInfo.Experience + potionExpValue;

        // Each frame adds experience. When the total passes the end of the current level
        // (needExperience plus span), the level goes up and the next row is loaded, at most one
        // level per frame.
        while (temporaryServantInfo.Experience < result)
        {
            temporaryServantInfo.Experience += potionExpValue * Time.deltaTime * speed;

            if (temporaryServantInfo.Experience > TempServantLevelData.needExperience + TempServantLevelData.needExperienceToNextLevel)
            {
                temporaryServantInfo.Level++;

                if (temporaryServantInfo.Level >= servantMaxLevel)
                {
                    // Leaves the loop on reaching the max level. The code after the loop sets the
                    // final labels.
                    break;
                }

                labelServantLevel.text = string.Format("LV.{0}", temporaryServantInfo.Level);
                TempServantLevelData = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(temporaryServantInfo.Level);
            }

            labelProgressValue.text = string.Format("{0:#,##0} / {1:#,##0}", temporaryServantInfo.Experience, TempServantLevelData.needExperience + TempServantLevelData.needExperienceToNextLevel);
            // The bar is measured from the start of the current level, so absolute 1,250 at a
            // level starting at 1,000 with a 500 span gives 0.5.
            progressBarLevel.value = (temporaryServantInfo.Experience - TempServantLevelData.needExperience) / TempServantLevelData.needExperienceToNextLevel;

            yield return null;
        }
        // Snaps to the exact target, removing any overshoot from the last frame step.
        temporaryServantInfo.Experience = result;
        usedPotionCount += accelerationConsumeValue;

        if (temporaryServantInfo.Level >= servantMaxLevel)
        {
            //서번트가 서번트 최대 레벨에 도달한 경우
            TempServantLevelData = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(temporaryServantInfo.Level);
            // Experience past the max level's start is turned into whole potions by integer
            // division and taken off the count. An overflow of 2,500 with a 1,000-experience
            // potion removes 2.
            int overflowExp = (int)result - TempServantLevelData.needExperience;

            usedPotionCount -= overflowExp / originalPotionExpValue;
            labelProgressValue.text = "Max";
            progressBarLevel.value = 1.0f;
            labelServantLevel.text = string.Format("LV.{0}", temporaryServantInfo.Level);
        }
        else
        {
            //서번트 레벨업 연출이 끝과 레벨값 보정
            labelProgressValue.text = string.Format("{0:#,##0} / {1:#,##0}", temporaryServantInfo.Experience, TempServantLevelData.needExperience + TempServantLevelData.needExperienceToNextLevel);
            progressBarLevel.value = (temporaryServantInfo.Experience - TempServantLevelData.needExperience) / TempServantLevelData.needExperienceToNextLevel;
        }

        // Clearing the flag releases any WaitAnimation coroutine waiting to send the request.
        EodUIServantLevelupPopupPotionInfo.clickCheck = false;
    }

    /// <summary>
    /// 포션 버튼 프레스 시작시 사용합니다.
    /// </summary>
    public void StartPotionPress()
    {
        // Created on the first press and reused on later presses.
        if (temporaryServantInfo == null)
            temporaryServantInfo = new ServantInfo();

        temporaryServantInfo.Level = servantInfo.Level;
        var experience = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(servantInfo.Level);
        // Converts within-level experience to the absolute total that ProgressBarAnimation
        // compares against. For example, 1,000 plus 250 gives 1,250.
        temporaryServantInfo.Experience = experience.needExperience + servantInfo.Experience;
    }


    #region NetworkSection
    /// <summary>
    /// 네트워크 요청
    /// </summary>
    private void SendNetworkEnhanceServant()
    {
        // The waiting UI stays until OnCompleteEnhanceServant removes it first thing.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        enhanceServantEvent = EodNetworkManager.Get.GetEventHandlerTest<EnhanceServantEvent>(Define.eProtocolCode.EnhanceServant);
        // The transfer callback fills the request, and the complete callback applies the server
        // result.
        enhanceServantEvent.OnTransfer = new NetworkEvent<Request, Response>.CallbackTransfer(OnTransferEnhanceServant);
        enhanceServantEvent.OnComplete = new NetworkEvent<Request, Response>.CallbackComplete(OnCompleteEnhanceServant);
        enhanceServantEvent.Transfer();
    }
    /// <summary>
    /// 네트워크 요청 전송
    /// </summary>
    /// <param name="request">전송 요청</param>
    private void OnTransferEnhanceServant(Request request)
    {
        var regAutoLongAccount = new CAutoLoginAccount();

        // Request fields are filled only when the auto-login account loads. Otherwise they are
        // sent as they were.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLongAccount) == true)
        {
            request.authenticationNumber = ulong.Parse(regAutoLongAccount.strAutoLoginNumber);

            var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.servantCode = servantInfo.GeneralTypeCode;

                request.usingExperienceItem = new Worth();
                request.usingExperienceItem.worthCode = (int)usedPotionItemInfo.GeneralTypeCode;
                // The amount is capped at the owned stock, so 7 counted with 5 owned sends 5.
                request.usingExperienceItem.amount = (usedPotionCount > usedPotionItemInfo.Count ? usedPotionItemInfo.Count : usedPotionCount);
            }
        }
    }
    /// <summary>
    /// 네트워크 응답
    /// </summary>
    /// <param name="result">request에 대한 response 반환값 체크하는 변수</param>
    /// <param name="response">네트워크 응답 정보</param>
    private void OnCompleteEnhanceServant(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // Only Success is handled. Any other result just ends with the waiting UI removed.
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if (response != null)
                {
                    if (response.servant != null)
                    {
                        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        var enhanceData = characterInfo.ServantRack.Find(servant => servant.GeneralTypeCode == response.servant.typeCode);
                        if (enhanceData != null)
                        {
                            // The level is compared before it is overwritten, so any reported gain
                            // marks the servant level-up quest completed.
                            if (response.servant.level > enhanceData.Level)
                                EodQuestManager.Get.SetState(eQuestKindType.ServantLevelUp, EodQuestEvent.eQuestState.Completed);

                            var responceExpTable = EodGameDatascriptManager.Get.ServantLevelExperienceTable.GetData(response.servant.level);
                            // Server values replace the local servant's. The refresh calls below
                            // read the popup's servantInfo rather than enhanceData.
                            enhanceData.Level = response.servant.level;
                            enhanceData.Experience = response.servant.experience;
                            enhanceData.EquipIndex = response.servant.equipSlotIndex;
                            enhanceData.eGrade = (PelveBex.EvilOfDarkness.TableEnum.eSummonGrade)response.servant.grade;
                            SetProgressLabelValue();
                            SetExpProgressBar();
                            SetServantLevel();

                            // For an equipped servant, the Servant UI recalculates battle power
                            // when it exists.
                            if (enhanceData.IsEquipCheck)
                            {
                                //전투력 갱신
                                var equipUi = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                                if (equipUi != null)
                                    equipUi.SetBattlePowerChanged(eCombatPowerChangeType.ServantPromotion);
                            }
                        }

                        // Stock drops by the amount the server reports as consumed. Slots holding
                        // that same ItemInfo instance then refresh their count and button.
                        var potionItem = characterInfo.Worthes.Find(item => (int)item.GeneralTypeCode == response.consumedExperienceItem.worthCode);
                        if (potionItem != null)
                        {
                            potionItem.Count -= response.consumedExperienceItem.amount;

                            foreach (var itm in servantLevelupPopupInfos)
                            {
                                if (itm.itemInfo == potionItem)
                                {
                                    itm.SetPotionCount();
                                    itm.SetButtonState();
                                }
                            }
                        }

                        // Counters reset only after a successful response that carries a servant.
                        // Otherwise they carry over to the next request.
                        usedPotionCount = 0;
                        accelerationConsumeValue = 1;
                    }
                }
                else
                {
                    // A null response returns before the break, with the waiting UI already
                    // removed.
                    return;
                }
                break;
        }
    }
    #endregion
}
