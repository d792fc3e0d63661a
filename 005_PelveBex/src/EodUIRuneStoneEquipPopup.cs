/*
 * Runs the confirmation popup for socketing a rune stone into the item selected in the item
 * inventory. SetEodUIRuneStoneEquipPopup stores the rune's table data in m_ItemData and fills the
 * labels, including a before/after view of the target slot's option. Pressing equip either sends
 * the request at once or, when the chosen slot already holds a rune, first asks through a system
 * message. OnTransferEquipRuneStone fills the request from the inventory's active item info popup.
 * OnCompleteEquipRuneStone applies a successful reply to quest state, analytics, the owned rune
 * count and the inventory views.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.EquipRunestone;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;

public sealed class EodUIRuneStoneEquipPopup : EodUIBase
{
    public UILabel m_LabelTitleName;
    public UILabel m_LabelEquipQuestion;
    public UILabel m_LabelBefore;
    public UILabel m_LabelAfter;
    public UILabel m_LabelRuneStoneEquipTip;
    public UILabel m_LabelBtnEquip;
    public UILabel m_LabelBtnCancel;
    public UILabel m_LabelBeforeAbility;
    public UILabel m_LabelAfterAbility;
    /// <summary>
    /// Set by SetEodUIRuneStoneEquipPopup and read when the request is built and when analytics are
    /// logged, so the entry method must run before the equip button is used.
    /// </summary>
    private Item m_ItemData;
    /// <summary>
    /// Holds the handler whose callbacks point at this popup; each send replaces it.
    /// </summary>
    private EquipRuneStoneEvent equipRuneStoneEvent;

    /// <summary>
    /// Logs one analytics event per equip, choosing the call by the equip type of the item in the
    /// inventory's active item info popup. Equip types other than the six listed log nothing. The
    /// rune name is resolved in the current language, so the logged name follows the player's
    /// language setting.
    /// </summary>
    private void AnalyticsUseRuneStone()
    {
        EodUIItemInventory uIUnit = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
        if (uIUnit != null)
        {
            ItemInfo m_itemInfo = uIUnit.GetActivateSelectItemInfoPopup().m_itemInfo;
            string runeStoneName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.m_ItemData.nameTextKey);
            string classType = EodDataManager.Get.selectClassType.ToString();
            switch (m_itemInfo.EquipType)
            {
                case eEquipType.Weapon:
                    AnalyticsManager.Instance.LogUseRuneOnWeapon(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;

                case eEquipType.Head:
                    AnalyticsManager.Instance.LogUseRuneOnHead(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;

                case eEquipType.Body:
                    AnalyticsManager.Instance.LogUseRuneOnBody(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;

                case eEquipType.Pants:
                    AnalyticsManager.Instance.LogUseRuneOnPant(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;

                case eEquipType.Hand:
                    AnalyticsManager.Instance.LogUseRuneOnHand(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;

                case eEquipType.Foot:
                    AnalyticsManager.Instance.LogUseRuneOnFoot(runeStoneName, this.m_ItemData.itemGrade, classType);
                    break;
            }
        }
    }

    private void Awake()
    {
    }

    private void FindEquippedRuneStone()
    {
        EodUIItemInventory uIUnit = EodUIManager.Get.GenerateUIUnit("ItemInventory", null) as EodUIItemInventory;
        if (uIUnit != null)
        {
            EodUIInvenSelectItemInfo m_InvenSelectItemInfo = null;
            if (uIUnit.m_InvenSelectItemInfo != null)
            {
                m_InvenSelectItemInfo = uIUnit.m_InvenSelectItemInfo;
            }
            else if (uIUnit.m_InvenEquipItemInfo != null)
            {
                m_InvenSelectItemInfo = uIUnit.m_InvenEquipItemInfo;
            }
            if (m_InvenSelectItemInfo != null)
            {
                ItemInfo m_itemInfo = m_InvenSelectItemInfo.m_itemInfo;
                OptionData equippedRuneStoneInfo = m_InvenSelectItemInfo.GetEquippedRuneStoneInfo();
            }
        }
    }

    public void Initialize()
    {
        this.InitializeText();
    }

    /// <summary>
    /// Fills every static label from the text table in the current language. The keys are fixed, so
    /// only the language changes what is shown.
    /// </summary>
    private void InitializeText()
    {
        this.m_LabelTitleName.text = string.Empty;
        this.m_LabelEquipQuestion.text = string.Empty;
        this.m_LabelBefore.text = string.Empty;
        this.m_LabelAfter.text = string.Empty;
        this.m_LabelRuneStoneEquipTip.text = string.Empty;
        this.m_LabelBtnEquip.text = string.Empty;
        this.m_LabelBtnCancel.text = string.Empty;
        this.m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x52c6);
        this.m_LabelEquipQuestion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0xa3);
        this.m_LabelBefore.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x52c7);
        this.m_LabelAfter.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x52c8);
        this.m_LabelRuneStoneEquipTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0xa4);
        this.m_LabelBtnEquip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x13b6);
        this.m_LabelBtnCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x13c5);
    }

    /// <summary>
    /// Only leaves the current UI state; no request is sent and no data changes.
    /// </summary>
    public void OnClickCancel()
    {
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Checks the target slot before sending. A slot with no option data, or with generalCode 0 or
    /// -1, counts as empty and the request goes out at once. Any other code means a rune is already
    /// there, so the player is asked first. Example: generalCode 0 sends directly, while a code
    /// such as 3 opens the OK/Cancel message.
    /// </summary>
    public void OnClickEquip()
    {
        EodUIItemInventory uIUnit = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
        if (uIUnit != null)
        {
            ItemInfo m_itemInfo = uIUnit.GetActivateSelectItemInfoPopup().m_itemInfo;
            // OnTransferEquipRuneStone reads this slot index again when the request is built, so
            // the request uses whatever slot is selected at send time.
            int slotIndex = (int) uIUnit.GetActivateSelectItemInfoPopup().m_SelectRuneStoneSlotIndex;
            OptionData socketOptionData = m_itemInfo.GetSocketOptionData(slotIndex);
            if ((socketOptionData == null) || ((socketOptionData.generalCode == 0) || (socketOptionData.generalCode == -1)))
            {
                this.SendNetworkEventEquipRuneStone();
            }
            else
            {
                // Enters the message-box state before showing the dialog. The action handed to the
                // message is SendNetworkEventEquipRuneStone, the same send used for an empty slot.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "슬롯에 장착 중인 룬스톤은 파괴됩니다.\n정말 룬스톤을 장착하시겠습니까?", new Action(this.SendNetworkEventEquipRuneStone), null, null);
            }
        }
    }

    /// <summary>
    /// Handles the server reply. The waiting UI is removed for every result, failures included.
    /// Only result 0 with a non-null response changes any data.
    /// </summary>
    private void OnCompleteEquipRuneStone(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case 0:
                if (response != null)
                {
                    // Marks the rune-equip quest step completed and logs analytics before local
                    // data is updated.
                    EodQuestManager.Get.SetState(eQuestKindType.RuneStoneEquip, EodQuestEvent.eQuestState.Completed, -1);
                    this.AnalyticsUseRuneStone();
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    // The reply's rune code finds the owned stack in the character's Worthes. Its
                    // Count drops by one to mirror the stone used, so 3 owned becomes 2. The rune
                    // list popup, if it exists, then redraws its counts and new marks.
                    ItemInfo info2 = characterInfo.FindWorthes(response.equippedRunestoneCode);
                    if (info2 != null)
                    {
                        info2.Count--;
                        EodUIRuneStoneItemListPopup uIUnit = EodUIManager.Get.GetUIUnit("RuneStoneItemListPopup") as EodUIRuneStoneItemListPopup;
                        if (uIUnit != null)
                        {
                            uIUnit.SetRefreshItemSlot();
                        }
                    }
                    // The same code looked up in the item table supplies the data for the rune
                    // shown in the selected item info view.
                    Item item = EodGameDatascriptManager.Get.ItemTable.GetData(response.equippedRunestoneCode);
                    if (item != null)
                    {
                        EodUIItemInventory inventory2 = EodUIManager.Get.GenerateUIUnit("ItemInventory", null) as EodUIItemInventory;
                        if (inventory2 != null)
                        {
                            if (inventory2.m_InvenSelectItemInfo != null)
                            {
                                inventory2.m_InvenSelectItemInfo.SetRuneStoneEquip(item, response.equippedSlotIndex);
                                inventory2.m_InvenSelectItemInfo.SetItemIcon();
                                // A combat power change is reported only when the target item is
                                // currently equipped.
                                if ((inventory2.m_InvenSelectItemInfo.m_itemInfo != null) && inventory2.m_InvenSelectItemInfo.m_itemInfo.IsEquipCheck)
                                {
                                    inventory2.SetBattlePowerChanged(eCombatPowerChangeType.RuneStoneEquip);
                                }
                            }
                            // Character information and equip slots are refreshed whether or not a
                            // selected item info view exists.
                            inventory2.m_InvenCharacterInfo.SetCharacterInformation();
                            inventory2.ResetInvenEquipItemSlot();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Fills the request just before it is sent. No field is set unless the auto-login record loads
    /// from the registry. ulong.Parse throws if the stored number is not a valid unsigned integer.
    /// </summary>
    private void OnTransferEquipRuneStone(Request request)
    {
        CAutoLoginAccount outCData = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, outCData, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            request.authenticationNumber = ulong.Parse(outCData.strAutoLoginNumber);
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                EodUIItemInventory uIUnit = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                if (uIUnit != null)
                {
                    ulong iD = uIUnit.GetActivateSelectItemInfoPopup().m_itemInfo.ID;
                    // The slot index is cast to sbyte to match the request's slotIndex field.
                    sbyte slotIndex = (sbyte) uIUnit.GetActivateSelectItemInfoPopup().m_SelectRuneStoneSlotIndex;
                    // The rune sent is the one this popup was opened for, identified by its
                    // generalTypeCode. The target item is the one in the inventory's active item
                    // info popup.
                    int generalTypeCode = this.m_ItemData.generalTypeCode;
                    request.characterId = characterInfo.CharacterID;
                    request.targetItemId = iD;
                    request.targetRunestoneCode = generalTypeCode;
                    request.slotIndex = slotIndex;
                }
            }
        }
    }

    /// <summary>
    /// Shows the waiting UI, fetches the equip handler, and binds both callbacks before Transfer.
    /// OnTransferEquipRuneStone fills the request, and OnCompleteEquipRuneStone removes the waiting
    /// UI again. The callbacks are reassigned on each call, so the reply goes to the popup that
    /// sent last.
    /// </summary>
    private void SendNetworkEventEquipRuneStone()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        this.equipRuneStoneEvent = EodNetworkManager.Get.GetEventHandlerTest<EquipRuneStoneEvent>(eProtocolCode.REQ_EQUIP_RUNESTONE);
        this.equipRuneStoneEvent.OnTransfer = new NetworkEvent<Request, Response>.CallbackTransfer(this.OnTransferEquipRuneStone);
        this.equipRuneStoneEvent.OnComplete = new NetworkEvent<Request, Response>.CallbackComplete(this.OnCompleteEquipRuneStone);
        this.equipRuneStoneEvent.Transfer();
    }

    /// <summary>
    /// Builds the before/after comparison for the chosen slot. It uses the selected item info view
    /// if present, otherwise the equipped one. With neither, both labels stay empty.
    /// </summary>
    private void SetChangeAbility()
    {
        this.m_LabelBeforeAbility.text = string.Empty;
        this.m_LabelAfterAbility.text = string.Empty;
        EodUIItemInventory uIUnit = EodUIManager.Get.GenerateUIUnit("ItemInventory", null) as EodUIItemInventory;
        if (uIUnit != null)
        {
            EodUIInvenSelectItemInfo m_InvenSelectItemInfo = null;
            if (uIUnit.m_InvenSelectItemInfo != null)
            {
                m_InvenSelectItemInfo = uIUnit.m_InvenSelectItemInfo;
            }
            else if (uIUnit.m_InvenEquipItemInfo != null)
            {
                m_InvenSelectItemInfo = uIUnit.m_InvenEquipItemInfo;
            }
            if (m_InvenSelectItemInfo != null)
            {
                ItemInfo m_itemInfo = m_InvenSelectItemInfo.m_itemInfo;
                OptionData equippedRuneStoneInfo = m_InvenSelectItemInfo.GetEquippedRuneStoneInfo();
                // The before text shows the option name and value of the rune already in the slot.
                // It falls back to one fixed text key when the slot has no rune or its option has
                // no parameter entry.
                if (equippedRuneStoneInfo != null)
                {
                    OptionParameter dataByDivision = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(equippedRuneStoneInfo.optionDivision);
                    if (dataByDivision != null)
                    {
                        string str = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(dataByDivision.optionTextCode);
                        // A dataType of 2 appends a percent sign. Value 5 gives "+5%", while any
                        // other dataType gives "+5".
                        string beforeValueText = $"+{equippedRuneStoneInfo.value}{((equippedRuneStoneInfo.dataType == 2) ? "%" : string.Empty)}";
                        this.m_LabelBeforeAbility.text = $"{str}\n\n{beforeValueText}";
                    }
                    else
                    {
                        this.m_LabelBeforeAbility.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x52c9);
                    }
                }
                else
                {
                    this.m_LabelBeforeAbility.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(0x52c9);
                }
                // The after text comes from the rune's option group entry for the target item's
                // equip type, shown at its maximum value. For example, optionValueMax 12 with
                // Percentage becomes "+12%". If no entry or parameter matches, the after label
                // stays empty.
                RuneOptionGroup.Group runeOptionByEquipType = EodGameDatascriptManager.Get.RuneOptionGroupTable.GetRuneOptionByEquipType(this.m_ItemData.runeOptionGroupId, m_itemInfo.EquipType);
                if (runeOptionByEquipType != null)
                {
                    OptionParameter parameter3 = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(runeOptionByEquipType.optionDivision);
                    if (parameter3 != null)
                    {
                        string afterOptionName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(parameter3.optionTextCode);
                        string afterValueText = $"+{runeOptionByEquipType.optionValueMax}{((runeOptionByEquipType.optionDataType == eOptionDataType.Percentage) ? "%" : string.Empty)}";
                        this.m_LabelAfterAbility.text = $"{afterOptionName}\n\n{afterValueText}";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point: it resets the labels and stores the rune data. The comparison is built only
    /// when itemData is not null.
    /// </summary>
    public void SetEodUIRuneStoneEquipPopup(Item itemData)
    {
        this.Initialize();
        this.m_ItemData = itemData;
        if (this.m_ItemData != null)
        {
            this.SetChangeAbility();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
