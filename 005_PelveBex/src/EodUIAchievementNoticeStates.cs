/*
 * Shows the achievement notice marks and keeps the checked achievement notice in step with the
 * server. SetAchievementNotice toggles the mark object set in the inspector for one notice type.
 * CloseAchievement either refreshes the lobby notices locally or sends a CheckPlayingState
 * request. That request is filled from the stored auto-login account and the selected character.
 * Its completion writes the server's notice values back and refreshes the lobby notices.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using UnityEngine;

public sealed class EodUIAchievementNoticeStates : MonoBehaviour
{
    /// <summary>
    /// Inspector-editable pairing of a notice type with the object that shows its new mark;
    /// Serializable lets Unity edit these entries inside the noticeMarks list.
    /// </summary>
    [System.Serializable]
    public sealed class NoticeMark
    {
        public eAchievementNotice noticeType;
        public GameObject newMarkObject;
    }

    /// <summary>
    /// Handler from the last CheckPlayingState send; it stays null until the first send.
    /// </summary>
    CheckPlayingStatesEvent checkedNoticeEvent = null;
    public List<NoticeMark> noticeMarks = new List<NoticeMark>();

    public enum eAchievementNotice
    {
        Daily,
        Weekly,
        Monthly,
        Achievement
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetAchievementNotice(eAchievementNotice noticeType, bool checkValue)
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Only the first entry with a matching type is used; with no match the call does nothing.
        NoticeMark noticeMark = noticeMarks.Find(target => target.noticeType == noticeType);
        if(noticeMark != null)
        {
            noticeMark.newMarkObject.SetActive(checkValue);
        }
    }

    /// <summary>
    /// With totalCheckValue true, the shared achievement notice is first marked checked and the
    /// lobby refresh always runs locally. With it false, a server request goes out only when the
    /// achievement notice reads as checked; otherwise the refresh runs locally.
    /// </summary>
    public void CloseAchievement(bool totalCheckValue)
    {
        // The selected character is dereferenced below without a null check, so a character must
        // be selected before this is called.
        PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        if(totalCheckValue == true)
        {
            NoticeData achievementCommonCheck = eodCharacterInfo.noticeStateInfo.GetNoticeData(eNoticeState.Achievement);
            // GetNoticeData may return null, in which case nothing is marked and the checks below
            // read the data unchanged.
            if(achievementCommonCheck != null)
            {
                achievementCommonCheck.checkValue = true;
            }
        }

        // Both flags read the Achievement notice state, so the condition below depends on that
        // single value.
        bool achievemntCurrentCheck = eodCharacterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.Achievement);
        bool achievemntCommonCheck = eodCharacterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.Achievement);

        if(achievemntCurrentCheck == true || achievemntCommonCheck == true)
        {
            if(totalCheckValue == false)
            {
                SendNetworkEventCheckPlayingStates();
            }
            else
            {
                eodCharacterInfo.noticeStateInfo.UpdateLobbyNotice();
            }
        }
        else
        {
            eodCharacterInfo.noticeStateInfo.UpdateLobbyNotice();
        }

    }

    /// <summary>
    /// The transfer and completion callbacks are attached before Transfer is called, so the request
    /// can be filled and the reply handled.
    /// </summary>
    private void SendNetworkEventCheckPlayingStates()
    {
        checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheckPlayingState);
        checkedNoticeEvent.OnTransfer = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response>.CallbackTransfer(OnTransferCheckPlayingStates);
        checkedNoticeEvent.OnComplete = new NetworkEvent<
            PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request,
            PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response>.CallbackComplete(OnCompleteCheckPlayingStates);
        checkedNoticeEvent.Transfer();
    }

    private void OnTransferCheckPlayingStates(PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Request request)
    {
        // 자동로그인 정보
        CAutoLoginAccount autoLoginAccout = new CAutoLoginAccount();
        // Authentication and character fields are written only when the auto-login account loads
        // from the registry; otherwise the request keeps its defaults.
        if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccout) == true)
        {
            // UInt64.Parse throws if the stored number string is empty or not a valid unsigned
            // integer.
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccout.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if(eodCharacterInfo != null)
            {
                uint totalAchievement = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.Achievement);
                uint achievementCurrent = PelveBex.EvilOfDarkness.Define.Player.ToNoticeState(eNoticeState.Achievement);

                request.characterId = eodCharacterInfo.CharacterID;
                // Each field gets the sum of the two converted values; for example, a converted
                // value of 4 sends 8 in both fields.
                request.checkedPlayerNotice = totalAchievement + achievementCurrent;
                request.checkedCharacterNotice = totalAchievement + achievementCurrent;
            }
        }
    }

    private void OnCompleteCheckPlayingStates(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckPlayingStates.Response response)
    {
        // Only a Success result with a non-null response and a selected character updates the
        // notice data; every other result is ignored.
        switch(result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.eCode.Success:
                if(response != null)
                {
                    PelveBex.EvilOfDarkness.Data.CharacterInfo eodCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if(eodCharacterInfo != null)
                    {
                        eodCharacterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                        eodCharacterInfo.noticeStateInfo.UpdateLobbyNotice();
                    }
                }
                break;

            default:
                break;
        }
    }
}
