/*
 * Shows or hides the jewelry box window's new-item marks, and clears the new flags when the window
 * closes. SetEodUIJewelryBoxWindowNoticeStates reads the selected character's rune-stone worth
 * entries and guardian stones. It turns each kind's mark on when any item of that kind is flagged
 * new. CloseJewelryBoxWindow clears those flags. If the jewelry box notice is off, it refreshes
 * the lobby notice at once; if it is on, it sends a CheckedPlayingStates request and refreshes the
 * lobby notice after applying the response's notice state.
 */
using UnityEngine;
using System.Collections.Generic;
using Define = PelveBex.EvilOfDarkness.Define;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using Result = PelveBex.EvilOfDarkness.Result;
using Data = PelveBex.EvilOfDarkness.Data;
using Protocol = PelveBex.EvilOfDarkness.Protocol;
public sealed class EodUIJewelryBoxWindowNoticeStates : MonoBehaviour
{
    public enum eJewelryBoxWindowNotice
    {
        GuardianStone,
        RuneStone,
    }
    /// <summary>
    /// Pairs a mark object with the notice kind it shows; noticeMarks is searched by noticeType, so
    /// each kind is expected to have one entry.
    /// </summary>
    [System.Serializable]
    public sealed class NoticeMark
    {
        public GameObject spriteMark;
        public eJewelryBoxWindowNotice noticeType;
    }

    public List<NoticeMark> noticeMarks = new List<NoticeMark>();

    // 네트워크 이벤트
    private CheckPlayingStatesEvent checkedNoticeEvent;

    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    
    }
    public void SetEodUIJewelryBoxWindowNoticeStates()
    {
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        var worthInfos = characterInfo.Worthes.FindAll(target => target.eTargetInvenType == TableEnum.eTargetInventoryType.RuneStone);

        if (null != worthInfos)
        {
            var isWorthInfoById = worthInfos.Exists(target => target.IsNewItem);
            // Find returns the first RuneStone entry and its spriteMark is used directly, so that
            // entry must exist with a mark assigned. The mark is on when at least one rune-stone
            // worth entry is new and off otherwise.
            noticeMarks.Find(target => target.noticeType == eJewelryBoxWindowNotice.RuneStone).spriteMark.SetActive(isWorthInfoById);
        }

        if (null != characterInfo.GuardianStones)
        {
            var isGuardianInfoById = characterInfo.GuardianStones.Exists(target => target.IsNewItem);
            // Same as the rune-stone case: a GuardianStone entry with a spriteMark must be present
            // in noticeMarks.
            noticeMarks.Find(target => target.noticeType == eJewelryBoxWindowNotice.GuardianStone).spriteMark.SetActive(isGuardianInfoById);
        }
    }

    public void CloseJewelryBoxWindow()
    {
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        var worthInfos = characterInfo.Worthes.FindAll(target => target.eTargetInvenType == TableEnum.eTargetInventoryType.RuneStone);

        if (null != worthInfos)
        {
            // Only worth entries of the RuneStone inventory type are cleared; other worth entries
            // keep their new flag.
            worthInfos.ForEach(target => target.IsNewItem = false);
        }

        if (null != characterInfo.GuardianStones)
        {
            characterInfo.GuardianStones.ForEach(target => target.IsNewItem = false);
        }

        bool isNoticeValue = characterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.JewelryBox);

        // 알림이 켜져 있으면 새로운 알림 체크를 위해 서버에 보낸다 시간 정보가 없어서 그런것
        if (isNoticeValue)
        {
            // With the notice still on, the lobby notice is refreshed only after the server
            // replies, inside OnCompleteCheckPlayingStates.
            SendNetworkEventCheckPlayingStates();
        }
        else
        {
            characterInfo.noticeStateInfo.UpdateLobbyNotice();
        }
    }

    void SendNetworkEventCheckPlayingStates()
    {
        // 1. 이벤트 핸들러를 가져온다. 
        checkedNoticeEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckPlayingStatesEvent>(Protocol.Common.Define.eProtocolCode.CheckedPlayingStates);
        // 2. Send 전송 함수와 Receive 수신 함수를 구현한다.
        checkedNoticeEvent.OnTransfer = OnTransferCheckPlayingStates;   // Send
        // Both handlers are set before Transfer, so this component fills the request and handles
        // the reply.
        checkedNoticeEvent.OnComplete = OnCompleteCheckPlayingStates;   // Receive

        // --  그냥 진행 (알림센터의 정보가 넘어갔는지 확인하기 위한것임으로 미리 실행시키지 않는다)
        // 3-A. 요청 옵션을 설정하면서 서버로 보낸다.
        checkedNoticeEvent.Transfer();
    }
    void OnTransferCheckPlayingStates(Protocol.Game.CheckPlayingStates.Request request)
    {
        CAutoLoginAccount autoLogin = new CAutoLoginAccount();
        // If the auto-login entry cannot be loaded, the request goes out with its fields
        // untouched. ulong.Parse throws if the stored number is not an unsigned decimal value.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogin) == true)
        {
            // 인증번호로 UID를 설정함
            request.authenticationNumber = ulong.Parse(autoLogin.strAutoLoginNumber);

            // 캐릭터 선택 정보
            Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                // The player and character checked fields both carry the jewelry box notice state.
                request.checkedPlayerNotice = Define.Player.ToNoticeState(eNoticeState.JewelryBox);
                request.checkedCharacterNotice = Define.Player.ToNoticeState(eNoticeState.JewelryBox);
            }
        }
    }

    // 응답에 대한 처리를 구현한다.
    void OnCompleteCheckPlayingStates(int result, Protocol.Game.CheckPlayingStates.Response response)
    {
        switch (result)
        {
            // Result 0 is the success path: the server's player and character notices replace the
            // local ones, then the lobby notice is redrawn from them.
            case 0:
                {
                    if (response != null)
                    {
                        Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {
                            characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                            characterInfo.noticeStateInfo.UpdateLobbyNotice();
                        }
                    }
                }
                break;
            default:
                {
                    if (!Result.Common.IsValid(result))
                    {
                    }
                }
                break;
        }
    }
}
