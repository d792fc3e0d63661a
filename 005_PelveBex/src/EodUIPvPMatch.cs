/*
 * Drives the PvP match screen. It shows both players' rank info, then runs a countdown that spawns
 * a number label about once a second and finally sends the arena entry request. For a replay match
 * it first fetches the opponent's rank data and then the player's own from the rank server, and
 * only then starts that countdown. Update polls a set of flags: the countdown flag, two resend
 * timers that repeat each rank request every 3 seconds, and a 60-second timeout for the whole
 * exchange. StartCoroutineMatchingUser waits on flags that the two receive callbacks clear, so the
 * two requests run one after the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIPvPMatch : EodUIBase
{
    public EodUIPvPCharacterInfo m_PvPMyInfo;
    public EodUIPvPCharacterInfo m_PvPUerInfo;
    public UILabel m_LabelPvPStartDesc;

    public GameObject m_MainObject;

    public GameObject m_PvPStartCount;

    public WelraRel.PvpUserData m_rankingMyInfo = null;
    public WelraRel.PvpUserData m_rankingUserInfo = null;

    /// <summary>
    /// Held true while the coroutine waits for the opponent's rank reply;
    /// SetReceiveReplayMatchingUserInfo clears it, which releases the coroutine's first wait loop.
    /// </summary>
    public bool m_checkMatchingUserReplay = false;
    /// <summary>
    /// While true, Update resends the opponent rank request every 3 seconds, counting the time in
    /// m_nowMatchingUserReplayOverTime.
    /// </summary>
    public bool m_checkMatchingUserReplayOverTime = false;
    /// <summary>
    /// Same role as the opponent flag above but for the player's own rank reply;
    /// SetReceiveReplayMatchingPlayerInfo clears it and so ends the coroutine's second wait.
    /// </summary>
    public bool m_checkPlayerReplay = false;
    public bool m_checkPlayerReplayOverTime = false;

    /// <summary>
    /// Arms the 60-second timeout in Update for the whole replay exchange. The coroutine clears it
    /// once both replies are in, and the timeout handler clears it too, so the error message is
    /// shown only once.
    /// </summary>
    public bool m_checkRequestReplayMatching = false;

    /// <summary>
    /// Runs the countdown in Update; it is set only after the rank info of both sides has been put
    /// on screen.
    /// </summary>
    public bool m_CheckPvPStar = false;
    float       m_StarCountMaxTime = 0.0f;
    float       m_StarCountTime = 0.0f;

    float       m_OneCountValue = 0.0f;

    public float m_nowMatchingUserReplayOverTime = 0.0f;
    public float m_nowPlayerReplayOverTime = 0.0f;

    public float m_waitReplayTime = 0.0f;

    private int m_NowCount = 0;

    private string m_strReplayMatchinUserName;
    void Awake()
    {
        // Countdown values: m_StarCountTime starts at 6 and m_NowCount copies it, so the first
        // whole-second tick in Update spawns a label showing 5. Closing the window resets the time
        // to m_StarCountMaxTime, which is 5.
        m_StarCountMaxTime = 5.0f;
        m_StarCountTime = 6.0f;
        m_NowCount = (int)m_StarCountTime;
        m_OneCountValue = 0.0f;
    }

    void Start()
    {
        // Asks the UI manager for the "DungeonEntrance" unit and hides it when one is returned.
        EodUIDungeonEntrance pEodUIDungeonEntrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance", null) as EodUIDungeonEntrance;
        if( pEodUIDungeonEntrance != null )
            pEodUIDungeonEntrance.SetVisible( false );
    }

    void Update()
    {
        // Two timers run together: m_StarCountTime counts down to the start, and m_OneCountValue
        // counts up to one second for each label. On a first run after SetVisible(true), the start
        // time is 5.5 s and m_NowCount is 6, so labels 5, 4, 3, 2 and 1 appear at about 1 to 5
        // seconds and StartPvP fires at about 5.5 seconds.
        if( m_CheckPvPStar == true )
        {
            m_StarCountTime -= Time.deltaTime;
            if( m_StarCountTime <= 0.0f )
            {
                // The time is reset and the flag cleared before StartPvP is called, so the arena
                // entry request goes out once per countdown.
                m_StarCountTime = 6.0f;
                m_CheckPvPStar = false;

                StartPvP();
            }

            m_OneCountValue += Time.deltaTime;
            if( m_OneCountValue >= 1.0f )
            {
                // Resets the one-second accumulator to zero instead of carrying the fraction over
                // into the next second.
                m_OneCountValue -= m_OneCountValue;
                m_NowCount -= 1;

                CreatePVPStageCount(m_NowCount);
            }
        }

        if(m_checkMatchingUserReplayOverTime == true)
        {
            // The accumulator restarts at zero after each resend, so the request repeats every 3
            // seconds until the reply clears the flag.
            m_nowMatchingUserReplayOverTime += Time.deltaTime;

            if(m_nowMatchingUserReplayOverTime >= 3.0f)
            {
                m_nowMatchingUserReplayOverTime = 0.0f;

                EodRankServerManager.Get.CmdPvpNickRank( eRankUIStateType.ePvPMatchingReplay, m_strReplayMatchinUserName );
            }
        }

        if(m_checkPlayerReplayOverTime == true)
        {
            m_nowPlayerReplayOverTime += Time.deltaTime;

            if(m_nowPlayerReplayOverTime >= 3.0f)
            {
                m_nowPlayerReplayOverTime = 0.0f;

                // Resends the request for the player's own rank, using the selected character's
                // name, every 3 seconds while waiting.
                PelveBex.EvilOfDarkness.Data.CharacterInfo pCharData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                EodRankServerManager.Get.CmdPvpMyNickRank( eRankUIStateType.ePvPMatchingReplay, pCharData.Name );
            }
        }

        if(m_checkRequestReplayMatching == true)
        {
            m_waitReplayTime += Time.deltaTime;

            // After 60 seconds without both replies, this resets the replay flags and stops the
            // coroutine using the same string name it was started with; Unity's string overload of
            // StopCoroutine only stops coroutines started by name. It then drops the waiting UI
            // and shows text 268, whose OK button sends the player to town.
            if(m_waitReplayTime >= 60.0f)
            {
                InitPvPMatchingReplayInfo();

                StopCoroutine("StartCoroutineMatchingUser");
                EodUIManager.Get.RemoveWaitingUI();
                EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(268), OnMessagePvPMatchingReplayError, null );
            }
        }
    }

    public void UpdatePVPStageStartCount()
    {

    }

    /// <summary>
    /// Starts a normal, non-replay match: it stores both rank records, fills the label and both
    /// character panels, then arms the countdown.
    /// </summary>
    public void SetEodPvPMatch(WelraRel.PvpUserData pMyRank, WelraRel.PvpUserData pUserRank)
    {
        m_rankingMyInfo = pMyRank;
        m_rankingUserInfo = pUserRank;

        ActiveStatrCount( true );
        SetPvPStartDesc();
        SetPvPCharacterInfo();

        m_CheckPvPStar = true;
    }

    /// <summary>
    /// Starts a replay match against the named user. The flags set here arm the resend timer and
    /// the 60-second timeout before the coroutine sends the first request.
    /// </summary>
    public void SetEodPvPReplayMatching(string strUserName)
    {
        InitializeText();
        
        m_strReplayMatchinUserName = strUserName;

        m_checkRequestReplayMatching = true;
        m_checkMatchingUserReplay = true;
        m_checkMatchingUserReplayOverTime = true;
        m_nowMatchingUserReplayOverTime = 0.0f;

        StartCoroutine("StartCoroutineMatchingUser");
    }

    /// <summary>
    /// Clears all countdown and replay state, timers included, so a reopened window starts fresh;
    /// it also sets the countdown start time to 5.5 seconds and turns the map light off.
    /// </summary>
    public void Initialize()
    {
        m_CheckPvPStar = false;
        m_StarCountTime = 5.5f;

        m_checkMatchingUserReplay = false;
        m_checkMatchingUserReplayOverTime = false;
        m_nowMatchingUserReplayOverTime = 0.0f;
        m_checkPlayerReplay = false;
        m_checkPlayerReplayOverTime = false;
        m_nowPlayerReplayOverTime = 0.0f;

        m_checkRequestReplayMatching = false;
        m_waitReplayTime = 0.0f;

        m_rankingMyInfo = null;
        m_rankingUserInfo = null;

        ActiveStatrCount(false);
        InitializeText();
        m_PvPMyInfo.InitializeText();
        m_PvPUerInfo.InitializeText();
        EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight( false );
    }

    void InitializeText()
    {
        m_LabelPvPStartDesc.text = string.Empty;
    }

    public void InitPvPMatchingReplayInfo()
    {
        m_checkRequestReplayMatching = false;
        m_waitReplayTime = 0.0f;

        m_checkMatchingUserReplay = false;
        m_checkMatchingUserReplayOverTime = false;
        m_nowMatchingUserReplayOverTime = 0.0f;
        m_checkPlayerReplay = false;
        m_checkPlayerReplayOverTime = false;
        m_nowPlayerReplayOverTime = 0.0f;
    }

    public void ActiveStatrCount(bool bCheck)
    {
    }

    /// <summary>
    /// Each time the window is shown, Initialize resets its state; hiding the window leaves the
    /// state as it is.
    /// </summary>
    public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
        if (visible == true)
        {
            Initialize();
        }
	}

    public void InitCharacterInfo()
    {
        m_PvPMyInfo.Initialize();
        m_PvPUerInfo.Initialize();
    }


    public void SetPvPStartDesc()
    {
        m_LabelPvPStartDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(80);
    }

    /// <summary>
    /// Fills the player's panel from the selected character and the opponent's panel from the data
    /// manager's matching user, each paired with its rank record, which may be null. A missing
    /// panel or missing character data skips that side.
    /// </summary>
    public void SetPvPCharacterInfo()
    {
        if( m_PvPMyInfo != null )
        {
            PelveBex.EvilOfDarkness.Data.CharacterInfo pCharData = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (pCharData != null)
            {
                m_PvPMyInfo.SetEodUIPvPCharacterInfo(pCharData, m_rankingMyInfo);
            }
        }

        if( m_PvPUerInfo != null )
        {
            if (EodDataManager.Get.m_matchingUserInfo != null)
            {
                m_PvPUerInfo.SetEodUIPvPCharacterInfo( EodDataManager.Get.m_matchingUserInfo, m_rankingUserInfo );
            }
        }
    }

    /// <summary>
    /// The wait flags are cleared before pRank is checked, so a null reply still releases the
    /// coroutine; in that case m_rankingUserInfo keeps its earlier value.
    /// </summary>
    public void SetReceiveReplayMatchingUserInfo(WelraRel.PvpUserData pRank)
    {
        m_checkMatchingUserReplay = false;
        m_checkMatchingUserReplayOverTime = false;
        m_nowMatchingUserReplayOverTime = 0.0f;

        if(pRank != null)
        {
            SetReplayMatchingUserInfo( pRank );
        }
        else
        {
            Debug.Log("##### matching pvp data is null.");
        }
    }

    /// <summary>
    /// Copies the opponent's server rank fields into the matching user's MyPvPRankInfoData,
    /// creating that object when it is absent. Example: a record with point 1200 and rank_no 15
    /// sets PvP_Point to 1200 and Rank_No to 15.
    /// </summary>
    public void SetReplayMatchingUserInfo(WelraRel.PvpUserData pRank)
    {
        m_rankingUserInfo = null;

        if (pRank != null)
        {
            m_rankingUserInfo = pRank;

            if(EodDataManager.Get.m_matchingUserInfo != null)
            {
                if (EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData == null)
                {
                    EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData = new PelveBex.EvilOfDarkness.Data.MyPvPRankInfo();
                }

                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.PvP_Point = m_rankingUserInfo.point;

                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Continue_Cur = m_rankingUserInfo.win_continue_cur;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Continue_Max = m_rankingUserInfo.win_continue_max;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Count = m_rankingUserInfo.win_tot;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Loss_Count = m_rankingUserInfo.loss_tot;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Rank_No = m_rankingUserInfo.rank_no;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Grade = m_rankingUserInfo.grade;
            }
            else
            {
                Debug.LogWarning("## MatchingUserInfo is Null.");
            }
        }
        else
        {
            Debug.LogWarning("## Replay MatchingUserInfo is null.");
        }
    }

    public void SetReceiveReplayMatchingPlayerInfo(WelraRel.PvpUserData pRank)
    {
        m_checkPlayerReplay = false;
        m_checkPlayerReplayOverTime = false;
        m_nowPlayerReplayOverTime = 0.0f;

        if(pRank != null)
        {
            SetReplayMatchingMyInfo( pRank );
        }
        else
        {
            Debug.Log("##### player pvp data is null.");
        }
    }

    /// <summary>
    /// Copies the player's rank fields, plus inven_data, into the selected character's
    /// MyPvPRankInfoData. Unlike the opponent path it does not create that object, so the object
    /// must already exist.
    /// </summary>
    public void SetReplayMatchingMyInfo(WelraRel.PvpUserData pRank)
    {
        m_rankingMyInfo = null;

        if (pRank != null)
        {
            m_rankingMyInfo = pRank;

            PelveBex.EvilOfDarkness.Data.CharacterInfo pCharData =  EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (pCharData != null)
            {
                pCharData.MyPvPRankInfoData.PvP_Point = m_rankingMyInfo.point;

                pCharData.MyPvPRankInfoData.Win_Continue_Cur = m_rankingMyInfo.win_continue_cur;
                pCharData.MyPvPRankInfoData.Win_Continue_Max = m_rankingMyInfo.win_continue_max;
                pCharData.MyPvPRankInfoData.Win_Count = m_rankingMyInfo.win_tot;
                pCharData.MyPvPRankInfoData.Loss_Count = m_rankingMyInfo.loss_tot;
                pCharData.MyPvPRankInfoData.Rank_No = m_rankingMyInfo.rank_no;
                pCharData.MyPvPRankInfoData.Grade = m_rankingMyInfo.grade;

                pCharData.MyPvPRankInfoData.invenData = m_rankingMyInfo.inven_data;
            }
            else
            {
                Debug.LogWarning("## CharacterInfo is Null.");
            }
        }
        else
        {
            Debug.LogWarning("## Replay CharacterInfo is null.");
        }
    }

    /// <summary>
    /// Shows the waiting UI, requests the opponent's rank and waits for its reply, then requests
    /// the player's own rank and waits again. Yielding false only waits one frame. Once both
    /// replies are in, it ends the timeout, removes the waiting UI and sets up the countdown the
    /// same way SetEodPvPMatch does.
    /// </summary>
    IEnumerator StartCoroutineMatchingUser()
    {
        EodUIManager.Get.CreateWaitingUI( true, true, true );

        EodRankServerManager.Get.CmdPvpNickRank( eRankUIStateType.ePvPMatchingReplay, m_strReplayMatchinUserName );

        while(m_checkMatchingUserReplay == true)
        {
            yield return false;
        }

        m_checkMatchingUserReplay = false;
        m_checkMatchingUserReplayOverTime = false;
        m_nowMatchingUserReplayOverTime = 0.0f;
        // Hands the resend timer over from the opponent request to the player request before that
        // request is sent.
        m_checkPlayerReplay = true;
        m_checkPlayerReplayOverTime = true;
        m_nowPlayerReplayOverTime = 0.0f;


        PelveBex.EvilOfDarkness.Data.CharacterInfo pCharData =  EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        EodRankServerManager.Get.CmdPvpMyNickRank( eRankUIStateType.ePvPMatchingReplay, pCharData.Name );
        
        while(m_checkPlayerReplay == true)
        {
            yield return false;
        }

        m_checkRequestReplayMatching = false;
        m_checkPlayerReplay = false;
        m_checkPlayerReplayOverTime = false;
        m_nowPlayerReplayOverTime = 0.0f;

        EodUIManager.Get.RemoveWaitingUI();

        ActiveStatrCount( true );
        SetPvPStartDesc();
        SetPvPCharacterInfo();

        m_CheckPvPStar = true;

        yield return true;
    }

    /// <summary>
    /// OK handler for the timeout message; it loads the town scene.
    /// </summary>
    public void OnMessagePvPMatchingReplayError()
    {
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.INVALID_ID, PelveBex.EvilOfDarkness.TableEnum.eInGameMode.TOWN);
    }

    public void OnGotoBack()
    {
        // Ignores presses made with more than one finger.
        if( Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Stops the countdown before StartPvP can fire and resets its time to m_StarCountMaxTime (5
    /// seconds), then removes the "PvPMatch" UI.
    /// </summary>
    public void OnClickPvPMatchClose()
    {
        m_CheckPvPStar = false;
        m_StarCountTime = m_StarCountMaxTime;
        ActiveStatrCount( false );
        EodUIManager.Get.RemoveUI( "PvPMatch" );
    }

    /// <summary>
    /// Spawns one countdown label from the m_PvPStartCount prefab. The label is first parented to
    /// this object to zero its local position, rotation and scale, then moved under m_MainObject.
    /// Setting Transform.parent keeps the world placement, so the label keeps the pose it took from
    /// this object.
    /// </summary>
    public void CreatePVPStageCount(int nCount)
    {
        GameObject newStageCount = Instantiate (m_PvPStartCount);
        if (newStageCount != null)
        {
            EodUIPvPStartCount pPvpCount = newStageCount.GetComponent<EodUIPvPStartCount>();
            pPvpCount.SetEodUIPvpStartCount(nCount);

            Transform        rTransform = newStageCount.transform;
            rTransform.parent = this.transform;
            rTransform.localPosition = Vector3.zero;
            rTransform.localRotation = Quaternion.identity;
            rTransform.localScale = Vector3.one; 
            rTransform.parent = m_MainObject.transform;
        }
    }

    /// <summary>
    /// Sends the arena entry request; it is called when the countdown runs out.
    /// </summary>
    public void StartPvP()
    {
		EodNetworkCommon.Get.SendEnterStageArenaAsync();
    }
}
