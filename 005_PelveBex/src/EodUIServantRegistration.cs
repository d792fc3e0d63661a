/*
 * Shows which servants sit in the three equip slots of the selected character, marks the slots
 * that are still locked by level, and sends an equip request when the player taps a slot.
 * SetEodUIServantRegistration(ServantInfo) stores the servant being placed and rebuilds the slot
 * icons and labels. Each OnClick slot handler checks the active flag, single touch, summon state,
 * current occupant and unlock level, then records selectSlotIndex and calls
 * SendNetworkEquipServant. The transfer callback reads servantInfo and selectSlotIndex when it
 * builds the request, so both must be set before Transfer runs. On success the completion callback
 * moves EquipIndex values, rebuilds the icons and refreshes the Servant window.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ToggleServant;
using PelveBex.EvilOfDarkness.Result;
using UnityEngine;

public sealed class EodUIServantRegistration : MonoBehaviour
{
    /// <summary>
    /// Indexed by slot number (0, 1, 2 from the click handlers) and by ServantInfo.EquipIndex, so
    /// entries must be in slot order and every EquipIndex in use must be a valid index here.
    /// </summary>
    public List<EodUIServantIcon> equipServantIcons = new List<EodUIServantIcon>();
    public UILabel labelFirstSlot;
    public UILabel labelSecondSlot;
    public UILabel labelThirdSlot;
    public UITweener firstPickTweener;
    public UITweener secondPickTweener;
    public UITweener thirdPickTweener;

    /// <summary>
    /// Stays -1 until the first click; OnTransferToggleServant sends it as equipSlotIndex.
    /// </summary>
    private sbyte selectSlotIndex = -1;
    /// <summary>
    /// The servant to be placed into a slot; its GeneralTypeCode becomes the request's servantCode.
    /// </summary>
    private ServantInfo servantInfo;
    private ToggleServantEvent toggleServantEvent;

    /// <summary>
    /// Gates all three click handlers; it does not itself re-show the pick tweeners.
    /// </summary>
    private bool activeValue;

    private void Awake()
    {
        
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void SetEodUIServantRegistration(bool activeValue)
    {
        this.activeValue = activeValue;

        // Deactivating hides every pick tweener, but activating leaves them hidden until
        // SetServantEquipSlotText runs again.
        if (activeValue == false)
        {
            firstPickTweener.gameObject.SetActive(false);
            secondPickTweener.gameObject.SetActive(false);
            thirdPickTweener.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A null servant is stored but the slot display is left as it was, and the click handlers then
    /// do nothing because they require a servant.
    /// </summary>
    public void SetEodUIServantRegistration(ServantInfo servantInfo)
    {
        this.servantInfo = servantInfo;

        if (servantInfo != null)
        {
            SetServantEquipSlot();
            SetServantEquipSlotText();
        }
    }

    public void OnClickFirstSlot()
    {
        if (activeValue == false)
        {
            return;
        }

        // Taps made with more than one finger are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (servantInfo != null)
        {
            // 소환이 되지 않음
            if (servantInfo.IsSummonCheck == false)
            {
                // The servant has not been summoned, so only an OK message is shown and no request
                // is sent.
                string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(140);

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);

                return;
            }

            // For this slot the index is stored only after the summon check passes, while the
            // second and third slots store it before their checks.
            this.selectSlotIndex = 0;

            // 같은 슬롯일 경우 무시
            if (equipServantIcons[selectSlotIndex].ServantInfo == servantInfo)
            {
                return;
            }

            SendNetworkEquipServant();
        }
    }

    public void OnClickSecondSlot()
    {
        if (activeValue == false)
        {
            return;
        }

        if (Input.touchCount > 1)
        {
            return;
        }

        // The unlock threshold and the character are read before the null check on servantInfo.
        DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005010); // 서번트 2번째 슬롯 해금 레벨

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (servantInfo != null)
        {
            selectSlotIndex = 1;

            // 소환이 되지 않음
            if (servantInfo.IsSummonCheck == false)
            {
                string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(140);

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);

                return;
            }

            // 같은 슬롯일 경우 무시
            if (equipServantIcons[selectSlotIndex].ServantInfo == servantInfo)
            {
                return;
            }

            // Example: with a threshold of 20, a level-19 character gets the message and no
            // request, while a level-20 character passes.
            if (characterInfo.Level < defaultValue.value)
            {
                // The threshold is the single format argument placed into the localized text.
                string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(139), defaultValue.value); // %(1)레벨에 해금됩니다.

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);

                return;
            }

            SendNetworkEquipServant();
        }
    }

    public void OnClickThirdSlot()
    {
        if (activeValue == false)
        {
            return;
        }

        if (Input.touchCount > 1)
        {
            return;
        }

        // Follows the same flow as the second slot, using the third slot's threshold row and index
        // 2.
        DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005011); // 서번트 3번째 슬롯 해금 레벨

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if (servantInfo != null)
        {
            selectSlotIndex = 2;

            // 소환이 되지 않음
            if (servantInfo.IsSummonCheck == false)
            {
                string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(140);

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);

                return;
            }

            // 같은 슬롯일 경우 무시
            if (equipServantIcons[selectSlotIndex].ServantInfo == servantInfo)
            {
                return;
            }

            if (characterInfo.Level < defaultValue.value)
            {
                string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(139), defaultValue.value); // %(1)레벨에 해금됩니다.

                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);

                return;
            }

            SendNetworkEquipServant();
        }
    }

    private void SetServantEquipSlot()
    {
        // Every icon is hidden and emptied first, so slots that no longer hold a servant end up
        // blank.
        foreach (EodUIServantIcon servantIcon in equipServantIcons)
        {
            servantIcon.gameObject.SetActive(false);
            servantIcon.SetEodUIServantIcon(null, EodUIServantIcon.eIconType.Normal);
        }

        CharacterInfo ownerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Gathers the selected character's equipped servants; each one's EquipIndex chooses the
        // icon that is re-shown and filled.
        List<ServantInfo> equippedServant = ownerInfo.ServantRack.FindAll((ServantInfo target) => {
                bool value = true;
                return target.IsEquipCheck == value;
            });

        if (equippedServant != null)
        {
            foreach (ServantInfo target in equippedServant)
            {
                equipServantIcons[target.EquipIndex].gameObject.SetActive(true);
                equipServantIcons[target.EquipIndex].SetEodUIServantIcon(target, EodUIServantIcon.eIconType.Normal);
            }
        }
    }

    private void SetServantEquipSlotText()
    {
        // The first slot never shows unlock text, so its label stays empty.
        this.labelFirstSlot.text = string.Empty;
        this.labelSecondSlot.text = string.Empty;
        this.labelThirdSlot.text = string.Empty;

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        DefaultValue secondSlotDefaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005010); // 서번트 2번째 슬롯 해금 레벨
        DefaultValue thirdSlotDefaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005011); // 서번트 3번째 슬롯 해금 레벨

        // The first slot's pick tweener is always turned on here, while the second and third
        // depend on level.
        firstPickTweener.gameObject.SetActive(true);

        // If a threshold row is missing, that slot's label stays empty and its tweener keeps its
        // previous state.
        if (secondSlotDefaultValue != null)
        {
            // Example: a level-10 character with a threshold of 15 sees the formatted unlock text
            // with 15, and the tweener stays hidden.
            if (characterInfo.Level < secondSlotDefaultValue.value)
            {
                this.labelSecondSlot.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57051), secondSlotDefaultValue.value);
                secondPickTweener.gameObject.SetActive(false);
            }
            else
            {
                this.labelSecondSlot.text = string.Empty;
                secondPickTweener.gameObject.SetActive(true);
            }
        }

        if (thirdSlotDefaultValue != null)
        {
            if (characterInfo.Level < thirdSlotDefaultValue.value)
            {
                this.labelThirdSlot.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57051), thirdSlotDefaultValue.value);
                thirdPickTweener.gameObject.SetActive(false);
            }
            else
            {
                this.labelThirdSlot.text = string.Empty;
                thirdPickTweener.gameObject.SetActive(true);
            }
        }

        // An unsummoned servant overrides the level results and hides all three tweeners; the
        // labels are left as set.
        if (servantInfo.IsSummonCheck == false)
        {
            firstPickTweener.gameObject.SetActive(false);
            secondPickTweener.gameObject.SetActive(false);
            thirdPickTweener.gameObject.SetActive(false);
        }
    }

    private void RefreshWindow()
    {
        // If the Servant window cannot be obtained as EodUIServant, nothing is refreshed.
        EodUIServant servantWindow = EodUIManager.Get.GenerateUIUnit("Servant", null) as EodUIServant;

        if (servantWindow != null)
        {
            servantWindow.OnToggleServantInfo(null);
            servantWindow.RefreshNoticeMark();
        }
    }

    private void SendNetworkEquipServant()
    {
        // The waiting UI shown here is removed in OnCompleteToggleServant.
        EodUIManager.Get.CreateWaitingUI();

        toggleServantEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleServantEvent>(eProtocolCode.EquipServant);

        // Both callbacks are assigned before Transfer so that this instance fills the request and
        // handles the reply.
        toggleServantEvent.OnTransfer = OnTransferToggleServant;
        toggleServantEvent.OnComplete = OnCompleteToggleServant;

        toggleServantEvent.Transfer();
    }

    private void OnTransferToggleServant(Request request)
    {
        // The authentication number comes from the stored auto-login entry; if loading fails, the
        // request goes out with its fields unset. strAutoLoginNumber must be numeric text for
        // ulong.Parse.
        CAutoLoginAccount info = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, info, eClass.None))
        {
            request.authenticationNumber = ulong.Parse(info.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.servantCode = servantInfo.GeneralTypeCode;
                // This is the slot index recorded by the most recent click.
                request.equipSlotIndex = selectSlotIndex;
            }
        }
    }

    private void OnCompleteToggleServant(int result, Response response)
    {
        // The waiting UI is removed for every result code, including failures.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            // Only the success code changes any state; every other code just closes the waiting
            // UI.
            case (int)eResultCode.eRESULT_SUCC_SERVANT_TOGGLE: // 토글 성공
                if (response != null)
                {
                    EodQuestManager.Get.SetState(eQuestKindType.ServantRegistration, EodQuestEvent.eQuestState.Completed);

                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    // The servant is located by the code echoed in the response rather than by the
                    // stored servantInfo.
                    ServantInfo selectServantInfo = characterInfo.ServantRack.Find((ServantInfo servant) => {
                        return servant.GeneralTypeCode == response.servantCode;
                    });

                    if (selectServantInfo != null)
                    {
                        // The new servant takes the slot first, then the servant that previously
                        // occupied it is set to -1; the icons are rebuilt only after both updates.
                        selectServantInfo.EquipIndex = response.equipSlotIndex;

                        if (equipServantIcons[response.equipSlotIndex].ServantInfo != null)
                        {
                            equipServantIcons[response.equipSlotIndex].ServantInfo.EquipIndex = -1;
                        }

                        // Icons are rebuilt from the updated EquipIndex values, then the Servant
                        // window and its battle power display are refreshed.
                        SetServantEquipSlot();
                        RefreshWindow();

                        // GetUIUnit only looks up an existing window; nothing is created here.
                        EodUIServant servant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
                        if (servant != null)
                        {
                            servant.SetBattlePowerChanged(eCombatPowerChangeType.Summon);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private void SendNetworkUnequipServant()
    {
        EodUIManager.Get.CreateWaitingUI();

        toggleServantEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleServantEvent>(eProtocolCode.EquipServant);

        toggleServantEvent.OnTransfer = OnTransferToggleServant;
        toggleServantEvent.OnComplete = OnCompleteToggleServant;

        toggleServantEvent.Transfer();
    }
}
