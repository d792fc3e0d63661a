/*
 * Runs a popup where the player picks one of the character's guardian stones and sends up to three
 * enhance requests to the server, with the first two free and the third charged in mining items.
 * Showing the popup calls Initialize, which resets the labels and counters, builds one slot per
 * owned guardian stone and reads the price of the paid attempt. Picking a slot stores the stone in
 * m_selectGuardianStone and refreshes every label from the game data tables. Each request goes
 * through SendNetworkEnhanceGuardianStone, and OnCompleteEnhanceGuardianStone applies the returned
 * level and advances the attempt counter. During continuous battle a coroutine instead picks the
 * lowest-level stone, sends two requests and closes the popup; otherwise Update closes it after a
 * delay once the attempts run out or a request fails.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Popup controller for enhancing guardian stones; it depends on SetTranscendanceStageGrade being
/// called before it is shown, because the success rate and the request's stage code both come from
/// the values stored there.
/// </summary>
public sealed class EodUIGuardianStoneUpgradePopup : EodUIBase
{
    public GameObject m_btnGuardianStoneUpgrade;
    public GameObject m_addUpgradeInfo;
    public UIGrid m_UIGrid;

    // text
    public UILabel m_labelMainTitle;
    public UILabel m_labelGuardianStoneUpgradeRate;
    public UILabel m_labelGuardianStoneSelectDesc;
    public UILabel m_labelGuardianStoneSubAbilityDesc;

    public UILabel m_labelSelectGuardianStoneUpgradeCount;
    public UILabel m_labelNowGuardianStoneUpgradeCount;
    public UILabel m_labelNextGuardianStoneUpgradeCount;

    public UILabel m_labelGuardianStoneUgradeCount;

    public UILabel m_labelLorvitorTalk;

    public UILabel m_labelBtnAddUpgradeOK;
    public UILabel m_labelBtnAddUpgradeCancel;

    public UILabel m_labelAddUpgradePrice;

    // image
    public UISprite m_ItemIcon;

    /// <summary>
    /// One entry per slot built by CreateInvenItemSlot; the selection, reset and auto-pick code all
    /// walk this list.
    /// </summary>
    public List<EodUIGuardianStoneUpgradeSlot> m_guardianStoneUpgradeSlot = new List<EodUIGuardianStoneUpgradeSlot>();

    /// <summary>
    /// The stone that every label, rate lookup and enhance request is built from; null until a slot
    /// is picked, and SetSelectGuardianStone does nothing while it is null.
    /// </summary>
    private ItemInfo m_selectGuardianStone;

    /// <summary>
    /// Enhance attempts finished this time the popup was shown, running from 0 to 3. Below 2 the
    /// attempt is free; at 2 the UI switches to the paid panel; at 3 the popup is closed.
    /// </summary>
    public int m_nowGuardianStoneUpgradeCount;

    /// <summary>
    /// Stage code copied into each enhance request as transcendenceStageCode.
    /// </summary>
    public int m_stageGeneralCode;    
    /// <summary>
    /// Stage grade compared with the stone's enhance level to choose the success-rate row.
    /// </summary>
    public int m_nowPalyStageGrade;

    /// <summary>
    /// Cost in mining items of the third, paid attempt; read from the default value table in
    /// SetGuardianStoneAddUpgradePrice and subtracted locally when the third attempt completes.
    /// </summary>
    public int m_addUpgradePrice;

    /// <summary>
    /// Seconds counted by Update since m_checkPopupDestroy was raised; the popup closes once this
    /// reaches m_popupDelayMaxTime, which Initialize sets to 2.
    /// </summary>
    public float m_popupDelayNowTime;
    public float m_popupDelayMaxTime;

    /// <summary>
    /// Set while an enhance request is outstanding so that repeated taps cannot send a second one;
    /// OnCompleteEnhanceGuardianStone clears it, and the cancel button sets it to block any later
    /// request.
    /// </summary>
    public bool m_checkUpgradeState;

    /// <summary>
    /// Raising this starts the delayed close that Update carries out.
    /// </summary>
    public bool m_checkPopupDestroy;

    /// <summary>
    /// Network handler for the enhance protocol; its callbacks are set again on every send.
    /// </summary>
    EnhanceGuardianStoneEvent enhanceGuardianStoneEvent = null;

    int m_nErrorCount = 0;

    /// <summary>
    /// Flags of the test auto-upgrade path; StartCroutineAutoUpgrade waits on the two numbered
    /// flags before it moves on.
    /// </summary>
    public bool m_checkTestAutoUpgradeStart;

    public bool m_checkTestAutoUpgrade1;
    public bool m_checkTestAutoUpgrade2;

    /// <summary>
    /// Set by OnPostTransferEnhanceGuardianStone after each enhance round trip;
    /// AutoUpgradeProcessor checks it every frame before it continues.
    /// </summary>
    private bool isProtocolComplete = false;
    /// <summary>
    /// Set when the server returns an enhance level different from the stone's local level.
    /// </summary>
    private bool isSucessUpgrade = false;

    /// <summary>
    /// Network handler for the combat power save request.
    /// </summary>
    SaveCombatPowerEvent saveCombatPowerEvent = null;

    void Awake()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// Carries out the delayed close. Example: after the third attempt the flag is raised with the
    /// timer at 0, so with a maximum of 2 the popup closes about two seconds later. Cancel sets the
    /// timer to 2 first, so the next frame already passes the check.
    /// </summary>
    void Update()
    {
        if (m_checkPopupDestroy == true)
        {
            m_popupDelayNowTime += Time.deltaTime;

            if (m_popupDelayNowTime >= m_popupDelayMaxTime)
            {
                // The flag and timer are cleared before closing so that this runs only once.
                m_checkPopupDestroy = false;
                m_popupDelayNowTime = 0;

                ClosePopup();
            }
        }
    }

    /// <summary>
    /// Every time the popup becomes visible it is fully reinitialized, so nothing from an earlier
    /// opening carries over apart from what the slot list keeps.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (true == visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Puts the popup into its starting state: no stone selected, upgrade button shown,
    /// paid-upgrade panel hidden, attempt count 0. It then builds the slots and prices the paid
    /// attempt. This order matters because the auto-upgrade coroutine started at the end reads the
    /// slot list that CreateInvenItemSlot has just filled.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        ActiveButtonGuardianStoneUpgrade(true);
        ActiveAddUpgradeInfo(false);

        m_nowGuardianStoneUpgradeCount = 0;
        m_popupDelayNowTime = 0.0f;
        m_popupDelayMaxTime = 2.0f;

        m_checkPopupDestroy = false;

        m_checkTestAutoUpgradeStart = true;

        m_checkTestAutoUpgrade1 = false;
        m_checkTestAutoUpgrade2 = false;

        m_selectGuardianStone = null;

        // Clears the icon so that no image from an earlier selection stays on screen while no
        // stone is selected.
        m_ItemIcon.atlas = null;
        m_ItemIcon.spriteName = string.Empty;

        // With the selection just set to null this changes nothing; the labels keep the defaults
        // written by InitializeText.
        SetSelectGuardianStone();
        SetGuardianStoneList();

        SetGuardianStoneAddUpgradePrice();

        m_nErrorCount = 0;

        isSucessUpgrade = false;

        // In continuous battle the stone is picked and enhanced with no player input.
        if (EodContinuousBattleManager.Get.IsContinuousBattle == true)
        {
            StartCoroutine(ProcessAutoUpgrade());
        }
    }

    /// <summary>
    /// Writes the defaults shown before a stone is picked: a 0 success rate and an attempt count of
    /// 0 out of 3. Both use the same localized format strings that the later refreshes use, so the
    /// layout does not change once a stone is picked.
    /// </summary>
    void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;

        m_labelGuardianStoneUpgradeRate.text = string.Empty;
        m_labelGuardianStoneSelectDesc.text = string.Empty;
        m_labelGuardianStoneSubAbilityDesc.text = string.Empty;

        m_labelSelectGuardianStoneUpgradeCount.text = string.Empty;
        m_labelNowGuardianStoneUpgradeCount.text = string.Empty;
        m_labelNextGuardianStoneUpgradeCount.text = string.Empty;

        m_labelGuardianStoneUgradeCount.text = string.Empty;

        m_labelBtnAddUpgradeOK.text = string.Empty;
        m_labelBtnAddUpgradeCancel.text = string.Empty;

        m_labelAddUpgradePrice.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21170);

        m_labelGuardianStoneUpgradeRate.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21171), 0);

        // 현재 횟수
        m_labelGuardianStoneUgradeCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21172), 0, 3);

        // 강화석을 선택하세요.
        m_labelGuardianStoneSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(149);
        m_labelLorvitorTalk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(273);
        m_labelBtnAddUpgradeOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21080);
        m_labelBtnAddUpgradeCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
        m_labelAddUpgradePrice.text = string.Empty;
    }

    /// <summary>
    /// Shows or hides the free enhance button; it is hidden once two attempts are done.
    /// </summary>
    public void ActiveButtonGuardianStoneUpgrade(bool bCheck)
    {
        NGUITools.SetActive(m_btnGuardianStoneUpgrade, bCheck);
    }

    /// <summary>
    /// Shows or hides the panel for the paid third attempt, which holds the price and the OK and
    /// cancel buttons.
    /// </summary>
    public void ActiveAddUpgradeInfo(bool bCheck)
    {
        NGUITools.SetActive(m_addUpgradeInfo, bCheck);
    }

    /// <summary>
    /// Clears the highlight on every slot; despite the name it only ever deactivates.
    /// </summary>
    public void ActiveAllSlotSelectObject()
    {
        foreach (EodUIGuardianStoneUpgradeSlot iter in m_guardianStoneUpgradeSlot)
        {
            iter.ActiveSelectObject(false);
        }
    }

    /// <summary>
    /// Has each slot refresh its own item display, so that levels changed by a completed enhance
    /// show up in the list.
    /// </summary>
    public void ResetGuardianStoneSlot()
    {
        if (m_guardianStoneUpgradeSlot.Count > 0)
        {
            foreach (EodUIGuardianStoneUpgradeSlot iter in m_guardianStoneUpgradeSlot)
            {
                iter.SetItemCountInfo();
            }
        }
    }

    /// <summary>
    /// Refreshes every label from the current selection: attempt count, "+N" level, success rate,
    /// then name, icon and both descriptions. The last four are skipped if the item table has no
    /// row for the stone's GeneralTypeCode, so they keep their earlier text.
    /// </summary>
    public void SetSelectGuardianStone()
    {
        if (m_selectGuardianStone != null)
        {
            SetGuardianStoneUpgradeState();
            SetSelectGuardianStoneUpgradeState();
            SetSelectGuardianStoneUgradeRate();

            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_selectGuardianStone.GeneralTypeCode);

            if (itemData != null)
            {
                SetGuarianStoneName(itemData);
                SetSkillImage(itemData);
                SetSkillAbilityDesc(itemData);
                SetSkillSubAbilityDesc();
            }
            else
            {

            }
        }
        else
        {

        }
    }

    public void SetSkillAbilityDesc(Item itemData)
    {
        m_labelGuardianStoneSelectDesc.text = GetGuardianStoneBaseDesc(itemData);
    }

    public void SetSkillSubAbilityDesc()
    {
        m_labelGuardianStoneSubAbilityDesc.text = GetGuardianStonePreconditionDesc();
    }

    /// <summary>
    /// The second argument is the fixed cap of three attempts. Example: after one attempt the
    /// format gets 1 and 3.
    /// </summary>
    public void SetGuardianStoneUpgradeState()
    {
        m_labelGuardianStoneUgradeCount.text = string.Empty;
        m_labelGuardianStoneUgradeCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21172), m_nowGuardianStoneUpgradeCount, 3);
    }

    /// <summary>
    /// Shows "+N" only for stones already enhanced. Example: level 2 gives "+2", level 0 leaves the
    /// label empty. Needs a non-null selection.
    /// </summary>
    public void SetSelectGuardianStoneUpgradeState()
    {
        m_labelSelectGuardianStoneUpgradeCount.text = string.Empty;

        if ((int)m_selectGuardianStone.EnhanceLevel > 0)
        {
            m_labelSelectGuardianStoneUpgradeCount.text = string.Format("+{0}", m_selectGuardianStone.EnhanceLevel);
        }
    }

    /// <summary>
    /// The rate depends on both the stone level and m_nowPalyStageGrade, so it is only correct once
    /// SetTranscendanceStageGrade has run.
    /// </summary>
    public void SetSelectGuardianStoneUgradeRate()
    {
        m_labelGuardianStoneUpgradeRate.text = string.Empty;

        m_labelGuardianStoneUpgradeRate.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21171), GetGuardianStoneUpgradeRateValue((int)m_selectGuardianStone.EnhanceLevel, m_nowPalyStageGrade));
    }

    public void SetGuardianStoneList()
    {
        CreateInvenItemSlot();
    }

    /// <summary>
    /// Reads the price of the paid attempt and colours it white when the character has enough
    /// mining items and red when not. The colour is set only here, during Initialize. If the table
    /// row is missing, m_addUpgradePrice keeps its previous value.
    /// </summary>
    public void SetGuardianStoneAddUpgradePrice()
    {
        DefaultValue value = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000017);

        if (value != null)
        {
            m_addUpgradePrice = (int)value.value;

            m_labelAddUpgradePrice.text = m_addUpgradePrice.ToString();

            CharacterInfo characterInfo  = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                if (characterInfo.GetWorthesItemCount(eEquipType.eET_MINING_ITEM) >= value.value)
                {
                    m_labelAddUpgradePrice.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.eTC_WHITE);
                }
                else
                {
                    m_labelAddUpgradePrice.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.eTC_RED);
                }
            }
            else
            {

            }            
        }
    }

    /// <summary>
    /// Title text comes from the item's localized name key.
    /// </summary>
    void SetGuarianStoneName(Item itemData)
    {
        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
    }

    /// <summary>
    /// Looks up the icon's atlas and sprite through the image table; if there is no row, the icon
    /// stays cleared.
    /// </summary>
    void SetSkillImage(Item itemData)
    {
        Image resultImageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

        if (resultImageData != null)
        {
            SetItemImage(resultImageData.atlasName, resultImageData.fileName);
        }
        else
        {

        }
    }

    void SetItemImage(string filePath, string fileName)
    {
        m_ItemIcon.atlas = EodUIBase.GetAtlas(filePath);
        m_ItemIcon.spriteName = fileName;
    }

    /// <summary>
    /// Must run before the popup is shown: the grade drives the success-rate lookup and the code is
    /// sent with every enhance request.
    /// </summary>
    public void SetTranscendanceStageGrade(int stageGrade, int stageGeneralCode)
    {
        m_nowPalyStageGrade = stageGrade;
        m_stageGeneralCode = stageGeneralCode;
    }

    /// <summary>
    /// Test path that selects the lowest-enhanced stone and runs two paid-panel confirmations. The
    /// first slot seeds both min and select, and because the comparison is &gt;=, a tie moves the
    /// choice to the later slot. Example: levels 2, 1, 1 select the third slot.
    /// </summary>
    public void SetTestAutoGuardianStonUpgrade()
    {
        if (m_guardianStoneUpgradeSlot.Count > 0)
        {
            int select = 0;
            int min = 0;

            bool check = true;

            foreach (EodUIGuardianStoneUpgradeSlot iter in m_guardianStoneUpgradeSlot)
            {
                if (check == true)
                {
                    check = false;
                    select = iter.m_itemInfo.EnhanceLevel;
                    min = iter.m_itemInfo.EnhanceLevel;
                }
                else
                {
                    select = iter.m_itemInfo.EnhanceLevel;
                }

                if (min >= select)
                {
                    min = select;
                    m_selectGuardianStone = iter.m_itemInfo;
                }
            }

            if (m_selectGuardianStone != null)
            {
                OnClickSelectGuardianStone(m_selectGuardianStone);

                // Started by name, so the string must match the coroutine's method name exactly.
                StartCoroutine("StartCroutineAutoUpgrade");
            }
        }
    }

    /// <summary>
    /// Confirms twice in a row. After each confirm it waits a frame at a time until its flag is
    /// cleared, so the second request never starts while the first is still pending.
    /// </summary>
    IEnumerator StartCroutineAutoUpgrade()
    {
        m_checkTestAutoUpgrade1 = true;

        OnClickAddUpgradeOK();

        while (m_checkTestAutoUpgrade1 == true)
        {
            yield return false;
        }

        m_checkTestAutoUpgrade1 = false;

        m_checkTestAutoUpgrade2 = true;

        OnClickAddUpgradeOK();

        while (m_checkTestAutoUpgrade2 == true)
        {
            yield return false;
        }

        m_checkTestAutoUpgrade2 = false;

        yield return true;
    }

    /// <summary>
    /// Builds one slot per guardian stone of the selected character. The sub-UI named
    /// "GuardianStoneUpgradeSlot" serves as a template, and NGUITools.AddChild adds a copy of it
    /// under the grid for each stone. If the template cannot be created, no slots are built.
    /// </summary>
    public void CreateInvenItemSlot()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            GameObject _item = EodUIManager.Get.CreateSubUI("GuardianStoneUpgradeSlot");
            if (_item == null)
            {
                return;
            }
            var _guardianStoneInfo = characterInfo.GetGuardianStoneListByType(eEquipType.eET_GUARDIANSTONE);

            for (int index = 0; index < _guardianStoneInfo.Count; ++index) // 루프횟수는 데이터 갯수 만큼
            {
                GameObject item = NGUITools.AddChild(m_UIGrid.gameObject, _item);
                var component = item.GetComponent<EodUIGuardianStoneUpgradeSlot>();
                component.SetEodUIGuardianStoneUpgradeSlot(this, _guardianStoneInfo[index]);
                // The copy's transform is reset so the grid alone decides where it sits.
                component.transform.localPosition = Vector3.zero;
                component.transform.localRotation = Quaternion.identity;
                component.transform.localScale = Vector3.one;

                m_guardianStoneUpgradeSlot.Add(component);
            }
            
            // Makes the grid lay its children out again now that new ones have been added.
            m_UIGrid.repositionNow = true;
        }
        else
        {

        }
    }

    /// <summary>
    /// Runs AutoUpgradeProcessor alongside this coroutine and checks the continuous battle flag
    /// every frame; as soon as the flag turns false, the processor is stopped, even in the middle
    /// of a wait.
    /// </summary>
    IEnumerator ProcessAutoUpgrade()
    {
        IEnumerator processor = AutoUpgradeProcessor();
        StartCoroutine(processor);

        while (EodContinuousBattleManager.Get.IsContinuousBattle == true)
        {
            yield return null;
        }

        if (EodContinuousBattleManager.Get.IsContinuousBattle == false)
        {
            StopCoroutine(processor);
            yield break;
        }
    }

    /// <summary>
    /// Automatic enhance used during continuous battle. It picks a stone, then sends exactly two
    /// requests spaced by waits and closes the popup. Two requests stay inside the free attempts
    /// counted by CheckAddUpgradePrice. The requests go straight to
    /// SendNetworkEnhanceGuardianStone, without the attempt cap, price check or m_checkUpgradeState
    /// guard used by the buttons.
    /// </summary>
    IEnumerator AutoUpgradeProcessor()
    {
        EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.GuardianStoneUpgrade);
        ActiveAllSlotSelectObject();

        // A stored setting of 0 means take the lowest-level stone of all; any other value prefers
        // stones that are equipped.
        int settingValue = EodRegistManager.Get.LoadReg_Int(EodRegistManager.ERegID.eTranscendenceContinueBattleSetting);

        if (settingValue == 0)
        {
            // OrderBy is a stable sort, so among stones of equal level the first one in slot order
            // wins; an empty list gives null.
            var lowLevelStone = m_guardianStoneUpgradeSlot.OrderBy(target => target.m_itemInfo.EnhanceLevel).Skip(0).FirstOrDefault();
            // Unity's bool conversion of an Object is false for null or for a destroyed slot.
            if (lowLevelStone)
            {
                lowLevelStone.ActiveSelectObject(true);
                OnClickSelectGuardianStone(lowLevelStone.m_itemInfo);
            }
        }
        else
        {
            // Falls back to all stones when none is equipped.
            var equippedGuardianStones = m_guardianStoneUpgradeSlot.FindAll(target => target.m_itemInfo.IsEquipCheck == true);
            EodUIGuardianStoneUpgradeSlot lowLevelStone = null;

            if (equippedGuardianStones != null && equippedGuardianStones.Count > 0)
            {
                lowLevelStone = equippedGuardianStones.OrderBy(target => target.m_itemInfo.EnhanceLevel).Skip(0).FirstOrDefault();
            }
            else
            {
                lowLevelStone = m_guardianStoneUpgradeSlot.OrderBy(target => target.m_itemInfo.EnhanceLevel).Skip(0).FirstOrDefault();
            }

            if (lowLevelStone)
            {
                lowLevelStone.ActiveSelectObject(true);
                // Goes through the tap handler, so the selection is skipped if more than one
                // finger is touching the screen at that moment.
                OnClickSelectGuardianStone(lowLevelStone.m_itemInfo);
            }
        }

        yield return new WaitForSeconds(1.0f);

        isProtocolComplete = false;

        // The flag is cleared again inside the send; waiting on it lets the coroutine continue
        // only after the post-transfer callback, which comes after the response has been
        // processed.
        SendNetworkEnhanceGuardianStone();

        while (isProtocolComplete == false)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);

        isProtocolComplete = false;

        SendNetworkEnhanceGuardianStone();

        while (isProtocolComplete == false)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);
        // Closes the popup in the same two steps as ClosePopup.
        EodSceneManager.Get.CurrentScene.SetCheckGuardianStoneUpgrade(true);
        EodUIManager.Get.RemoveUI("GuardianStoneUpgradePopup");
    }

    /// <summary>
    /// Maps the gap between stage and stone level to a success rate from the upgrade table. The gap
    /// is (stage - 1) - level; for example stage 5 with a level-2 stone gives 2. Non-negative gaps
    /// matching steps Zero to Four are looked up directly, and any other non-negative gap uses the
    /// Four row. Negative gaps matching Minus1 to Minus4 are looked up directly, and others use the
    /// Default row. A missing row gives 0.
    /// </summary>
    public float GetGuardianStoneUpgradeRateValue(int nGuardianStoneLv, int nNowStage)
    {
        float rateValue = 0.0f;
        int differenceStep = 0;
        int resultStep = (int)eGDStoneUpgradeStepType.Four;

        // A positive gap means the stone is behind the stage, a negative one that it is ahead.
        differenceStep = (nNowStage - 1) - nGuardianStoneLv;

        if (differenceStep >= 0)
        {
            switch (differenceStep)
            {
                case (int)eGDStoneUpgradeStepType.Zero:  // 1스테이지 낮은 강화석
                case (int)eGDStoneUpgradeStepType.One:   // 2스테이지 낮은 강화석
                case (int)eGDStoneUpgradeStepType.Two:   // 3스테이지 낮은 강화석
                case (int)eGDStoneUpgradeStepType.Three: // 4스테이지 낮은 강화석
                case (int)eGDStoneUpgradeStepType.Four:
                {
                    GDStoneUpgrade stoneUpgradeData = EodGameDatascriptManager.Get.GDStoneUpgradeTable.GetByDifferenceStepMin(differenceStep);

                    if (stoneUpgradeData != null)
                    {
                        rateValue = stoneUpgradeData.upgradeRate;
                    }
                    else
                    {
                        rateValue = 0.0f;
                    }
                }
                break;
                default:
                {
                    // Gaps past the last listed step share the Four row.
                    resultStep = (int)eGDStoneUpgradeStepType.Four;

                    GDStoneUpgrade stoneUpgradeData = EodGameDatascriptManager.Get.GDStoneUpgradeTable.GetByDifferenceStepMin(resultStep);

                    if (stoneUpgradeData != null)
                    {
                        rateValue = stoneUpgradeData.upgradeRate;
                    }
                    else
                    {
                        rateValue = 0.0f;
                    }
                }
                break;
            }
        }
        else
        {
            switch (differenceStep)
            {
                case (int)eGDStoneUpgradeStepType.Minus1: // 1스테이지 높은 강화석
                case (int)eGDStoneUpgradeStepType.Minus2: // 2스테이지 높은 강화석
                case (int)eGDStoneUpgradeStepType.Minus3: // 3스테이지 높은 강화석
                case (int)eGDStoneUpgradeStepType.Minus4: // 4스테이지 높은 강화석
                    {
                        GDStoneUpgrade stoneUpgradeData = EodGameDatascriptManager.Get.GDStoneUpgradeTable.GetByDifferenceStepMin(differenceStep);

                        if (stoneUpgradeData != null)
                        {
                            rateValue = stoneUpgradeData.upgradeRate;
                        }
                        else
                        {
                            rateValue = 0.0f;
                        }
                    }
                    break;
 
                default:
                    {
                        // The gap is overwritten so the lookup uses the Default row.
                        differenceStep = (int)eGDStoneUpgradeStepType.Default;

                        GDStoneUpgrade stoneUpgradeData = EodGameDatascriptManager.Get.GDStoneUpgradeTable.GetByDifferenceStepMin(differenceStep);

                        if (stoneUpgradeData != null)
                        {
                            rateValue = stoneUpgradeData.upgradeRate;
                        }
                        else
                        {
                            rateValue = 0.0f;
                        }
                    }
                    break;
            }
        }
        return rateValue;
    }

    /// <summary>
    /// Builds the main ability text of the selected stone. The first switch works out the values:
    /// the invoke rate grows by levelPerBaseInvokeRate per enhance level, and most types add
    /// levelPerBaseAbility per level to baseAbility, capped by limitBaseAbility. The second switch
    /// passes them to the item's localized format string in the order that type's text expects.
    /// Types not listed in a switch give an empty description, and a text whose placeholders need
    /// more arguments than are passed makes string.Format throw.
    /// </summary>
    string GetGuardianStoneBaseDesc(Item itemData)
    {
        string resultDesc = string.Empty;
        GuardianStone guardianStoneData = EodGameDatascriptManager.Get.GuardianStoneTable.GetData((int)m_selectGuardianStone.GeneralTypeCode);
        if (guardianStoneData == null)
        {
            return resultDesc;
        }

        float resultBaseAbility = 0.0f;
        float resultOtherParam1 = 0.0f;
        float resultOtherParam2 = 0.0f;

        float resultLimiteBaseAbility = 0.0f;
        float resultBaseAbilityInvokeRate = 0.0f;
        float resultRate = 0.0f;

        resultLimiteBaseAbility = guardianStoneData.limitBaseAbility;
        // Example: base invoke rate 10, 2 per level, level 3 gives 16.
        resultBaseAbilityInvokeRate = guardianStoneData.baseAbilityInvokeRate + (guardianStoneData.levelPerBaseInvokeRate * m_selectGuardianStone.EnhanceLevel);

        switch ((eGuardianStoneType)guardianStoneData.abilityType)
        {
            case eGuardianStoneType.ShieldPerHpRate:     // X 초 동안 최대 HP의 Y%의 실드 발생
            case eGuardianStoneType.DamagePerHit:        // 평타 공격 시 Y% 만큼 추가 데미지를 입힌다 -> 이름 변경
            case eGuardianStoneType.DamageRegist:        // 모든 데미지 Y% 증감(감소) -> 이름 변경
            case eGuardianStoneType.DamageReflect:       // 모든 데미지 Y%를 반사 -> 이름 변경
            case eGuardianStoneType.AttackSpeedPerHit:   // 평타 명중 시 X 초 동안 Y% 만큼 공격속도 증가.+ Z만큼의 데미지 추가 적용 -> 이름 변경
            case eGuardianStoneType.DamageToPoisoneEnemy: // 중독 상태의 적을 공격할 경우 X%의 데미지를 추가하는 강화석 -> 이름 변경
                {
                    // Example: base 5, 1.5 per level, level 4 gives 11, which a limit of 10 cuts
                    // to 10.
                    resultBaseAbility = guardianStoneData.baseAbility + (guardianStoneData.levelPerBaseAbility * m_selectGuardianStone.EnhanceLevel);
                    resultBaseAbility = GetLimiteValue(resultBaseAbility, resultLimiteBaseAbility);

                    resultRate = resultBaseAbility;
                }
                break;
            case eGuardianStoneType.HpRatePercentPerSec: // 초당 체력 회복을 최대 대비 Y% 회복하는 강화석 -> 이름 변경
                {
                    resultBaseAbility = guardianStoneData.baseAbility + (guardianStoneData.levelPerBaseAbility * m_selectGuardianStone.EnhanceLevel);
                    resultBaseAbility = GetLimiteValue(resultBaseAbility, resultLimiteBaseAbility);

                    resultRate = resultBaseAbility;
                }
                break;
            case eGuardianStoneType.BombbitPerRandomSummon: // 캐릭터를 일정 확률로 외계인으로 변신시키는 강화석 -> 이름 변경
                {
                    // This type reads a low and a high damage percent from the Bombbit table by
                    // enhance level instead of using the base ability.
                    resultRate = EodGameDatascriptManager.Get.BombbitTable.GetLowDamagePercent(m_selectGuardianStone.EnhanceLevel);
                    resultOtherParam1 = EodGameDatascriptManager.Get.BombbitTable.GetMaxDamagePercent(m_selectGuardianStone.EnhanceLevel);
                }
                break;
            case eGuardianStoneType.DivineLightToSilence: // ? % 확률로 조건 발동 시 신성유물을 충전
            case eGuardianStoneType.DiedToLifeRateAdd:    // 사망시 일정확률로 부활, 로 변경 -> 이름 변경 -> 사망 시 ? % 확률로 부활, 로 강화석 명칭 변경
                {
                    resultBaseAbility = guardianStoneData.baseAbility + (guardianStoneData.levelPerBaseAbility * m_selectGuardianStone.EnhanceLevel);
                    resultBaseAbility = GetLimiteValue(resultBaseAbility, resultLimiteBaseAbility);

                    resultRate = resultBaseAbility;
                }
                break;
            case eGuardianStoneType.DiedToStalthAndlLifeAdd: // 사망시 X초간 Y% HP, MP값으로 부활, 로 변경 -> 이름 변경
                {
                    resultBaseAbility = guardianStoneData.baseAbility + (guardianStoneData.levelPerBaseAbility * m_selectGuardianStone.EnhanceLevel);
                    resultBaseAbility = GetLimiteValue(resultBaseAbility, resultLimiteBaseAbility);

                    resultRate = resultBaseAbility;
                }
                break;
            case eGuardianStoneType.AttackPerStaminaRate: // 기력 회복 일정 %후에 평타 공격 시 X초 동안 주던 데미지의 Y%만큼 추가 적용 -> 이름 변경
                {
                    resultBaseAbility = guardianStoneData.baseAbility + (guardianStoneData.levelPerBaseAbility);
                    resultBaseAbility = GetLimiteValue(resultBaseAbility, resultLimiteBaseAbility);

                    resultRate = resultBaseAbility;

                    // The per-level change in param2 may be negative. A total below -100 is reset
                    // to 0 before it is added to param1. Example: param1 50, param2 -30: level 3
                    // gives 50 - 90 = -40, and level 4 gives -120, reset to 0, so 50.
                    float resultENhance = guardianStoneData.param2 * m_selectGuardianStone.EnhanceLevel;

                    if (resultENhance < (-100))
                    {
                        resultENhance = 0;
                    }

                    resultOtherParam2 = guardianStoneData.param1 + resultENhance;
                }
                break;
        }

        // The format string comes from the item's description key; the argument order in each case
        // below must match that text's placeholders.
        string resultFormatDec = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.descriptionTextCode);

        switch ((eGuardianStoneType)guardianStoneData.abilityType)
        {
            case eGuardianStoneType.ShieldPerHpRate:     // X 초 동안 최대 HP의 Y%의 실드 발생
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.baseDuration, resultRate);
                }
                break;
            case eGuardianStoneType.DamagePerHit:        // 평타 공격 시 Y% 만큼 추가 데미지를 입힌다 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultRate);
                }
                break;
            case eGuardianStoneType.DamageRegist:        // 모든 데미지 Y% 증감(감소) -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultRate);
                }
                break;
            case eGuardianStoneType.DamageReflect:       // 모든 데미지 Y%를 반사 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultRate);
                }
                break;
            case eGuardianStoneType.AttackSpeedPerHit:    // 평타 명중 시 X 초 동안 Y% 만큼 공격속도 증가.+ Z만큼의 데미지 추가 적용 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate, guardianStoneData.baseDuration, resultRate, guardianStoneData.param2);
                }
                break;
            case eGuardianStoneType.DamageToPoisoneEnemy: // 중독 상태의 적을 공격할 경우 X%의 데미지를 추가하는 강화석 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultRate);
                }
                break;
            case eGuardianStoneType.HpRatePercentPerSec: // 초당 체력 회복을 최대 대비 Y% 회복하는 강화석 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultRate);
                }
                break;
            case eGuardianStoneType.DivineLightToSilence: // ? % 확률로 조건 발동 시 신성유물을 충전
                {
                    resultDesc = string.Format(resultFormatDec, resultRate, guardianStoneData.param4);
                }
                break;
            case eGuardianStoneType.BombbitPerRandomSummon: // 캐릭터를 일정 확률로 외계인으로 변신시키는 강화석 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param1, resultRate, resultOtherParam1);
                }
                break;
            case eGuardianStoneType.DiedToLifeRateAdd: // 사망시 일정확률로 부활, 로 변경 -> 이름 변경 -> 사망 시 ? % 확률로 부활, 로 강화석 명칭 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param3, guardianStoneData.baseDuration, resultRate, guardianStoneData.param1);
                }
                break;
            case eGuardianStoneType.DiedToStalthAndlLifeAdd: // 사망시 X초간 Y% HP, MP값으로 부활, 로 변경 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.baseDuration, resultRate, guardianStoneData.param1);
                }
                break;
            case eGuardianStoneType.AttackPerStaminaRate: // 기력 회복 일정 %후에 평타 공격 시 X초 동안 주던 데미지의 Y%만큼 추가 적용 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultOtherParam2, guardianStoneData.baseDuration, resultRate, guardianStoneData.param4, guardianStoneData.param5, guardianStoneData.param3);
                }
                break;
        }

        return resultDesc;
    }

    /// <summary>
    /// A limit of exactly 0 means no cap; any other limit caps the value from above. Example: value
    /// 11 with limit 0 stays 11, and with limit 10 becomes 10.
    /// </summary>
    float GetLimiteValue(float fValue, float fLimite)
    {
        if (fLimite == 0)
        {
            return fValue;
        }

        return Mathf.Min(fValue, fLimite);
    }

    /// <summary>
    /// Builds the text of the stone's precondition ability. Unlike the base description, these
    /// values are taken from the table as they are and do not grow with enhance level. Types not
    /// listed give an empty string.
    /// </summary>
    string GetGuardianStonePreconditionDesc()
    {
        string resultDesc = string.Empty;
        GuardianStone guardianStoneData = EodGameDatascriptManager.Get.GuardianStoneTable.GetData((int)m_selectGuardianStone.GeneralTypeCode);
        if (guardianStoneData == null)
        {
            return resultDesc;
        }

        float resultBaseAbility = 0.0f;

        float resultBaseAbilityInvokeRate = 0.0f;

        resultBaseAbilityInvokeRate = guardianStoneData.preconditionAbilityInvokeRate;

        resultBaseAbility = guardianStoneData.preconditionAbility;

        string resultFormatDec = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(guardianStoneData.preconditionDextCode);

        switch ((eGuardianStoneType)guardianStoneData.preconditionAbilityType)
        {
            case eGuardianStoneType.CollTimeResetPerEnemyKill:  // X% 확률로 적을 처치 시 스킬 쿨타임을 Y초 감소 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate);
                }
                break;
            case eGuardianStoneType.DivineForcePercent:  // X% 신성력 증가 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.UnbeatablePerHpCheckRate: // HP가 Y % 이하 상태가 될 경우 X초 동안 Z% 확률로 발동 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param2, resultBaseAbilityInvokeRate, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.ProvokePerCriticalHit:  // 크리티칼 발생시 X%의 확률로 Y 발동 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.CoolTimeRegistPerCriticalHit: // 크리티컬 발생 시 X만큼의 Y%를 재생성 -> 이름 변경 -> 스킬쿨타임을 Y% 재생성
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbility, guardianStoneData.param2);
                }
                break;
            case eGuardianStoneType.PoisonPerHit: // ?의 확률로 ?초간, ?초 간격으로 타격 횟수에 비례해 ?%의 피해를 주는 중독상태로 만들고 ?% 확률로 중독 강화석 무효화
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate, resultBaseAbility, guardianStoneData.param1, guardianStoneData.param2);
                }
                break;
            case eGuardianStoneType.NotDamageToShieldPerHpRate: // 실드 상태일 때 Y% 만큼의 X%의 대미지는 입지 않음 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param2, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.DivineLightPerRandomAttack: // X% 확률로 ... 타격시 신성조각 능력치  Y% 감소 (강화석을 착용하고 몹을 타격할 때 낮은 확률로 범위 타격을 하며 동시에 신성조각 감소) -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param2);
                }
                break;
            case eGuardianStoneType.BombbitPerCriticalHit: // ?% 확률로 크리티컬 발생 시 랭커 : 데미지 Y % 증가, 외계인 X가 Y % 높은 확률로 등장 WARNING!!! 부적절 문구 사용에 주의해주세요. (크리티컬 발생 시 ? % 높은 확률로 외계인 강화석 작동) -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.DamagePecentPerEnemyHpLow: // 적의 HP가 Y 변수 이하 일때 X% 추가 대미지 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param2, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.DamagePecentPerEnemyHpOver: // 적의 HP가 Y 변수 이상 일때 X% 추가 대미지 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, guardianStoneData.param2, resultBaseAbility);
                }
                break;
            case eGuardianStoneType.HpRateAddPerCriticlaHit: // x% 확률로 크리티컬 공격시 ?의 최대 체력 Y% 회복 -> 이름 변경
                {
                    resultDesc = string.Format(resultFormatDec, resultBaseAbilityInvokeRate, resultBaseAbility);
                }
                break;
        }

        return resultDesc;
    }

    /// <summary>
    /// The first two attempts, at counts 0 and 1, are always allowed. From count 2 on, the
    /// character must hold at least m_addUpgradePrice mining items, which requires
    /// SetGuardianStoneAddUpgradePrice to have run. With no character data the check fails.
    /// </summary>
    public bool CheckAddUpgradePrice()
    {
        bool bCheck = false;

        if (m_nowGuardianStoneUpgradeCount < 2)
        {
            bCheck = true;
        }
        else
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                if (characterInfo.GetWorthesItemCount(eEquipType.eET_MINING_ITEM) >= m_addUpgradePrice)
                {
                    bCheck = true;
                }
                else
                {
                    bCheck = false;
                }
            }
            else
            {

            }
        }

        return bCheck;
    }

    public void OnClose()
    {
        // Taps made with more than one finger are ignored here and in the other tap handlers.
        if (Input.touchCount > 1)
            return;

        ClosePopup();
    }

    /// <summary>
    /// Tells the current scene the upgrade step is finished, then removes the popup by its UI name;
    /// the auto path and the delayed close both end here.
    /// </summary>
    public void ClosePopup()
    {
        EodSceneManager.Get.CurrentScene.SetCheckGuardianStoneUpgrade(true);
        EodUIManager.Get.RemoveUI("GuardianStoneUpgradePopup");
    }

    /// <summary>
    /// Free enhance button. It sends one request if fewer than three attempts are done, the price
    /// check passes, a stone is selected and no request is pending. When any of these fails,
    /// nothing happens and no message is shown.
    /// </summary>
    public void OnClickGuardianStoneUpgrade()
    {
        if (Input.touchCount > 1)
            return;
        if (m_nowGuardianStoneUpgradeCount >= 3)
        {
            return;
        }

        if (CheckAddUpgradePrice() == true)
        {
            if (m_selectGuardianStone != null)
            {
                if (m_checkUpgradeState == false)
                {
                    m_checkUpgradeState = true;

                    SendNetworkEnhanceGuardianStone();
                }
                else
                {

                }
                
            }
            else
            {

            }
        }
        else
        {
            // 돈 없음
        }
    }
    /// <summary>
    /// Stores the tapped stone and refreshes every label; slots and the auto path both call this.
    /// </summary>
    public void OnClickSelectGuardianStone(ItemInfo pItemInfo)
    {
        if (Input.touchCount > 1)
            return;
        m_selectGuardianStone = pItemInfo;

        if (m_selectGuardianStone != null)
        {
            SetSelectGuardianStone();
        }
        else
        {

        }
    }

    /// <summary>
    /// Confirm button of the paid panel; it applies the same checks as the free button, and from
    /// the third attempt on CheckAddUpgradePrice requires the mining items.
    /// </summary>
    public void OnClickAddUpgradeOK()
    {
        if (Input.touchCount > 1)
            return;
        if (m_nowGuardianStoneUpgradeCount >= 3)
        {
            return;
        }

        if (CheckAddUpgradePrice() == true)
        {
            if (m_selectGuardianStone != null)
            {
                if (m_checkUpgradeState == false)
                {
                    m_checkUpgradeState = true;

                    SendNetworkEnhanceGuardianStone();
                }
                else
                {

                }

            }
            else
            {

            }
        }
        else
        {
            // 돈 없음
        }
    }

    /// <summary>
    /// Blocks any further request and starts the close with the timer already at 2, so given the
    /// maximum of 2 set in Initialize the popup closes on the next Update.
    /// </summary>
    public void OnClickAddUpgradeCancel()
    {
        if (Input.touchCount > 1)
            return;
        m_checkUpgradeState = true;
        m_checkPopupDestroy = true;
        m_popupDelayNowTime = 2.0f;
    }

    /// <summary>
    /// Sends one enhance request. The completion flag is reset first so a waiter sees only this
    /// round trip. A waiting UI covers the screen until the completion callback removes it, and the
    /// callbacks are wired before Transfer so none of them is missed.
    /// </summary>
    void SendNetworkEnhanceGuardianStone()
    {
        isProtocolComplete = false;

        EodUIManager.Get.CreateWaitingUI(true, true, true);

        enhanceGuardianStoneEvent =
            EodNetworkManager.Get.GetEventHandlerTest<EnhanceGuardianStoneEvent>(eProtocolCode.ENHANCE_GUARDIAN_STONE);

        enhanceGuardianStoneEvent.OnTransfer =
            new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Response>.
                CallbackTransfer(OnTransferEnhanceGuardianStone);

        enhanceGuardianStoneEvent.OnComplete =
            new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Response>.
                CallbackComplete(OnCompleteEnhanceGuardianStone);

        enhanceGuardianStoneEvent.OnPostTransfer =
            new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Response>.
                CallbackPostTransfer(OnPostTransferEnhanceGuardianStone);

        enhanceGuardianStoneEvent.Transfer();
    }

    /// <summary>
    /// Fills the request from the stored auto-login number, the selected stone and the stage code.
    /// ulong.Parse throws if the stored number is not a valid unsigned integer. If the account
    /// cannot be loaded, authenticationNumber keeps whatever value the request already had.
    /// </summary>
    void OnTransferEnhanceGuardianStone(PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Request request)
    {
        CAutoLoginAccount autoAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None) == true)
        {
            request.authenticationNumber = ulong.Parse(autoAccount.strAutoLoginNumber);       //인증번호 
        }
        else
        {
        }

        request.guardianStoneCode = (int)m_selectGuardianStone.GeneralTypeCode;
        request.transcendenceStageCode = m_stageGeneralCode;
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        else
        {

        }
    }

    /// <summary>
    /// Applies an enhance result. Success is judged by comparing the stone's local level with the
    /// returned one before the new level is stored, so that order must stay. Each processed
    /// response counts one attempt: reaching 2 swaps the free button for the paid panel, and
    /// reaching 3 subtracts the price locally and starts the two-second close. A null response only
    /// starts the close. The waiting UI is removed in every case.
    /// </summary>
    void OnCompleteEnhanceGuardianStone(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnhanceGuardianStone.Response response)
    {
        m_checkUpgradeState = false;

        if (response != null)
        {
            EodQuestManager.Get.SetState(eQuestKindType.GuardianStoneUpgrade, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                ItemInfo selectItem = null;
                selectItem = characterInfo.FindGuardianStone(response.targetGuardianStone);

                if (selectItem != null)
                {
                    // Example: a stone at +2 with a returned level of 3 plays the success effect;
                    // a returned 2 plays the failure effect.
                    if ((int)selectItem.EnhanceLevel != response.enhanceLevel)
                    {
                        EodUIManager.Get.SetVisible("GuardianStoneUpgradeSuccess_FX", true);
                        isSucessUpgrade = true;
                    }
                    else
                    {
                        EodUIManager.Get.SetVisible("GuardianStoneUpgradeFaile_FX", true);
                    }

                    selectItem.EnhanceLevel = response.enhanceLevel;

                    ++m_nowGuardianStoneUpgradeCount;

                    if (m_nowGuardianStoneUpgradeCount >= 2)
                    {

                        ActiveButtonGuardianStoneUpgrade(false);
                        ActiveAddUpgradeInfo(true);
                    }

                    SetSelectGuardianStone();
                    // The selected stone's level has changed, so the slots refresh their display
                    // as well.
                    ResetGuardianStoneSlot();

                    if (m_nowGuardianStoneUpgradeCount >= 3)
                    {
                        // The currency is taken only on the third attempt, the one
                        // CheckAddUpgradePrice guards with the price.
                        characterInfo.AddWorthesItemCount(eEquipType.eET_MINING_ITEM, -m_addUpgradePrice, false);

                        m_checkPopupDestroy = true;
                    }
                }
            }
            else
            {

            }
        }
        else
        {
            m_checkUpgradeState = false;

            m_checkPopupDestroy = true;
        }

        EodUIManager.Get.RemoveWaitingUI();
    }

    /// <summary>
    /// Runs after the transfer has finished and lets the waiting auto-upgrade coroutine continue.
    /// </summary>
    void OnPostTransferEnhanceGuardianStone()
    {
        isProtocolComplete = true;
    }

    /// <summary>
    /// Hides the system message if one is open, then closes the popup after the usual delay.
    /// </summary>
    public void OnGuardianStroneUpgradeErrorMsg()
    {
        EodUISystemMessage systemMsgPopup = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;        

        if (systemMsgPopup != null)
        {
            systemMsgPopup.OnHide();
        }

        m_checkPopupDestroy = true;
    }

    /// <summary>
    /// Sends the character's current combat power to the server behind a waiting UI; no
    /// post-transfer callback is set for it.
    /// </summary>
    void SendNetworkChangeCombatPower()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        saveCombatPowerEvent =
            EodNetworkManager.Get.GetEventHandlerTest<SaveCombatPowerEvent>(eProtocolCode.SAVE_COMBAT_POWER);

        saveCombatPowerEvent.OnTransfer =
            new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response>.
                CallbackTransfer(OnTransferChangeCombatPower);

        saveCombatPowerEvent.OnComplete =
            new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response>.
                CallbackComplete(OnCompleteChangeCombatPower);

        saveCombatPowerEvent.Transfer();
    }

    /// <summary>
    /// Fills the request only when the auto-login account loads; the combat power is included only
    /// when the scene's own entity and its combat ability both exist.
    /// </summary>
    void OnTransferChangeCombatPower(PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request request)
    {
        CAutoLoginAccount autoAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None) == true)
        {
            request.authenticationNumber = ulong.Parse(autoAccount.strAutoLoginNumber);       //인증번호 
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }

            if (EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
            {
                if (EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility() != null)
                {
                    request.combatPower = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetBattlePower();
                }
            }

            request.needUpdates = 64;
        }
        else
        {
        }
    }

    /// <summary>
    /// Removes the waiting UI and closes the popup whatever the result.
    /// </summary>
    void OnCompleteChangeCombatPower(int result, PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        ClosePopup();
    }
}
