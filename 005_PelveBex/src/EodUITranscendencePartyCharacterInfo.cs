/*
 * Controls one party slot in the transcendence matching window: its character model, name and
 * level labels, leader title, invite and leave buttons, and a 60-second invite timeout. The parent
 * window sets the slot's role through SetEodUITranscendencePartyCharacterInfo, which always reruns
 * Initialize first. It then fills the slot with CreateUIPlayer once a member's matching data
 * arrives. SetMatchingInvitingState arms the invite countdown that Update ticks each second, and
 * LeavePartyUser empties or promotes the slot when someone leaves. Clicks go to the parent for the
 * invite popup, or to the party manager for a kick, which is refused once the parent's start
 * countdown is at 1 or less.
 */
using System;
using System.Collections;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness;

public sealed class EodUITranscendencePartyCharacterInfo : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Parent window; OnClickInvateUser opens the invite popup through it.
    /// </summary>
    public  EodUITranscendenceMatching     m_mainParent;

    public  UnityEngine.GameObject          m_Player;
    public  UnityEngine.GameObject          m_leaderTitle;
    public  UnityEngine.GameObject          m_btnInvateUser;
    public  UnityEngine.GameObject          m_btnOutParty;          // 파티 나가기
    public  UnityEngine.GameObject          m_completeReady;        // 준비 완료.
    public  UnityEngine.GameObject          m_readyInvate;          // 초대 중... 카운트다운
    public  UnityEngine.GameObject          m_CharacterNameBack;

    public  UILabel     m_labelPartyLeader;
    public  UILabel     m_labelCharacterName;
    public  UILabel     m_labelCharacterLeve;
    public  UILabel     m_labelGuardianLevel;
    public  UILabel     m_labelCompleteReady;
    public  UILabel     m_labelReadyInvate;
    public  UILabel     m_labelBtnInvateUser;
    public  UILabel     m_labelBtnOutParty;
    public  UILabel     m_labelInvateCountDown;

    public  bool        m_checkInvateCountDown;
    /// <summary>
    /// Fraction of a second gathered toward the next invite tick.
    /// </summary>
    public  float       m_invateCountDownValue;
    /// <summary>
    /// Next number shown on the invite countdown; InitInviteCountDown sets it to 60.
    /// </summary>
    public  int         m_invateCountDownMaxNumber;

    public  eMatchingType		    m_nowMatchingType       = eMatchingType.eNone;  // 매칭 타입
    public  eMatchingUerType	    m_nowMatchingUserType   = eMatchingUerType.eNone;// 매칭 유저타입(파티원, 파티장, 파티원 초대 준비중)

    /// <summary>
    /// Taken from the created entity in CreateUIPlayer; SetPlayerCharacterInfo reads it, and
    /// CreateUIPlayer calls that only when it is non-null.
    /// </summary>
    private CharacterInfo   m_characterInfo = null; // 캐릭터 정보    
    /// <summary>
    /// Null while the slot is empty; LeavePartyUser and OnClicOutParty check it before use.
    /// </summary>
    public  EodEntity       m_pUIPlayer = null;     // MenuCharacter UI Object.
       
    #region Unity Method

    private void Update()
    {
        // Check Invite CountDown
        if (m_checkInvateCountDown == true)
        {
            // Each full second shows the current number and then decrements, so the label reads 60
            // down to 1; when the count reaches 0, the slot stops counting, shows the invite
            // button again and shows the timeout notice.
            m_invateCountDownValue += UnityEngine.Time.deltaTime;

            if (m_invateCountDownValue >= 1.0f)
            {
                m_invateCountDownValue = m_invateCountDownValue - 1.0f;

                SetInvateCountDownLabel(m_invateCountDownMaxNumber);

                m_invateCountDownMaxNumber--;

                // 매칭 카운트다운
                if (m_invateCountDownMaxNumber == 0)
                {
                    InitInviteCountDown();

                    ActiveBtnInvateUser(true);
                    ActiveReadyInvate(false);

                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(249), null, null, null); // 파티 초대가 시간 초과 되었습니다. 다시 초대해 주세요
                }
            }
        }
    }

    #endregion
    #region Unity Callback Method.

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Rerun by SetEodUITranscendencePartyCharacterInfo and LeavePartyUser; it also stops any
        // running invite countdown.
        InitializeText();

        m_nowMatchingType       = eMatchingType.eNone;
        m_nowMatchingUserType   = eMatchingUerType.eNone;

        InitInviteCountDown();

        ActiveLeaderTitle(false);

        ActiveBtnInvateUser(false);
        ActiveBtnOutParty(false);

        ActiveCompleteReady(false);
        ActiveReadyInvate(false);
    }

    /// <summary>
    /// Text 초기화
    /// </summary>
    private void InitializeText()
    {
        // The name, level and guardian labels stay blank until SetPlayerCharacterInfo fills them.
        m_labelPartyLeader.text         = string.Empty;
        m_labelBtnInvateUser.text       = string.Empty;
        m_labelBtnOutParty.text         = string.Empty;
        m_labelCompleteReady.text       = string.Empty;
        m_labelReadyInvate.text         = string.Empty;
        m_labelInvateCountDown.text     = string.Empty;

        m_labelCharacterName.text       = string.Empty;
        m_labelCharacterLeve.text       = string.Empty;
        m_labelGuardianLevel.text       = string.Empty;

        m_labelPartyLeader.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21286); // 파티장
        m_labelBtnInvateUser.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21287); // 유저 초대
        m_labelBtnOutParty.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21288); // 자진 퇴장
        m_labelCompleteReady.text       = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21289); // 준비 완료
        m_labelReadyInvate.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21290); // 초대 중...
    }

    /// <summary>
    /// 파티 초대 카운트다운 시작.
    /// </summary>
    private void InitInviteCountDown()
    {
        m_checkInvateCountDown          = false;
        m_invateCountDownValue          = 0.0f;
        // Sets the count but leaves it stopped; SetMatchingInvitingState starts it.
        m_invateCountDownMaxNumber      = 60;
    }

    /// <summary>
    /// 파티장 타이틀 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveLeaderTitle(bool bCheck)
    {
        NGUITools.SetActive(m_leaderTitle, bCheck);
    }

    /// <summary>
    /// 유저 초대 버튼 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveBtnInvateUser(bool bCheck)
    {
        NGUITools.SetActive(m_btnInvateUser, bCheck);
    }

    /// <summary>
    /// 파티 나가기 버튼 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveBtnOutParty(bool bCheck)
    {
        NGUITools.SetActive(m_btnOutParty, bCheck);
    }

    /// <summary>
    /// 준비 완료 텍스트 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveCompleteReady(bool bCheck)
    {
        NGUITools.SetActive(m_completeReady, bCheck);
    }

    /// <summary>
    /// 초대 중~ 텍스트 설정
    /// </summary>
    /// <param name="bCheck"></param>
    public void ActiveReadyInvate(bool bCheck)
    {
        NGUITools.SetActive(m_readyInvate, bCheck);
    }

    #endregion
    #region Matching Method.

    /// <summary>
    /// 초월한 어둠 파편에 들어가기 위한 유저 타입을 정하다.
    /// </summary>
    /// <param name="eType"></param>
    public void SetEodUITranscendencePartyCharacterInfo(eMatchingType eType)
    {
        // Initialize runs first, so the name labels and invite countdown are cleared before the
        // role is applied.
        Initialize();

        m_nowMatchingType = eType;

        SetBaseMatchingObjectState();
    }

    /// <summary>
    /// eMatching 에 따른 UI 상태 설정
    /// </summary>
    public void SetBaseMatchingObjectState()
    {
        // eNormal and eAuto have no case and keep the hidden state left by Initialize.
        switch( m_nowMatchingType )
        {
            case eMatchingType.eNone:   
                ActiveLeaderTitle(false);

                ActiveBtnInvateUser(false);
                break;

            case eMatchingType.eLeader: 
                ActiveLeaderTitle(true);

                ActiveBtnInvateUser(true);
                break;
        }        
    }

    /// <summary>
    /// 설정되지않은 유저인 경우 이름을 설정 해준다.
    /// </summary>
    public void SetOtherUserBaseName()
    {
        m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21297);	//"입장 대기 중"
    }

    /// <summary>
    /// 플레이어 캐릭터의 정보를 갖고 있는다.
    /// </summary>
    /// <param name="nGuardianLevel"></param>
    public void SetPlayerCharacterInfo(int nGuardianLevel)
    {
        // The guardian level comes from the matching data, not the character info; a level of 12
        // shows as "GD Lv.12".
        m_labelCharacterName.text   = m_characterInfo.Name;
        m_labelCharacterLeve.text   = string.Format("Lv.{0}", m_characterInfo.Level);
        m_labelGuardianLevel.text   = string.Format("GD Lv.{0}", nGuardianLevel);
    }

    /// <summary>
    /// 유저 정보 초기화
    /// </summary>
    public void SetOtherUserInfo()
    {
        m_labelCharacterName.text = string.Empty;
        m_labelCharacterLeve.text = string.Empty;
        m_labelGuardianLevel.text = string.Empty;
    }

    /// <summary>
    /// 플레이어 타입에 따른 매칭 오브젝트 상태 설정
    /// </summary>
    public void SetPlayerMatchingObjectState()
    {
        // Hides every slot button and status; CreateUIPlayer may then show the leave button.
        ActiveBtnInvateUser(false);
        ActiveBtnOutParty(false);

        ActiveCompleteReady(false);
        ActiveReadyInvate(false);
    }

    /// <summary>
    /// 파티원 UI 상태 설정
    /// </summary>
    public void SetOtherUserMatchingObjectState()
    {
        ActiveBtnInvateUser(false);			
        ActiveBtnOutParty(true);

        ActiveCompleteReady(true);
        ActiveReadyInvate(false);
    }

    /// <summary>
    /// UserType에 값에 따른 GameObject의 활성화 상태를 결정한다. - 초대할 유저 UI
    /// </summary>
    public void SetNoneUserMatchingObjectState()
    {
        ActiveBtnInvateUser(false);
        ActiveBtnOutParty(false);

        ActiveCompleteReady(false);
        ActiveReadyInvate(false);
    }

    /// <summary>
    /// 유저 초대 카운트다운 숫자 설정.
    /// </summary>
    /// <param name="nCountDown"></param>
    public void SetInvateCountDownLabel(int nCountDown)
    {
        m_labelInvateCountDown.text = nCountDown.ToString();	
    }

    /// <summary>
    /// 매칭중인 인원을 추가하다.
    /// </summary>
    public void SetMatchingInvitingState()
    {
        // Counting resumes from the values InitInviteCountDown last set, normally 60 and 0.
        m_checkInvateCountDown = true;

        ActiveBtnInvateUser(false);
        ActiveReadyInvate(true);
    }

    #endregion
    #region Create&Activate

    public void CreateUIPlayer(CharacterMatchingData pPartyUserData, int nInstanceID)        
    {
        // The parent window passes instance ID 0 for the leader slot and 1 for the member slot.
        m_pUIPlayer = EntityBuilder.CreateMatchingUIPlayer(pPartyUserData, nInstanceID);

         // Activation waits in a coroutine until async resource loads finish, while the placement
         // below runs at once.
         StartCoroutine(ActivatePlayer(m_pUIPlayer));		
        
        // Shrinks the model on screens taller than 16:9: a 2048x1536 screen gives 0.5625 / 0.75 =
        // 0.75, while 1920x1080 and wider screens clamp to 1.
        float nScreenRatio = UnityEngine.Screen.height / (float)UnityEngine.Screen.width;
        float nBackRatio = 0.5625f;//16:9
        float nRatio = nBackRatio / nScreenRatio;
 
        nRatio = nRatio > 1.0f ? 1.0f : nRatio;
 
        // Anchored under m_Player with zero local offset and rotation.
        m_pUIPlayer.transform.parent = m_Player.transform;
        m_pUIPlayer.transform.localPosition = UnityEngine.Vector3.zero;
        m_pUIPlayer.transform.localRotation = UnityEngine.Quaternion.identity;
        m_pUIPlayer.transform.localScale = new UnityEngine.Vector3(nRatio, nRatio, nRatio);

        UnityEngine.Animator anim = m_pUIPlayer.GetComponentInChildren<UnityEngine.Animator>();
        // Root motion is off, so animations do not move the model away from its anchor.
        if (anim != null)    anim.applyRootMotion = false;

        m_characterInfo = m_pUIPlayer.CharacterInfo;
        if( m_characterInfo != null )
        {
            SetPlayerCharacterInfo(pPartyUserData.m_nGuardianLevel);
            SetPlayerMatchingObjectState();

            // Only a member in a nonzero slot who is not the master gets the leave button.
            if (nInstanceID != 0 && pPartyUserData.m_bPartyMaster == false)
            {
                ActiveBtnOutParty(true);
            }            
        }
    }

    /// <summary>
    /// ActivatePlayer
    /// Activate Coroutine Method
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private IEnumerator ActivatePlayer( EodEntity player )
    {
        // Yields one frame at a time while any async resource load is pending.
        while( EodResourceManager.Get.HasResourceAsyncLoad )
        {
            yield return null;
        }

        player.gameObject.SetActive( true );			

        player.ActivateEntity( EodEntity.eState.Idle, false );
    }

    #endregion

    /// <summary>
    /// 파티원 강제 퇴장.
    /// </summary>
    /// <param name="strLeaveUserName"></param>
    /// <param name="strNewPartyMaster"></param>
    public void LeavePartyUser(string strLeaveUserName, string strNewPartyMaster)
    {
        // Only the slot whose entity carries the leaving name is cleared.
        if (m_pUIPlayer != null && m_pUIPlayer.Name == strLeaveUserName)
        {
            UnityEngine.Object.Destroy(m_pUIPlayer.gameObject);
            m_pUIPlayer = null;

            if (m_nowMatchingType == 0 || m_nowMatchingType == eMatchingType.eNone)
            {
                ActiveBtnInvateUser(true);
            }

            ActiveLeaderTitle(false);

            // UI 를 초기화 시켜야 한다.
            Initialize();
            // Initialize hides the invite button, so it is shown again last, which leaves the
            // emptied slot ready for a new invite.
            ActiveBtnInvateUser(true);
        }
        // 파티장도 변경 됐을때.
        else if (m_pUIPlayer != null && m_pUIPlayer.Name != strLeaveUserName && m_pUIPlayer.Name == strNewPartyMaster)
        {
            // This slot's player stayed and became the new master, so the slot gains the leader
            // title.
            ActiveLeaderTitle(true);
        }
    }
       
    #region Click Method.

    /// <summary>
    /// 파티원 초대 처리.
    /// </summary>
    public void OnClickInvateUser()
    {
        // Ignored with more than one touch; the parent enters the popup state and shows the invite
        // popup.
        if (UnityEngine.Input.touchCount > 1)     return;

        m_mainParent.SetOtherUserInvatePopup();
    }

    /// <summary>
    /// 파티 강퇴.
    /// </summary>
    public void OnClicOutParty()
    {
        if (UnityEngine.Input.touchCount > 1)     return;

        // 강제 퇴장 명령 카운트 다운 2 일때 불가능하기.
        EodUITranscendenceMatching uiTranscendenceMatching = EodUIManager.Get.GetUIUnit("TranscendenceMatching") as EodUITranscendenceMatching;
        if (uiTranscendenceMatching != null)
        {
            // No kick once the parent's countdown is at 1 or lower; if the matching window is not
            // found, the kick goes ahead.
            if (uiTranscendenceMatching.GetStartingCount() <= 1) return;
        }

        if (m_pUIPlayer != null)
        {
            // Kicks by the slot entity's name; an empty slot sends nothing.
            EodPartyClientManager.Get.SetPartyKick(m_pUIPlayer.Name);
        }
    }

    #endregion
}
