/*
 * Runs a chat panel: it mirrors the NGUI input field into m_strChatting, sends it through
 * EodChatServerManager according to the current tab, and shows messages as slot objects under a
 * UITable. Incoming messages come in through SetAddChattingInfo, wait in m_addChattingInfoList,
 * and Update turns them into slots on a later frame, keeping at most 20 rows. Opening and closing
 * slide the main panel with a TweenPosition between two stored positions. Three flags track this:
 * the open request, the finished open, and a close in progress, and the close and open guards
 * depend on them. Initialize runs each time the panel is made visible; it resets flags and labels
 * and hides every sub-object. Tab clicks rebuild the rows from the message list that the server
 * manager keeps for that tab, and macro buttons send stored registry strings under a click counter
 * that resets 3 seconds after the first click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;


public sealed class EodUIChatting : EodUIBase
{
    /// <summary>
    /// Panel moved by SetTweenPosition. Initialize, SetTweenPosition and OnFinishChattingWindow
    /// each fetch its TweenPosition component directly, so the object must carry one.
    /// </summary>
    public GameObject m_MainObject = null;
    public GameObject m_btnOpenChatting = null;
    public GameObject m_whisperTalkObject = null;
    public EodUIChannelChangePopup m_channelChagePopup = null;
    /// <summary>
    /// Re-initialized on every Initialize and on every OnClickGoToBack. Guild sends also use it to
    /// show the no-guild message.
    /// </summary>
    public EodUIChatingErrorMsg m_chattingErrorMsg = null;
    public EodUIMiniChattingMessage m_miniChattingMessage = null;
    public EodUIMessageMacroPopup m_messageMacroPopup = null;

    /// <summary>
    /// Parent of every message row. DeleteAllChattingSlotList destroys all of its children, and
    /// setting repositionNow makes the table lay the rows out again.
    /// </summary>
    public UITable m_UItable = null;
    public UIToggle m_TotalTab = null;
    public UIToggle m_WhisperTab = null;
    public UIToggle m_PartyTab = null;
    public UIToggle m_GuildTab = null;
    public UIInput m_inputChatting = null;
    public UILabel m_labelMacro = null;
    public UILabel m_labelEntranceChannel = null;
    public UILabel m_labelInputChatting = null;
    public UILabel m_labelBtnChangeChannel = null;
    public UILabel m_labelTotalTab = null;
    public UILabel m_labelWhisperTab = null;
    public UILabel m_labelPartyTab = null;
    public UILabel m_labelGuildTab = null;
    public UILabel m_labelWhisperTalk = null;
    /// <summary>
    /// Filled by SetEodUIChatting from the selected character. It stays empty when no character
    /// info is found.
    /// </summary>
    public string m_strCharacterName = string.Empty;
    /// <summary>
    /// Working copy of the input text. Update copies the field into it while the field is focused,
    /// and the filter, send and macro paths write it back into m_inputChatting.value.
    /// </summary>
    public string m_strChatting = string.Empty;
    /// <summary>
    /// Whisper target. It is set from the sender of an incoming whisper and from the recipient of
    /// an outgoing one, and SetTalkMsgState uses it to prefill "/w name ".
    /// </summary>
    public string m_strReceiveUserName = string.Empty;
    /// <summary>
    /// Text of the last message that went out. OnClickEnterTalk shows it in the speech bubble.
    /// </summary>
    public string m_strSaveChatting = string.Empty;
    /// <summary>
    /// Current tab. Tab clicks copy it to EodChatServerManager.m_eChattingType, and Initialize
    /// reads it back from there, so the chosen tab survives a re-show.
    /// </summary>
    public eChattingType m_eChattingType = eChattingType.eTotal;
    public Vector3 m_vecFrontPosition = Vector3.zero;
    public Vector3 m_vecBackPosition = Vector3.zero;
    /// <summary>
    /// Holds incoming messages until Update builds their rows. SetAddChattingInfo calls Add on it
    /// without a null check, so it must be assigned before the first message arrives.
    /// </summary>
    public List<CChattingMsgInfo> m_addChattingInfoList = null;
    /// <summary>
    /// Live rows in display order, with the oldest at index 0. That order is what lets
    /// CreateChattingSlot trim from the front.
    /// </summary>
    public List<EodUIChattingInfoSlot> m_chattingInfoSlotList = null;
    public bool m_chectChattingState = false;   ///채팅 화면 상태 (열려있는지, 닫혀있는지)
    public bool m_checkAddChattingInfo = false; ///채팅 Msg정보 및 슬롯 추가
    public bool m_checkWhisperTalk = false; ///귓속말 상태
    /// <summary>
    /// Set by OnClickGoToBack and cleared only in OnFinishChattingWindow after the close tween
    /// ends. While it is true, OnClickOpenChatting and OpenChattingWindow do nothing.
    /// </summary>
    public bool m_checkChattingCloseState = false;  ///채팅 닫는중
    /// <summary>
    /// Becomes true only when the open tween has finished. OnClickGoToBack requires it, so a close
    /// cannot start while the panel is still sliding in.
    /// </summary>
    public bool m_checkChattingOpenState = false;   ///채팅 열린상태
    public bool m_checkInpuState = false;   ///채팅 입력 상태
    public bool m_checkInputMacroTime = false;       ///채팅매크로 시간 체크 
    public bool m_checkContinueInputMacro = false;  ///채팅매크로 연속사용 제한
    /// <summary>
    /// Seconds the whisper nickname object has been shown. It resets to zero when the object hides.
    /// </summary>
    public float m_whisperDelayTime = 0.0f;
    /// <summary>
    /// Seconds since the first macro click of the current limit window.
    /// </summary>
    public float m_nowInputMacroTime = 0.0f;
    /// <summary>
    /// Macro clicks counted in the current window. Update compares it with 5.
    /// </summary>
    public int m_countInputMacro = 0;
    private void Awake()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// Each frame this syncs the input text, sends on focus loss, flushes queued incoming messages,
    /// and advances the whisper-name timer and the macro-limit timer.
    /// </summary>
    private void Update()
    {
        ///채팅입력창에 BackSpace 또는 Delete로 입력문자열을 지웠을때의 문자를 확인하는 부분
        if(m_inputChatting.isSelected == true)
        {
            if(m_checkInpuState == false)
            {
                // Remembers that the field held focus, so the focus-loss branch below runs exactly
                // once.
                m_checkInpuState = true;
            }
            UpdateChatting();
        }
        else
        {
            if(m_checkInpuState == true)
            {
                // The flag is cleared before syncing, so later unfocused frames skip this block.
                // The field's final text is copied before any send.
                m_checkInpuState = false;
                UpdateChatting();

                // On a device, leaving the field sends the text through OnClickEnterTalk. In the
                // editor this branch only syncs the text.
                if(Application.isEditor == false)
                {
                    OnClickEnterTalk();
                }
            }    
        }

        ///Msg정보 및 슬롯 추가하는 부분
        if(m_checkAddChattingInfo == true)
        {
            m_checkAddChattingInfo = false;
            // Because the flag is cleared here, queued messages are turned into rows at most once
            // per frame, however many arrived.
            CreateChattingSlot();
        }

        ///귀속말일때 상대방 닉네임이 5초뒤 사라지게 하는 부분
        if(m_checkWhisperTalk == true)
        {
            m_whisperDelayTime += Time.deltaTime;
            // The delay is summed from frame times. At 60 frames per second the nickname hides
            // after about 300 frames, wherever that 5 s is reached.
            if(m_whisperDelayTime >= 5.0f)
            {
                m_checkWhisperTalk = false;
                m_whisperDelayTime = 0.0f;
                ActiveWhisperTalkObject(false);
            }
        }

        ///채팅매크로 연속사용 시간을 체크하는 부분
        if(m_checkInputMacroTime == true)
        {
            if(m_countInputMacro >= 5)
            {
                // The flag is raised on the frame after the count reaches 5. Clicks 1 to 5
                // therefore go through, and a sixth click inside the same window is refused.
                m_checkContinueInputMacro = true;
            }
            m_nowInputMacroTime += Time.deltaTime;
            // Later clicks do not restart this timer, so the window runs 3 s from its first click.
            // After that the count and the block are cleared together.
            if(m_nowInputMacroTime >= 3.0f)
            {
                m_checkInputMacroTime = false;
                m_checkContinueInputMacro = false;
                m_nowInputMacroTime = 0.0f;
                m_countInputMacro = 0;
            }
        }
    }
    ///채팅입력창의 문자를 인식하는 부분
    void UpdateChatting()
    {
        // Copies the field into m_strChatting only when they differ. Backspace and Delete edits
        // are picked up the same way as typed characters.
        if(m_strChatting != m_inputChatting.value)
        {
            m_strChatting = m_inputChatting.value;
        }
    }

    ///채팅입력창에서 비속어를 순화한 문자로 변환하는 부분
    public void OnSubmit()
    {
        // Replaces each CHAT-type banned word with the localized cloaked text, one table entry at
        // a time. In the editor it is hooked to onChange and also runs before every send.
        List<BanFilterText> banFilterText = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType((eTextFilteringType)TABLE.eTextFilteringType.CHAT);
        foreach(BanFilterText data in banFilterText)
        {
            // string.Contains(string) is an ordinal, case-sensitive match, so a listed word in
            // different letter case is left unchanged.
            if(m_strChatting.Contains(data.text) == true)
            {
                string replaceText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.CloakedTaboo);
                m_inputChatting.value = m_strChatting.Replace(data.text, replaceText);
                // m_strChatting is kept in step with the field, so the next table entry is checked
                // against text that has already been replaced.
                m_strChatting = m_inputChatting.value;
            }
        }
    }

    ///채팅 정보슬롯 삭제 
    public void DeleteAllChattingSlotList()
    {
        // GetComponentInChildren<Transform> returns the table's own Transform because Unity checks
        // the object itself first. The loop therefore walks every direct child of the table,
        // including rows not held in m_chattingInfoSlotList.
        Transform chattingInfoSlotParent = m_UItable.transform.gameObject.GetComponentInChildren<Transform>();
        foreach(Transform chattingInfoSlot in chattingInfoSlotParent)
        {
            // Destroy takes effect at the end of the frame, so the children are still present for
            // the rest of this frame.
            Destroy(chattingInfoSlot.gameObject);
        }
        m_chattingInfoSlotList.Clear();
    }

    ///채팅 정보슬롯 리스트 삭제
    public void DeleteChattingSlotList()
    {

        // Destroys only the rows tracked in the list. Initialize uses this form, and tab switches
        // use DeleteAllChattingSlotList.
        foreach (EodUIChattingInfoSlot chattingInfoSlot in m_chattingInfoSlotList)
        {
            Destroy(chattingInfoSlot.gameObject);
        }
        m_chattingInfoSlotList.Clear();

    }
    ///채팅(열기) 활성화
    public void ActiveBtnOpenChatting(bool bCheck)
    {
        NGUITools.SetActive(m_btnOpenChatting, bCheck);
    }

    ///채팅 메인창 활성화
    public void ActiveMainObject(bool bCheck)
    {
        NGUITools.SetActive(m_MainObject, bCheck);
    }

    ///채널 체인지 창 활성화
    public void ActiveChannelChagePopup(bool bCheck)
    {
        NGUITools.SetActive(m_channelChagePopup.gameObject, bCheck);
    }

    ///귓속말시 닉네임 출력창 활성화
    public void ActiveWhisperTalkObject(bool bCheck)
    {
        NGUITools.SetActive(m_whisperTalkObject, bCheck);
    }

    ///채팅창 닫혀 있을때 미니 채팅 출력창 활성화
    public void ActiveMiniChattingMessage(bool bCheck)
    {
        NGUITools.SetActive(m_miniChattingMessage.gameObject, bCheck);
    }

    ///메크로입력 팝업창 활성화
    public void ActiveMessageMacroPopup(bool bCheck)
    {
        NGUITools.SetActive(m_messageMacroPopup.gameObject, bCheck);
    }

    /// <summary>
    /// Called from SetVisible(true). It clears labels, hooks the editor filter, destroys tracked
    /// rows, stops the tween, restores the tab from the server manager, resets the open, close and
    /// macro flags, hides every sub-object and loads the character name, in that order.
    /// </summary>
    public void Initialize()
    {   
        ///텍스트 초기화
        InitializeText();
        
        ///OnSubmit 델리게이트 실행
        if(Application.isEditor == true)
        {
            // Only in the editor, every change to the input runs the banned-word filter.
            EventDelegate.Add(m_inputChatting.onChange, OnSubmit);
        }

        ///채팅 정보 슬롯.채팅,비밀,파티,길드 탭 슬롯정보 파괴 후 리스트 리셋
        DeleteChattingSlotList();
        
        ///위치 TweenPosition 초기화 후
        m_MainObject.gameObject.GetComponent<TweenPosition>().enabled = false;

        ///채팅 연결끊김 경고창 초기화
        m_chattingErrorMsg.Initialize();

        ///채팅 형태 타입 설정
        m_eChattingType = EodChatServerManager.Get.m_eChattingType;
        

        ///채팅 Tween 정면, 후면 좌표 
        m_vecBackPosition = new Vector3(-560.0f,0.0f,0.0f);
        // Closing tweens to m_vecBackPosition and opening tweens to m_vecFrontPosition, and both
        // are changed only here.
        m_vecFrontPosition = new Vector3(-12.0f,0.0f,0.0f);
        
        ///채팅 변수 초기화
        m_strCharacterName = string.Empty;
        m_strReceiveUserName = string.Empty;
        m_chectChattingState = false;
        m_checkAddChattingInfo = false;
        m_checkWhisperTalk = false;
        m_checkChattingCloseState = false;
        m_checkChattingOpenState = false;
        m_checkInpuState = false;
        m_checkInputMacroTime = false;
        m_checkContinueInputMacro = false;
        m_nowInputMacroTime = 0.0f;

        ///전체 채팅 탭 초기화
        m_TotalTab.startsActive = true;

        ///채팅창 UI 활성/비활성화
        ActiveBtnOpenChatting(false);
        // Initialize leaves everything hidden, including the open button. Other code has to show
        // what it needs afterwards.
        ActiveMainObject(false);
        ActiveWhisperTalkObject(false);
        ActiveMiniChattingMessage(false);
        ActiveMessageMacroPopup(false);

        ///캐릭터 이름 셋팅
        SetEodUIChatting();

        ///채널체인지 창 비활성화
        ActiveChannelChagePopup(false);
    }

    ///UILabel Text 초기화
    private void InitializeText()
    {
        ///채팅창 관련 텍스트 초기화
        this.m_strChatting = string.Empty;
        // Every label is first blanked and the button and tab captions are then set from the
        // localized text table, so a language change takes effect on the next Initialize.
        this.m_strSaveChatting = string.Empty;
        this.m_labelEntranceChannel.text = string.Empty;
        this.m_labelInputChatting.text = string.Empty;
        this.m_labelMacro.text = string.Empty;
        this.m_labelBtnChangeChannel.text = string.Empty;
        this.m_labelTotalTab.text = string.Empty;
        this.m_labelWhisperTab.text = string.Empty;
        this.m_labelPartyTab.text = string.Empty;
        this.m_labelGuildTab.text = string.Empty;
        this.m_labelWhisperTalk.text = string.Empty;
        this.m_labelBtnChangeChannel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.CahatBoxChannelChengeText);
        this.m_labelTotalTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatBoxTotalTab);
        this.m_labelWhisperTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatBoxWhisperTab);
        this.m_labelPartyTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatBoxPartyTab);
        this.m_labelGuildTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatBoxGuildTab);
        this.m_labelMacro.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatingMacro);

    }

    ///채팅 정보 슬롯 생성
    public void CreateChattingSlotList()
    {
        ///채팅정보 슬롯
        UnityEngine.GameObject createChattingInfoSlot = EodUIManager.Get.CreateSubUI("ChattingInfoSlot");
        if (createChattingInfoSlot == null)
        {
            return;
        }

        // The rows come from the message list the server manager keeps for the current tab.
        List<CChattingMsgInfo> chattingMsgInfoList = new List<CChattingMsgInfo>();
        switch(m_eChattingType)
        {
            case eChattingType.eTotal :
                chattingMsgInfoList = EodChatServerManager.Get.m_chattingTotalMsgList;
                break;
            case eChattingType.eWhisper:
                chattingMsgInfoList = EodChatServerManager.Get.m_chattingWhisperMsgList;
                break;
            case eChattingType.eParty :
                break;
            case eChattingType.Guild :
                chattingMsgInfoList = EodChatServerManager.Get.m_chattingGuildMsgList;
                break;
        }

        // One row is built per stored message. There is no 20-row cap here, unlike
        // CreateChattingSlot, so the tab handlers and OnFinishChattingWindow clear the rows first.
        for (int i = 0; i < chattingMsgInfoList.Count; i++)
        {
            UnityEngine.GameObject child = NGUITools.AddChild(m_UItable.gameObject, createChattingInfoSlot);
            EodUIChattingInfoSlot chattingInfoSlot = child.GetComponent<EodUIChattingInfoSlot>();
            chattingInfoSlot.SetEodUIChattingInfoSlot(this, chattingMsgInfoList[i]);
            chattingInfoSlot.transform.localPosition = Vector3.zero;
            chattingInfoSlot.transform.localRotation = Quaternion.identity;
            chattingInfoSlot.transform.localScale = Vector3.one;
            // Each row gets a trigger BoxCollider whose center and size come from the slot itself,
            // so the collider matches the row's own content.
            chattingInfoSlot.transform.gameObject.AddComponent<BoxCollider>();
            chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().center = chattingInfoSlot.GetBoxColiderCenter();
            chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().size = chattingInfoSlot.GetBoxColiderSize();
            m_chattingInfoSlotList.Add(chattingInfoSlot);
        }

        // Repositioning is requested once, after all rows have been added, and the table
        // rearranges them.
        m_UItable.repositionNow = true;

    }

    /// 채팅정보슬롯
    public void CreateChattingSlot()
    {
        ///received
        if (this.m_addChattingInfoList != null)
        {
            ///채팅정보 슬롯
            UnityEngine.GameObject createChattingInfoSlot = EodUIManager.Get.CreateSubUI("ChattingInfoSlot");
            if (createChattingInfoSlot == null)
            {
                return;
            }

            for (int i = 0; i < m_addChattingInfoList.Count; i++)
            {
                UnityEngine.GameObject child = NGUITools.AddChild(m_UItable.gameObject, createChattingInfoSlot);
                EodUIChattingInfoSlot chattingInfoSlot = child.GetComponent<EodUIChattingInfoSlot>();
                chattingInfoSlot.SetEodUIChattingInfoSlot(this, m_addChattingInfoList[i]);
                chattingInfoSlot.transform.localPosition = Vector3.zero;
                chattingInfoSlot.transform.localRotation = Quaternion.identity;
                chattingInfoSlot.transform.localScale = Vector3.one;
                chattingInfoSlot.transform.gameObject.AddComponent<BoxCollider>();
                chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().isTrigger = true;
                chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().center = chattingInfoSlot.GetBoxColiderCenter();
                chattingInfoSlot.transform.gameObject.GetComponent<BoxCollider>().size = chattingInfoSlot.GetBoxColiderSize();
                m_chattingInfoSlotList.Add(chattingInfoSlot);
                // A cap of 20 rows is enforced with each added row. For example, with 20 rows and
                // 3 new messages, each add makes 21 and the oldest row is destroyed, so 20 remain.
                if (m_chattingInfoSlotList.Count > 20)
                {
                    Destroy(m_chattingInfoSlotList[0].gameObject);
                    m_chattingInfoSlotList.RemoveAt(0);
                }

                m_UItable.repositionNow = true;
            }

            // The queue is emptied so these messages are not built again the next time the flag is
            // raised.
            m_addChattingInfoList.Clear();

            m_UItable.repositionNow = true;
        }
        ///default
        else
        {

        }
    }
    /// UI visible
    public override void SetVisible(bool visible)
    {
        // The base class handles visibility first. Every show then fully resets the panel through
        // Initialize.
        base.SetVisible(visible);
        if (visible == true)
        {
            Initialize();
        }
    }

    public void SetEodUIChatting()
    {
        // The name is looked up by the selected character ID. When no info is found, the old name
        // stays; Initialize has already blanked it.
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            m_strCharacterName = characterInfo.Name;
        }
        else
        {
            
        }
    }

    ///채팅창을 열기/닫기 시 Tween 방향을 세팅하는 부분
    public void SetTweenPosition(eDirectPositionType eType)
    {
        // The front case slides from back to front (open), and the back case from front to back
        // (close), each over 1 second. ResetToBeginning is called after PlayForward, so the tween
        // restarts at its from position.
        switch(eType)
        {
            ///정면을 향할떈 (열때)
            case eDirectPositionType.eFront :
                m_MainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
                m_MainObject.gameObject.GetComponent<TweenPosition>().from = m_vecBackPosition;
                m_MainObject.gameObject.GetComponent<TweenPosition>().to = m_vecFrontPosition;
                m_MainObject.gameObject.GetComponent<TweenPosition>().duration = 1.0f;
                m_MainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
                m_MainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                break;
            ///후방을 향할때 (닫을때)
            case eDirectPositionType.eBack:
                m_MainObject.gameObject.GetComponent<TweenPosition>().enabled = true;
                m_MainObject.gameObject.GetComponent<TweenPosition>().from = m_vecFrontPosition;
                m_MainObject.gameObject.GetComponent<TweenPosition>().to = m_vecBackPosition;
                m_MainObject.gameObject.GetComponent<TweenPosition>().duration = 1.0f;
                m_MainObject.gameObject.GetComponent<TweenPosition>().PlayForward();
                m_MainObject.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                break;
        }
    }
    ///채팅창 닫힌 상태에서 채팅이 들어왔을 때 채팅 미니창 출력
    public void SetMiniChattingMessageInfo(CChattingMsgInfo pMsg)
    {
        // The mini message is shown first, and then it is given the message to display.
        ActiveMiniChattingMessage(true);
        m_miniChattingMessage.SetMiniChattingMessage(pMsg);
    }    
    ///채팅 데이터 저장
    public void SetAddChattingInfo(CChattingMsgInfo pMsg)
    {
        // Of the four message types, only a whisper changes state here. Its sender becomes the
        // reply target.
        switch (pMsg.chattingType)
        {
            ///전체 채팅일 경우
            case (int)MsgType.CHAT_TALK_DATA:
                {
                    
                }
                break;
            ///비밀 채팅일 경우
            case (int)MsgType.CHAT_WHISPER_DATA:
                {
                    m_strReceiveUserName = pMsg.strSender;
                }
                break;
            ///파티 채팅일 경우
            case (int)MsgType.CHAT_PARTY_DATA:
                {

                }
                break;
            ///길드 채팅일 경우
            case (int)MsgType.CHAT_GUILD_DATA:
                {

                }
                break;
        }

        // On the whisper tab, while the input is not focused, it is refilled with
        // "/w <last sender> ".
        if(m_eChattingType == eChattingType.eWhisper && false == m_inputChatting.isSelected)
        {
            SetTalkMsgState(m_eChattingType, m_strReceiveUserName);
        }

        // Only a message for the current tab is shown (the total tab takes every type).
        if(m_eChattingType == eChattingType.eTotal || (int)m_eChattingType == pMsg.chattingType)
        {
            // The message is only queued here. Update builds its row on a later frame when it sees
            // m_checkAddChattingInfo.
            m_addChattingInfoList.Add(pMsg);
            m_checkAddChattingInfo = true;
        }
    }

    /// <summary>
    /// Resets the input for a tab. Whisper with target "Bob" gives "/w Bob ", whisper with no
    /// target gives "/w ", total and guild give an empty field, and the party tab leaves the field
    /// untouched.
    /// </summary>
    public void SetTalkMsgState(eChattingType chattingType, string strUserName)
    {        
        ///채팅 타입에 따른 채팅입력창
        m_strChatting = string.Empty;
        switch (chattingType)
        {
            case eChattingType.eTotal :
                m_inputChatting.value = m_strChatting;
                break;
            case eChattingType.eWhisper :
                if (strUserName == string.Empty || strUserName == null || strUserName == string.Empty)
                {
                    m_strChatting = "/w ";
                }
                else
                {
                    m_strChatting = string.Format("/w {0} ", strUserName);
                }
                m_inputChatting.value = m_strChatting;
                break;
            case eChattingType.eParty :
                break;
            case eChattingType.Guild:
                m_inputChatting.value = m_strChatting;
                break;
        }
    }

    public void SetSpeechBubble(eChattingType chattingType, string strUserName, string strMessage)
    {   
        // A bubble is made only on the total tab, for a user found by name in the current scene's
        // lobby. Any other tab, or a name not found, produces no bubble.
        EodEntity entity = null;
        switch (chattingType)
        {
            case eChattingType.eTotal :
                entity = EodSceneManager.Get.CurrentScene.GetLobbyEntity(strUserName);                
                break;
            case eChattingType.eWhisper :                
                break;
            case eChattingType.eParty :              
                break;
            case eChattingType.Guild :                
                break;
        }

        if(entity != null)
        {
            // Any existing bubble for the user is removed first, so each user shows at most one.
            EodSpeechBubbleManager.Get.RemoveSpeechBubble(strUserName);
            EodSpeechBubbleManager.Get.CreateSpeechBubbl(entity, strUserName, strMessage);
        }
        else
        {
            return;
        }
    }

    ///채팅 메세지 전송
    public void SendChattingMessage()
    {
        // Builds a local copy of the outgoing message (errorCode 0, sendType 2), sends the text to
        // the chat server for the current tab and records the copy with AddMyChattingInfo.
        // m_strSaveChatting is set for total, valid whisper and guild sends.
        switch (m_eChattingType)
        {
            ///전체채팅일 경우
            case eChattingType.eTotal :
                ///단순 보기용 데이터 정보
                CChattingMsgInfo totalInfo = new CChattingMsgInfo();
                totalInfo.strSender         = EodDataManager.Get.Nickname;
                totalInfo.strOpt            = string.Empty;
                totalInfo.errorCode         = 0;
                totalInfo.sendType          = 2;
                totalInfo.chattingType      = (int)MsgType.CHAT_TALK_DATA;
                totalInfo.strMsg            = m_strChatting;

                ///채팅 서버 전송 (채팅메시지)
                EodChatServerManager.Get.CmdUChannelChat(m_strChatting);
                ///채팅 채팅 정보 저장
                EodChatServerManager.Get.AddMyChattingInfo(totalInfo);
                ///채팅 메뉴 시간 정산을 위한 데이터 저장
                m_strSaveChatting = m_strChatting;
                break;
            ///비밀채팅일 경우
            case eChattingType.eWhisper :
                ///채팅 메시지 태그 확인
                string[] msgTagTemp = m_strChatting.Split(' ');                
                
                ///단순 보기용 데이터 정보
                CChattingMsgInfo whisperInfo    = new CChattingMsgInfo();
                whisperInfo.strSender           = EodDataManager.Get.Nickname;
                whisperInfo.strOpt              = string.Empty;
                whisperInfo.errorCode           = 0;
                whisperInfo.sendType            = 2;
                whisperInfo.chattingType        = (int)MsgType.CHAT_WHISPER_DATA;

                ///보내는 문자열 유효성 체크 (/w 닉네임 안보내면 받음)
                if (msgTagTemp.Length >= 3)
                {
                    string user = string.Empty;
                    string msg = string.Empty;
                    int count = 0;
                    foreach (string comment in msgTagTemp)
                    {
                        if(count == 0 && comment == " ")
                        {
                            return;
                        }
                        if(count == 1)
                        {
                            // A second token that is itself "/w" aborts the send without a
                            // message.
                            if(comment == "/w")
                            {
                                return;
                            }
                            user = comment;
                        }
                        else if(count >= 2)
                        {
                            // The remaining tokens are joined with a trailing space. ["hello",
                            // "there"] becomes "hello there ".
                            msg += comment + " ";
                        }
                        count++;
                    }
                    // Whitespace-only text stops the send. For the "/w Bob " case the message is "
                    // ", which trims to empty.
                    if (msg.Trim().Length == 0)
                    {
                        return;
                    }
                    // The recipient becomes the reply target, so SetTalkMsgState afterwards
                    // prefills "/w Bob ".
                    m_strReceiveUserName = user;
                    whisperInfo.strMsg = msg;
                    // In the local copy, strSender holds the recipient's name and not the
                    // player's.
                    whisperInfo.strSender = user;
                    // Index 2 of the split array is overwritten with the joined message before the
                    // array goes to the server manager.
                    msgTagTemp[2] = msg;
                    ///채팅 서버 전송 (채팅메시지)
                    EodChatServerManager.Get.CmdUWhisperChat(msgTagTemp);
                    ///채팅 정보 저장
                    EodChatServerManager.Get.AddMyChattingInfo(whisperInfo);
                    ///채팅 Speech 시간 정산을 위한 데이터 저장
                    m_strSaveChatting = msg;
                }
                else
                {
                }
                break;
            ///파티채팅일 경우
            case eChattingType.eParty :
                ///단순 보기용 데이터 정보
                CChattingMsgInfo partyInfo = new CChattingMsgInfo();
                partyInfo.strSender         = EodDataManager.Get.Nickname;
                partyInfo.strOpt            = string.Empty;
                partyInfo.errorCode         = 0;
                partyInfo.sendType          = 2;
                partyInfo.chattingType      = (int)MsgType.CHAT_PARTY_DATA;
                break;
            ///길드채팅일 경우
            case eChattingType.Guild :
                ///길드 유무를 판단
                if(EodDataManager.Get.m_GuildName == string.Empty || EodDataManager.Get.m_GuildName == string.Empty)
                {
                    ///길드가 없을 경우 채팅 길드 없음 메세지 출력
                    m_chattingErrorMsg.SetChatingErrorMsg(eChattingErrorMasType.eNotGuild);
                }
                else
                {
                    ///단순 보기용 데이터 정보
                    CChattingMsgInfo guildInfo = new CChattingMsgInfo();
                    guildInfo.strSender         = EodDataManager.Get.Nickname;
                    guildInfo.strOpt            = string.Empty;
                    guildInfo.errorCode         = 0;
                    guildInfo.sendType          = 2;
                    guildInfo.chattingType      = (int)MsgType.CHAT_GUILD_DATA;
                    guildInfo.strMsg            = m_strChatting;
                    ///채팅 서버 전송 (채팅메시지)
                    EodChatServerManager.Get.CmdGuildChat(m_strChatting, EodDataManager.Get.m_GuildName);
                    ///채팅 정보 저장
                    EodChatServerManager.Get.AddMyChattingInfo(guildInfo);
                    ///채팅 메뉴 시간 정산을 위한 데이터 저장
                    m_strSaveChatting = m_strChatting;
                }
                break;
        }
        return;
    }

    public void SetNowEntranceChannelDescription()
    {
        m_labelEntranceChannel.text = string.Empty;
        // A channel number below 1 shows a fixed notice. The leading [ff0000] is an NGUI color tag
        // that makes it red.
        if (EodChatServerManager.Get.m_nowConnecktingChannel < 1)
        {
            m_labelEntranceChannel.text = "[ff0000]채팅 채널에 연결이 되지 않았습니다.";
        }
        else
        {
            // The connected channel number is passed to string.Format as its only argument,
            // filling the localized template.
            m_labelEntranceChannel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatingDescription_1), EodChatServerManager.Get.m_nowConnecktingChannel);
        }
    }

    IEnumerator StartCroutineEntranceChannelDescription()
    {
        // Checks once per frame until the chat server join succeeds, then writes the channel text.
        // OnClickCloseChatting stops it by name.
        while (!EodChatServerManager.Get.m_checkChatServerJoinSuccess)
        {
            yield return false;
        }
        SetNowEntranceChannelDescription();
    }

    /// 부모로 부터 받는 이벤트 ///
    /// 채팅창 열기 
    public void OpenChattingWindow()
    {
        // Opens only when the panel is closed and no close tween is still running.
        if (m_chectChattingState == false && m_checkChattingCloseState == false)
        {
            OnClickOpenChatting();
        }
    }

    ///메크로 입력 인풋 전송
    public void SendRegInputMacroMessage(int nNumber)
    {
        // Numbers 1 to 5 read the matching stored macro. Any other number leaves the text empty,
        // and nothing is sent.
        string strSayMsg = string.Empty;
        switch (nNumber)
        {
            case 1:
                ///reg 정보 (레지스트리 : 채팅 입력 메세지 1)
                strSayMsg = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage1);
                break;
            case 2:
                ///reg 정보 (레지스트리 : 채팅 입력 메세지 2)
                strSayMsg = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage2);
                break;
            case 3:
                ///reg 정보 (레지스트리 : 채팅 입력 메세지 3)
                strSayMsg = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage3);
                break;
            case 4:
                ///reg 정보 (레지스트리 : 채팅 입력 메세지 4)
                strSayMsg = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage4);
                break;
            case 5:
                ///reg 정보 (레지스트리 : 채팅 입력 메세지 5)
                strSayMsg = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage5);
                break;
        }
        if (strSayMsg != string.Empty || strSayMsg != string.Empty)
        {
            switch (m_eChattingType)
            {
                case eChattingType.eTotal:
                    // SetTalkMsgState clears the field first. The macro text then replaces it and
                    // is sent as a normal message.
                    SetTalkMsgState(m_eChattingType, m_strCharacterName);
                    m_strChatting = strSayMsg;
                    m_inputChatting.value = m_strChatting;
                    OnClickEnterTalk();
                    break;
                case eChattingType.eWhisper:                    
                    // A whisper macro is appended to the prefix, so target "Bob" and macro "hi"
                    // give "/w Bob hi". With no known target the prefix stays "/w " and nothing is
                    // sent.
                    SetTalkMsgState(m_eChattingType, m_strReceiveUserName);
                    if (m_strReceiveUserName != string.Empty && m_strReceiveUserName != string.Empty)
                    {
                        string strBefore = string.Format("{0}{1}", m_strChatting, strSayMsg);
                        m_strChatting = strBefore;
                        m_inputChatting.value = m_strChatting;
                        OnClickEnterTalk();
                    }
                    break;
                case eChattingType.Guild:
                    SetTalkMsgState(m_eChattingType, m_strCharacterName);
                    m_strChatting = strSayMsg;
                    m_inputChatting.value = m_strChatting;
                    OnClickEnterTalk();
                    break;
            }
        }
        else
        {
            return;
        }
    }

    ///메크로 타이머
    public bool CheckContinueInputMacroTime()
    {
        // Starts or continues the limit window and counts this click. It returns the block flag as
        // Update last set it, so the click that reaches 5 is still allowed.
        m_checkInputMacroTime = true;
        m_countInputMacro++;
        return m_checkContinueInputMacro;
    }

    /// 버튼 이벤트
    ///전체 탭모드
    public void ClickTotalTab()
    {
        // Input is ignored while more than one finger touches the screen.
        if(UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // A tab handler runs only when its own toggle is on, so switching tabs rebuilds once, for
        // the tab that was just selected.
        if (m_TotalTab.value == false)
        {
            return;
        }

        // All rows are removed, the tab is stored locally and in the server manager, and the input
        // is reset. The new tab's rows are built only if the panel is open, because opening builds
        // them anyway.
        DeleteAllChattingSlotList();        m_eChattingType = eChattingType.eTotal;        EodChatServerManager.Get.m_eChattingType = m_eChattingType;        SetTalkMsgState(m_eChattingType, string.Empty);        if (m_chectChattingState == true)        {            CreateChattingSlotList();        }
    }
    ///비밀 탭모드
    public void ClickWhisperTab()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        if (m_WhisperTab.value == false)
        {
            return;
        }

        // The whisper tab prefills the input with the last known target.
        DeleteAllChattingSlotList();        m_eChattingType = eChattingType.eWhisper;        EodChatServerManager.Get.m_eChattingType = m_eChattingType;        SetTalkMsgState(m_eChattingType, m_strReceiveUserName);        if (m_chectChattingState == true)        {            CreateChattingSlotList();        }
    }
    
    ///파티 탭모드
    public void ClickPartyTab()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        if (m_PartyTab.value == false)
        {
            return;
        }
        // Same switch as the other tabs, but the input text is not reset.
        DeleteAllChattingSlotList();        m_eChattingType = eChattingType.eParty;        EodChatServerManager.Get.m_eChattingType = m_eChattingType;        if (m_chectChattingState == true)        {            CreateChattingSlotList();        }
    }
    ///길드 탭모드
    public void ClickGuildTab()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        if (m_GuildTab.value == false)
        {
            return;
        }

        // Same as the total tab but selects the guild tab, and the input is cleared.
        DeleteAllChattingSlotList();        m_eChattingType = eChattingType.Guild;        EodChatServerManager.Get.m_eChattingType = m_eChattingType;        SetTalkMsgState(m_eChattingType, string.Empty);        if (m_chectChattingState == true)        {            CreateChattingSlotList();        }
    }
    ///채팅 (닫기)창 닫기가 완료되었을 때 연출부
    public void OnFinishChattingWindow()
    {
        // The tween is switched off once a slide has finished, so it stops driving the panel
        // position.
        m_MainObject.gameObject.GetComponent<TweenPosition>().enabled = false;

        // Once closing has finished, both tween flags are cleared, every row is destroyed and the
        // panel and channel popup are hidden. Once opening has finished, only the open-finished
        // flag is set.
        if(m_chectChattingState == false)
        {
            m_checkChattingCloseState = false;
            m_checkChattingOpenState = false;

            DeleteAllChattingSlotList();

            ActiveChannelChagePopup(false);
            ActiveMainObject(false);
        }
        else
        {
            ///채팅창이 다시 열릴때 체크
            m_checkChattingOpenState = true;
        }
    }
    ///채팅입력창 갱신 체크 델리게이트
    public void OnChange()
    {
        // Any change to the watched input is treated as an enter press and goes through
        // OnClickEnterTalk's checks.
        OnClickEnterTalk();
    }
    ///채팅 전체 부 후방으로 이동
    public void OnClickGoToBack()
    {
        m_chattingErrorMsg.Initialize();
        // Only a fully opened panel with no close pending leaves the chat state. Repeated presses
        // during a close are ignored.
        if (m_checkChattingCloseState == false)
        {
            if (m_chectChattingState == true)
            {
                if (m_checkChattingOpenState == true)
                {
                    ///채팅창 닫힘 체크
                    m_checkChattingCloseState = true;
                    EodStateManager.Get.OutState();
                }
            }
        }
    }

    ///채팅 (닫기)클릭
    public void OnClickCloseChatting()
    {
        // The open flag is cleared before the tween starts. OnFinishChattingWindow reads it to
        // decide that the panel should be hidden.
        m_chectChattingState = false;

        ActiveMessageMacroPopup(false);

        SetTweenPosition(eDirectPositionType.eBack);

        // This stops the channel-text polling. Stopping by name works only because
        // OnClickOpenChatting starts the coroutine with the same string name.
        StopCoroutine("StartCroutineEntranceChannelDescription");
    }

    ///채팅 (열기)클릭
    public void OnClickOpenChatting()
    {
        if (m_checkChattingCloseState == false)
        {
            ///상태 정보 저장
            EodStateManager.Get.InState(eStatePosition.ChattingWindow);
            // The open flag is set before the tween, so OnFinishChattingWindow takes its opened
            // branch when the slide ends.
            m_chectChattingState = true;
            m_checkChattingCloseState = false;
            ActiveMainObject(true);
            ActiveWhisperTalkObject(false);
            ActiveMiniChattingMessage(false);
            SetTweenPosition(eDirectPositionType.eFront);
            // Rows are built at once from the current tab's stored list while the panel slides in.
            CreateChattingSlotList();

            StartCoroutine("StartCroutineEntranceChannelDescription");
        }
    }
    
    ///채팅 채널 변경 오픈 버튼 클릭
    public void OnClickChangeChannel()
    {
        // Before the server join succeeds, an OK message with the loading text appears instead of
        // the channel popup, and the state manager enters its OK-message state.
        if (EodChatServerManager.Get.m_checkChatServerJoinSuccess == false)
        {
            ///상태 정보 저장 (채팅 경고창 상태)
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            ///채팅 채널 접속이 실패되었을 때 OK 버튼 메세지를 출력한다.
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.ChatingServerLoddingText));
            return;
        }
        ///채팅 채널 변경창 호출
        ActiveChannelChagePopup(true);
        m_channelChagePopup.SetEodUIChannelChangePopup();
    }

    ///채팅 입력창 값이 있을 때 엔터 클릭
    public void OnClickEnterTalk()
    {
        // More than one touch cancels the send.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        // An empty text does nothing. Any non-empty text is sent, including whitespace on the
        // total and guild tabs.
        if (m_strChatting.Length > 0)
        {
            /// 유니티 편집창에서 OnSubmit 델리게이트 실행
            if (Application.isEditor == true)
            {
                // In the editor the filter runs once more right before sending. On a device it is
                // not called here.
                OnSubmit();
            }
            SendChattingMessage();
            // The input is reset after sending; on the whisper tab it is refilled with the target
            // that SendChattingMessage may just have changed.
            SetTalkMsgState(m_eChattingType, m_strReceiveUserName);
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if(characterInfo != null)
            {
                // The bubble shows m_strSaveChatting, the text saved by SendChattingMessage, under
                // the selected character's name.
                SetSpeechBubble(m_eChattingType, characterInfo.Name, m_strSaveChatting);
            }
            else
            {
                
            }
        }
        else
        {
        }
    }

    ///채팅가이드북 버튼 클릭
    public void OnClickGuide()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        
        // The state manager enters the guidebook state and the guidebook opens only when a
        // guidebook unit was actually produced.
        EodUIGuidebook guidebook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
        if(guidebook != null)
        {
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebook.SetVisible(true);

            ///가이드북의 채팅 가이드(1018001) 카테고리 찾아가기
            guidebook.LinkGuideCatagory(1018001);
        }
    }

    ///채팅매크로 버튼 클릭
    public void OnClickMacroInput()
    {
        // Opens the macro popup and fills it through SetMessageMacroPopup.
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        ActiveMessageMacroPopup(true);
        m_messageMacroPopup.SetMessageMacroPopup();
    }

    ///채팅매크로 버튼 1 클릭
    public void OnclickInputMacro1()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // When the limit is hit, a global flag is raised, an OK popup with the limit text appears
        // and this click sends nothing.
        if (CheckContinueInputMacroTime() == true)
        {
            ///체크 체팅 연속 사용 제한(팝업)
            EodGameManager.Get.CheckOverChattingInputTime = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.OverChattingInputTime));
            return;
        }
        
        // While the global flag set above stays raised, macro clicks are counted but send nothing.
        if (EodGameManager.Get.CheckOverChattingInputTime == false)
        {
            SendRegInputMacroMessage(1);
        }
    }
    
    ///채팅매크로 버튼 2 클릭
    public void OnclickInputMacro2()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // Same limit check as OnclickInputMacro1, and then macro slot 2 is sent.
        if (CheckContinueInputMacroTime() == true)
        {
            ///체크 체팅 연속 사용 제한(팝업)
            EodGameManager.Get.CheckOverChattingInputTime = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.OverChattingInputTime));
            return;
        }

        if (EodGameManager.Get.CheckOverChattingInputTime == false)
        {
            SendRegInputMacroMessage(2);
        }
    }

    ///채팅매크로 버튼 3 클릭
    public void OnclickInputMacro3()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // Same limit check as OnclickInputMacro1, and then macro slot 3 is sent.
        if (CheckContinueInputMacroTime() == true)
        {
            ///체크 체팅 연속 사용 제한(팝업)
            EodGameManager.Get.CheckOverChattingInputTime = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.OverChattingInputTime));
            return;
        }

        if (EodGameManager.Get.CheckOverChattingInputTime == false)
        {
            SendRegInputMacroMessage(3);
        }
    }

    ///채팅매크로 버튼 4 클릭
    public void OnclickInputMacro4()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // Same limit check as OnclickInputMacro1, and then macro slot 4 is sent.
        if (CheckContinueInputMacroTime() == true)
        {
            ///체크 체팅 연속 사용 제한(팝업)
            EodGameManager.Get.CheckOverChattingInputTime = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.OverChattingInputTime));
            return;
        }

        if (EodGameManager.Get.CheckOverChattingInputTime == false)
        {
            SendRegInputMacroMessage(4);
        }
    }

    ///채팅매크로 버튼 5 클릭
    public void OnclickInputMacro5()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }
        // Same limit check as OnclickInputMacro1, and then macro slot 5 is sent.
        if (CheckContinueInputMacroTime() == true)
        {
            ///체크 체팅 연속 사용 제한(팝업)
            EodGameManager.Get.CheckOverChattingInputTime = true;
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TABLE.eTextRef.OverChattingInputTime));
            return;
        }

        if (EodGameManager.Get.CheckOverChattingInputTime == false)
        {
            SendRegInputMacroMessage(5);
        }
    }
}
