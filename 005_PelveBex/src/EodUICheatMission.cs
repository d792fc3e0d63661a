/*
 * Lists every mission in the mission table as a slot and lets the tester send a cheat request that
 * sets a mission's state and record on the server. Clicking a slot assigns MissionData, which
 * resizes the record slider. The toggles set missionState and the slider writes the record into
 * labelRecordValue. OnClickCheatProgress sends the request, and its transfer callback fills it
 * from the mission, the label text and the state.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Mission = PelveBex.EvilOfDarkness.GameDatascript.Mission;

public sealed class EodUICheatMission : MonoBehaviour
{
    public UIPanel panelMissions;
    public UITable tableMissions;

    public UISlider sliderRecord;
    public UILabel labelRecordValue;

    public UIToggle toggleActivated;
    public UIToggle toggleSuccess;
    public UIToggle toggleComplete;

    Mission missionData;
    eMissionState missionState;
    CheatSetupMissionEvent cheatSetupMissionEvent;

    /// <summary>
    /// This property is write-only, and each assignment from a slot click also resets the slider
    /// for the new mission.
    /// </summary>
    public Mission MissionData
    {
        set
        {
            this.missionData = value;
            SetMissionInfo();
        }
    }

    void Awake()
    {
        // If the prefab can't be loaded, no slots are built and the list stays empty.
        GameObject missionSlot = EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatMissionSlot", eResFileType.Prefab, false) as GameObject;
        if (missionSlot == null)
            return;

        List<Mission> missionList = EodGameDatascriptManager.Get.MissionTable.GetDataList();
        foreach (Mission data in missionList)
        {
            GameObject slotObject = NGUITools.AddChild(tableMissions.gameObject, missionSlot);
            EodUICheatItemSlot slot = slotObject.GetComponent<EodUICheatItemSlot>();
            slot.SetEodUICheatItemSlot(data, this);
        }
        tableMissions.repositionNow = true;
    }

    void OnEnable()
    {
        // Runs each time the panel is shown, so the record slider and label start at zero while
        // the selected mission and state are kept.
        Clear();
    }

    /*----------------------------------------------------------------------------------------------------------
        [UI OnClick] 선택한 상태를 적용함
      ----------------------------------------------------------------------------------------------------------*/
    public void OnClickCheatProgress()
    {
        if (missionData == null)
            return;
        
        SendNetworkCheatSetupMissionEvent();
    }

    /*----------------------------------------------------------------------------------------------------------
        [UI OnClick] 선택한 상태를 변경
      ----------------------------------------------------------------------------------------------------------*/
    public void OnToggleState(UIToggle toggle)
    {
        // Only a toggle being switched on changes the state. Switch-off events are ignored, so the
        // last toggle turned on wins.
        if (toggle.value == true)
        {
            if (toggle == toggleActivated)  // [핵심] 선택 중
            {
                missionState = eMissionState.Activated;
            }
            if (toggle == toggleSuccess)    // [핵심] 성공
            {
                missionState = eMissionState.Succeeded;
            }
            if (toggle == toggleComplete)   // [핵심] 완료
            {
                missionState = eMissionState.Completed;
            }
        }
    }

    /*----------------------------------------------------------------------------------------------------------
        [UI OnClick] 선택한 퀘스트 개수 입력
      ----------------------------------------------------------------------------------------------------------*/
    public void OnSliderRecord()
    {
        if (missionData == null)
            return;

        // Maps the slider's 0..1 value onto 1..clearValue. With clearValue 5, value 0 gives 1,
        // value 0.5 gives (int)(0.5*4+1)=3 and value 1 gives 5.
        labelRecordValue.text = ((int)(sliderRecord.value * (missionData.clearValue - 1) + 1)).ToString(); ;
    }

    #region USER METHODS

    void Clear()
    {
        sliderRecord.value = 0;
        labelRecordValue.text = "0";
    }

    void SetMissionInfo()
    {
        if (missionData == null)
            return;

        // There is one slider step per possible record value, so with clearValue 5 the slider
        // stops at 0, 0.25, 0.5, 0.75 and 1.
        sliderRecord.numberOfSteps = missionData.clearValue;
        sliderRecord.value = 0;
    }

    void SendNetworkCheatSetupMissionEvent()
    {
        // The waiting UI stays up until OnCompleteCheatSetupMissionEvent removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Callbacks are attached before Transfer so that this panel fills the request and handles
        // the result.
        cheatSetupMissionEvent = EodNetworkManager.Get.GetEventHandlerTest<CheatSetupMissionEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Game_Cheat_SetupMission_Req);
        cheatSetupMissionEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Response>.CallbackTransfer(OnTransferCheatSetupMissionEvent);
        cheatSetupMissionEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Response>.CallbackComplete(OnCompleteCheatSetupMissionEvent);
        cheatSetupMissionEvent.Transfer();
    }

    void OnTransferCheatSetupMissionEvent(PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Request request)
    {
        CAutoLoginAccount loginData = new CAutoLoginAccount();
        // If the saved auto-login data can't be loaded, the method returns without setting any
        // request field.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginData) == false)
            return;

        // ulong.Parse throws if the stored number isn't a valid unsigned integer.
        request.authenticationNumber = ulong.Parse(loginData.strAutoLoginNumber);

		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		request.characterId = characterInfo.CharacterID;
        request.missionCode = missionData.generalTypeCode;
        // The record sent is whatever the label shows. It reflects the slider only after
        // OnSliderRecord has run; after Clear it is 0.
        request.setupRecord =  System.Convert.ToInt32(labelRecordValue.text);
        request.setupState = (sbyte)missionState;
    }

    void OnCompleteCheatSetupMissionEvent(int result, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupMission.Response response)
    {
        // This comes first so the waiting UI closes whatever the result is.
        EodUIManager.Get.RemoveWaitingUI();

        // No branch does further handling here; success needs no local update.
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                break;
            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == true)
                {
                    return;
                }
                break;
        }
    }

    #endregion
}
