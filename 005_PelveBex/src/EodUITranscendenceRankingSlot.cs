/*
 * Fills one row of the transcendence ranking from a TranscendUserData. SetTranscendenceRankingSlot
 * resets labels and polling state, stores the parent, slot index and row data, then writes class
 * icon, rank, levels, name, stage and clear time, and hides the friend button on the player's own
 * row. The equip-item button starts a coroutine that shows a waiting UI, sends a nickname rank
 * query and waits until SetReceiveUserRankingItemInfo clears its flag. Meanwhile Update sends the
 * query again every 3 seconds and gives up after three resends. The friend button sends a friend
 * request by nickname.
 */
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using UnityEngine;

public sealed class EodUITranscendenceRankingSlot : MonoBehaviour
{
    public EodUITranscendenceRanking m_mainParent;

    public GameObject m_btnRequestFriend;
    public GameObject m_btnShowEquipItem;

    /// <summary>
    /// Row data that every setter reads; the setters run only when it is not null.
    /// </summary>
    public WelraRel.TranscendUserData m_transcendUserData;

    public UISprite m_ClassImage;

    public UILabel m_LabelRankScore;
    public UILabel m_LabelCharacterLv;
    public UILabel m_LabelGuardianLv;
    public UILabel m_LabelCharacterName;
    public UILabel m_LabelStageGrade;
    public UILabel m_LabelClearTime;
    public UILabel m_LabelBtnRequestFriend;
    public UILabel m_LabelBtnShowEquipItem;

    /// <summary>
    /// Set by SetClassType from the character table and sent as the class argument of each nickname
    /// rank query.
    /// </summary>
    public eClass m_currentClassType;

    public eRankingTypeState m_eRankingTypeState;

    /// <summary>
    /// m_checkNickRankItemInfo keeps the coroutine waiting and m_checkNickRankItemInfoTime enables
    /// Update's resend timer; the other two are that timer in seconds and the resend count.
    /// </summary>
    public bool m_checkNickRankItemInfo = false;
    public bool m_checkNickRankItemInfoTime = false;
    public float m_nowNickRankItemInfoTime = 0.0f;
    public int m_nickRankItemInfoTimeCoun = 0;
    public int m_slotIndex;
    
    // UI : Unity
    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Polling runs only while the coroutine has a query outstanding.
        if( m_checkNickRankItemInfoTime == true )
        {
            m_nowNickRankItemInfoTime += Time.deltaTime;

            // This check comes before the timer check, so giving up happens on the frame after the
            // third resend. Resends go out at about 3, 6 and 9 seconds; then the waiting UI is
            // removed and the coroutine is stopped by the same name OnClickShowEquipItem used to
            // start it.
            if( m_nickRankItemInfoTimeCoun == 3 )
            {
                m_checkNickRankItemInfo = false;
                m_checkNickRankItemInfoTime = false;
                m_nowNickRankItemInfoTime = 0.0f;
                m_nickRankItemInfoTimeCoun = 0;  

                StopCoroutine( "StartCroutineEquipItemInfo" );
                EodUIManager.Get.RemoveWaitingUI();
            }

            if( m_nowNickRankItemInfoTime >= 3.0f )
            {
                // The timer restarts at 0 rather than dropping by 3, so each resend waits a full 3
                // seconds from the frame that sent the previous one.
                m_nowNickRankItemInfoTime = 0.0f;
                m_nickRankItemInfoTimeCoun += 1;
                EodRankServerManager.Get.CmdTranscendSoloNickRank( eRankUIStateType.eRankingWindowShowEquipItem , ( int )m_currentClassType , m_transcendUserData.nick );
            }
        }
    }

    // UI : EodUITranscendenceRankingSlot
    public void Initialize()
    {
        this.InitializeText();

        m_checkNickRankItemInfo = false;
        m_checkNickRankItemInfoTime = false;
        m_nowNickRankItemInfoTime = 0.0f;
        m_nickRankItemInfoTimeCoun = 0;
    }

    private void InitializeText()
    {
        m_LabelRankScore.text = string.Empty;
        m_LabelCharacterLv.text = string.Empty;
        m_LabelGuardianLv.text = string.Empty;
        m_LabelCharacterName.text = string.Empty;
        m_LabelStageGrade.text = string.Empty;
        m_LabelClearTime.text = string.Empty;

        m_LabelBtnRequestFriend.text = string.Empty;
        m_LabelBtnShowEquipItem.text = string.Empty;

        // Button captions are cleared and then set from text keys 21226 and 21223 on every
        // initialize.
        m_LabelBtnRequestFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21226 );
        m_LabelBtnShowEquipItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21223 );
    }

    public void ActiveRequestFriend( bool bCheck )
    {
        NGUITools.SetActive( m_btnRequestFriend , bCheck );
    }

    public void ActiveShowEquipItem( bool bCheck )
    {
        NGUITools.SetActive( m_btnShowEquipItem , bCheck );
    }

    // UI : Slot
    public void SetTranscendenceRankingSlot( EodUITranscendenceRanking pParent , int slotIndex , WelraRel.TranscendUserData pTranscendUserData , eRankingTypeState eRankingType )
    {
        Initialize();

        m_mainParent = pParent;
        m_slotIndex = slotIndex;
        m_transcendUserData = pTranscendUserData;
        m_eRankingTypeState = eRankingType;

        if ( m_transcendUserData != null )
        {
            // The class is read first because the equip-item query sends m_currentClassType; the
            // other setters read only the row data.
            this.SetClassType();

            this.SetCharacterImage();
            this.SetRankingScore();
            this.SetCharacterLv();
            this.SetGuardianLv();
            this.SetCharacterName();
            this.SetStageGrade();
            this.SetStageClearTime();

            this.SetRequestFriend();
        }
    }

    public void SetClassType()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetData( m_transcendUserData.char_code );

        // An unknown char_code leaves m_currentClassType at its previous value, since Initialize
        // does not reset it.
        if ( data != null )
        {
            m_currentClassType = data.classType;     
        }
    }

    public void SetCharacterImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetData( m_transcendUserData.char_code );

        if ( data != null )
        {
            // An empty icon name leaves the sprite as it was.
            if ( data.iconImageName == string.Empty )
                return;
            
            m_ClassImage.spriteName = data.iconImageName;
        }
    }

    private void SetRankingScore()
    {
        m_LabelRankScore.text = string.Empty;

        long rankScore = m_transcendUserData.rank_no;

        m_LabelRankScore.text = string.Format( "{0}{1}" , rankScore , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21137 ) );

        // Rank numbers below 3, such as 1 and 2, get line height 36; 3 and above get 26.
        if ( rankScore < 3 )
        {
            m_LabelRankScore.lineHeight = 36;
        }
        else
        {
            m_LabelRankScore.lineHeight = 26;
        }
    }

    private void SetCharacterLv()
    {
        m_LabelCharacterLv.text = string.Empty;
        m_LabelCharacterLv.text = string.Format( "Lv.{0}" , m_transcendUserData.lv );
    }

    private void SetGuardianLv()
    {
        m_LabelGuardianLv.text = string.Empty;
        m_LabelGuardianLv.text = string.Format( "(GD Lv.{0})" , m_transcendUserData.gd_lv );
    }

    private void SetCharacterName()
    {
        m_LabelCharacterName.text = string.Empty;
        m_LabelCharacterName.text = m_transcendUserData.nick;
    }

    private void SetStageGrade()
    {
        m_LabelStageGrade.text = string.Empty;

        PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage data = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel( m_transcendUserData.step );

        // With no stage row for the step, text 21331 is used as a format string with the step as
        // its argument.
        if ( data != null )
        {
            m_LabelStageGrade.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( data.nameTextKey );
        }
        else
        {
            m_LabelStageGrade.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21331 ) , m_transcendUserData.step );
        }
    }

    private void SetStageClearTime()
    {
        m_LabelClearTime.text = "-";

        // Trace: play_time 65250 ms gives second 65, mm 1 and ss 5. floatMs 65.25 % 65 is 0.25,
        // which rounds and scales to ms 250, and text 21332 formats the three values.
        float floatMs = m_transcendUserData.play_time / 1000f;

        int second = m_transcendUserData.play_time / 1000;              

        int ss = second % 60;
        // mm counts whole minutes with no hour part, so 3700 seconds gives mm 61.
        int mm = second / 60;                           

        float floatSs = floatMs % second;

        int ms = ( int)( System.Math.Round( floatSs , 2 ) * 1000 );
        
        m_LabelClearTime.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21332 ) , mm , ss , ms );
    }

    public void SetRequestFriend()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

        if ( characterInfo != null )
        {
            // Only the player's own row hides the button; other rows keep whatever active state
            // the button already has.
            if ( m_transcendUserData.nick == characterInfo.Name )
            {
                ActiveRequestFriend( false );
            }
        }
    }

    private System.Collections.IEnumerator StartCroutineEquipItemInfo()
    {
        // The waiting UI goes up first and is removed by SetReceiveUserRankingItemInfo or by
        // Update giving up.
        EodUIManager.Get.CreateWaitingUI( true , true , true );

        m_checkNickRankItemInfo = true;
        m_checkNickRankItemInfoTime = true;
        EodRankServerManager.Get.CmdTranscendSoloNickRank( eRankUIStateType.eRankingWindowShowEquipItem , ( int )m_currentClassType , m_transcendUserData.nick );

        while ( m_checkNickRankItemInfo == true )
        {
            // Yielding just waits a frame; the loop ends when another call clears the flag.
            yield return false;
        }

        // Resets the polling state again once the wait is over.
        m_checkNickRankItemInfo = false;
        m_checkNickRankItemInfoTime = false;
        m_nowNickRankItemInfoTime = 0.0f;
        m_nickRankItemInfoTimeCoun = 0;

        yield return true;
    }

    public void SetReceiveUserRankingItemInfo()
    {
        // Clearing both flags ends the coroutine's wait on its next frame and stops Update's
        // resends.
        m_checkNickRankItemInfo = false;
        m_checkNickRankItemInfoTime = false;
        m_nowNickRankItemInfoTime = 0.0f;
        m_nickRankItemInfoTimeCoun = 0;

        EodUIManager.Get.RemoveWaitingUI();
    }

    // UI : Button
    public void OnClickClose()
    {
        if ( Input.touchCount > 1 )
        {
            return;
        }
    }

    public void OnClickRequestFriend()
    {
        if ( Input.touchCount > 1 )
        {
            return;
        }

        if ( m_transcendUserData != null )
        {
            SendNetworkRequestFriend();
        }
    }

    // UI : Button
    public void OnClickShowEquipItem()
    {
        if ( Input.touchCount > 1 )
        {
            return;
        }

        if ( m_transcendUserData != null )
        {
            // Records on the parent which row asked, before the query goes out.
            m_mainParent.m_selectSlotIndex = m_slotIndex;

            // Started by name so that Update's StopCoroutine with the same string can stop it.
            StartCoroutine( "StartCroutineEquipItemInfo" );
        }
    }

    // Network : Request Friends By Nickname
    private RequestFriendByNicknameEvent eventHandlerRequestFriendByNickname;

    private void SendNetworkRequestFriend()
    {
        // The waiting UI is removed in OnCompleteRequestFriendByNickname.
        EodUIManager.Get.CreateWaitingUI( true , true , true );

        eventHandlerRequestFriendByNickname = EodNetworkManager.Get.GetEventHandlerTest<RequestFriendByNicknameEvent>( eProtocolCode.PROTOCOL_REQUEST_FRIEND_BY_NICKNAME );
        eventHandlerRequestFriendByNickname.OnTransfer = OnTransferRequestFriendByNickname;
        eventHandlerRequestFriendByNickname.OnComplete = OnCompleteRequestFriendByNickname;
        eventHandlerRequestFriendByNickname.Transfer();
        eventHandlerRequestFriendByNickname.Transfer();
    }

    private void OnTransferRequestFriendByNickname( PelveBex.EvilOfDarkness.Protocol.Game.RequestFriendByNickname.Request request )
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The authentication number and character id are filled independently; the nickname always
        // comes from the row data.
        if ( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount , autoLoginAccount , eClass.NONE ) == true )
        {
            System.UInt64 tempNumber = System.UInt64.Parse( autoLoginAccount.strAutoLoginNumber );
            request.authenticationNumber = tempNumber;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );

        if ( characterInfo != null )
        {
            request.characterId = characterInfo.CharacterID;
        }

        request.nickname = m_transcendUserData.nick;
    }

    private void OnCompleteRequestFriendByNickname( int result , PelveBex.EvilOfDarkness.Protocol.Game.RequestFriendByNickname.Response response )
    {
        EodUIManager.Get.RemoveWaitingUI();

        // Any non-null response counts as success and hides the button, whatever the result value.
        if ( response != null )
        {
            ActiveRequestFriend( false );
        }
        else
        {
            // With no response, results 5001, 5004, 5006, 5010, 5011 and 5012 each push the
            // OK-message state, show their own text (294, 293, 292, 295, 296, 297) and hide the
            // button. Any other result shows nothing and leaves the button as it is.
            switch ( result )
            {
                case 5001:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 294 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                case 5004:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 293 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                case 5006:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 292 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                case 5010:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 295 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                case 5011:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 296 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                case 5012:
                    {
                        EodStateManager.Get.InState( eStatePosition.OkMessageButton );
                        EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 297 ) );

                        ActiveRequestFriend( false );
                    }
                    break;
                default:
                    {
                        // nothing to do
                    }
                    break;
            }
        }
    }
}
