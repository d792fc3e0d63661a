/*
 * Shows one recommended player in the add-friend screen and sends the two requests the slot
 * offers: a friend request and a view of that player's characters. SetEodUIProposalFriendSlot
 * fills the labels, the class icon and the button state from the cached player info. Each request
 * shows a waiting UI, gets a protocol handler from the network manager, and attaches a transfer
 * callback and a completion callback. The transfer callback fills the request from the stored
 * auto-login number, the selected character and the target's user id. The completion callback
 * removes the waiting UI first. After a successful friend request, the parent manager removes the
 * slot.
 */
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;


public sealed class EodUIRecommendationFriendSlot : MonoBehaviour
{
    /// <summary>
    /// Assigned in SetEodUIProposalFriendSlot. The delete methods use it to reach the grids, and a
    /// successful friend request uses it to remove this slot.
    /// </summary>
    public EodUIAddFriendManager m_mainParent;                                                          //부모
    public GameObject m_btnProposalFriendObject;                                                             //버튼 on / off
    public UILabel m_labelNickName;                                                                     //닉네임
    public UILabel m_LabelGuildName;                                                                    //길드명
    public UILabel m_labelCharacterLevel;                                                               //캐릭터 레벨
    public UILabel m_labelGuardianLevel;                                                                //키퍼 레벨
    public UILabel m_labelBtnProposalFriend;                                                            //친구 신청 텍스트
    public UILabel m_labelBtnEquipment;                                                                 //장비 보기 텍스트
    public UISprite m_imgClass;                                                                         //클래스 이미지
    /// <summary>
    /// Source of the user id used in both requests and of every displayed value.
    /// </summary>
    public CPlayerCacheInfo m_proposalFriendInfo;                                                       //Player 정보

    private RequestFriendEvent eventHandlerRequestFriend;                                               //친구신청 이벤트 핸들러
    private ViewPlayerCharacterEvent eventHandlerViewPlayerCharacter;                                   //상대방의 캐릭터 정보보기 이벤트 핸들러

    /// <summary>
    /// Length in seconds of the collapse tween and of the wait before the object is destroyed.
    /// </summary>
    private float deleteTime = 0.2f; 
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DeleteResultRecommendationFriendSlot()
    {
        StartCoroutine(DeleteSlot());
    }

    /// <summary>
    /// Destroys the slot in the same frame and asks both the find grid and the recommendation grid
    /// to lay out again.
    /// </summary>
    public void DeleteImmediateResultRecommendationFriendSlot()
    {
        DestroyImmediate(gameObject);
        m_mainParent.m_UIFindFriendGrid.repositionNow = true;
        m_mainParent.m_UIRecommendationFriendGrid.repositionNow = true;
    }
    /// <summary>
    /// 押し出すスロット
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator DeleteSlot()
    {
        // Scales the slot's height to 0 over deleteTime so that it visibly collapses before
        // removal.
        TweenScale.Begin(gameObject, deleteTime, new Vector3(1f , 0f , 1f));
        yield return new WaitForSeconds(deleteTime);
        DestroyImmediate(gameObject);
        // Sets hideInactive to false before the reposition request.
        m_mainParent.m_UIRecommendationFriendGrid.hideInactive = false;
        m_mainParent.m_UIRecommendationFriendGrid.repositionNow = true;
        yield return new WaitForEndOfFrame();
        m_mainParent.m_UIRecommendationFriendGrid.hideInactive = true;
    }

    /// <summary>
    /// The argument is inverted. Passing true hides the request button and passing false shows it.
    /// Passing isAlreadyFriend therefore hides the button for players who are already friends.
    /// </summary>
    public void ActiveButProposalFriendObject(bool bCheck)
    {
        NGUITools.SetActive(m_btnProposalFriendObject, !bCheck);
    }

    public void Initialize()
    {
        InitializeText();
        
        ActiveButProposalFriendObject(false);
    }

    private void InitializeText()
    {
        m_labelNickName.text        = string.Empty;
        m_labelCharacterLevel.text  = string.Empty;
        m_labelGuardianLevel.text   = string.Empty;
        m_labelBtnProposalFriend.text= string.Empty;
        m_labelBtnEquipment.text    = string.Empty;

        // The two button captions come from the text table by fixed ids. The empty assignments
        // above are then overwritten for these two labels.
        m_labelBtnProposalFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21226);
        m_labelBtnEquipment.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21223);
    }

    public void SetEodUIProposalFriendSlot(EodUIAddFriendManager pParent , CPlayerCacheInfo pProposalFriendInfo)
    {
        // Runs before m_mainParent and the info are assigned. Initialize touches only labels and
        // the button, so it does not depend on them.
        Initialize();
        m_mainParent = pParent;
        m_proposalFriendInfo = pProposalFriendInfo;

        ActiveButProposalFriendObject(false);

        // With null info, the slot keeps cleared labels and a visible request button. The guild
        // label and the class sprite keep whatever they showed before, because Initialize does not
        // reset them.
        if(m_proposalFriendInfo != null)
        {
            SetClassImage();
            SetButProposalFriendObject();
            SetCharacterNickName();
            SetGuildName();
            SetCharacterLevel();
            SetGuardianLevel();
        }
    }

    /// <summary>
    /// 캐릭터의 Class 이미지 지정
    /// </summary>
    public void SetClassImage()
    {
        // The stored integer class is cast straight to the character class enum to look up the
        // table row.
        int playerClass = m_proposalFriendInfo.m_playerCacheInfo.characterClass;
        PelveBex.EvilOfDarkness.GameDatascript.Character selectClassData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)playerClass);
        // An empty icon name leaves the sprite that was already set in place.
        if (selectClassData.iconImageName == string.Empty)
        {
            return;
        }

        m_imgClass.spriteName = selectClassData.iconImageName;
    }

    /// <summary>
    /// 'On/off 버튼' 지정
    /// </summary>
    public void SetButProposalFriendObject()
    {
        ActiveButProposalFriendObject(m_proposalFriendInfo.isAlreadyFriend);
    }

    /// <summary>
    /// 캐릭터 닉네임 지정
    /// </summary>
    public void SetCharacterNickName()
    {
        m_labelNickName.text = string.Empty;
        m_labelNickName.text = m_proposalFriendInfo.m_playerCacheInfo.nickname;
    }
    /// <summary>
    /// 길드명
    /// </summary>
    public void SetGuildName()
    {
        // A null or empty guild name shows a fixed no-guild label. Otherwise the name is wrapped
        // as "(길드 : name)".
        if (string.IsNullOrEmpty(m_proposalFriendInfo.m_playerCacheInfo.guildName))
        {
            m_LabelGuildName.text = "(길드없음)";
        }
        else
        {
            m_LabelGuildName.text = string.Format("(길드 : {0})", m_proposalFriendInfo.m_playerCacheInfo.guildName);
        }
    }
    /// <summary>
    /// 캐릭터 레벨 지정
    /// </summary>
    public void SetCharacterLevel()
    {
        m_labelCharacterLevel.text = string.Empty;
        // Joins the localized prefix for text id 5071 and the level with one space. For example, a
        // level of 35 gives "<prefix> 35".
        m_labelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071), m_proposalFriendInfo.m_playerCacheInfo.characterLevel);
    }
    /// <summary>
    /// 키퍼 레벨 지정
    /// </summary>
    public void SetGuardianLevel()
    {
        m_labelGuardianLevel.text = string.Empty;
        // Same format as the character level, using text id 5072 as the prefix.
        m_labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), m_proposalFriendInfo.m_playerCacheInfo.guardianLevel);
    }

    public void OnClickProposalFriend()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        SendNetworkRequestFriend();
    }
    /// <summary>
    /// 장비를 지정하는 버튼 클릭
    /// </summary>
    public void OnClickEquipment()
    {
        // Unlike the friend request, this has no multi-touch guard.
        SendNetworkViewPlayerCharacter();
    }
    
    /// <summary>
    /// 친구요청 네트워크 시작
    /// </summary>
    private void SendNetworkRequestFriend()
    {
        // The waiting UI is shown before sending. Each completion path starts with
        // RemoveWaitingUI.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        // The handler is kept in a field, and the callbacks are attached before Transfer so that
        // they are in place when the request is built and when it completes.
        eventHandlerRequestFriend       = EodNetworkManager.Get.GetEventHandlerTest<RequestFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RequestFriend);
        eventHandlerRequestFriend.OnTransfer     = OnTransferRequestFriend;
        eventHandlerRequestFriend.OnComplete     = OnCompleteRequestFriend;
        eventHandlerRequestFriend.Transfer();
    }

    private void OnTransferRequestFriend(PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            // ulong.Parse throws if the stored number is not numeric. If the registry load fails,
            // the field is left unset.
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        }
        else
        {
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        else
        {
        }

        // Identifies the player this slot shows as the one receiving the request.
        request.requestFriendUserId = m_proposalFriendInfo.m_playerCacheInfo.userId;
    }

    private void OnCompleteRequestFriend(int result, PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Protocol.Common.Error.NoError:
            {
                if (response != null)
                {
                   // Only a non-null response removes the slot. The parent looks it up by the same
                   // user id that was sent.
                   m_mainParent.DeleteProposalRecommendationFriendSlot(m_proposalFriendInfo.m_playerCacheInfo.userId);
                }
                break;
            }

            case PelveBex.EvilOfDarkness.Protocol.Common.Error.FriendInvalidMemberCount:      //5011
            {
                // The two known count errors and code 5006 each enter the OK-message state and
                // then set that dialog's text. The first two use localized text ids 296 and 297.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(296));
                break;
            }

            case PelveBex.EvilOfDarkness.Protocol.Common.Error.FriendInvalidRequestCount:     //5012
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(297));
                break;
            }

            case 5006:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // This message is a fixed Korean literal rather than a text-table entry.
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "친구 목록이 가득 찼거나, 상대방의 친구 목록이 가득찼습니다.");
                break;
            }

            default:
            {
                // Other results change nothing on screen.
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {
                }
                break;
            }
        }
    }

    /// <summary>
    /// 상대방의 캐릭터 정보 정보 요청 네트워크
    /// </summary>
    private void SendNetworkViewPlayerCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        // Same sequence as the friend request, using the ViewPlayerCharacter protocol.
        eventHandlerViewPlayerCharacter = EodNetworkManager.Get.GetEventHandlerTest<ViewPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ViewPlayerCharacter);
        eventHandlerViewPlayerCharacter.OnTransfer   = OnTransferViewPlayerCharacter;
        eventHandlerViewPlayerCharacter.OnComplete   = OnCompleteViewPlayerCharacter;
        eventHandlerViewPlayerCharacter.Transfer();
    }

    private void OnTransferViewPlayerCharacter(PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
        }
        else
        {
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }
        else
        {
        }

        // Asks for the characters of the player this slot shows.
        request.otherUserId = m_proposalFriendInfo.m_playerCacheInfo.userId;
    }

    private void OnCompleteViewPlayerCharacter(int result, PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // The result code is not checked here. The window opens whenever the response and its
        // character list are non-null.
        if (response != null)
        {
            if (response.otherPlayerCharacters != null)
            {
                EodUIFriendViewWindow friendViewWindow = EodUIManager.Get.GenerateUIUnit("FriendViewWindow", null) as EodUIFriendViewWindow;
                if (friendViewWindow != null)
                {
                    // The state is pushed before the window is made visible and filled with the
                    // player's characters, the cached player info and the guild name from the
                    // response.
                    EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
                    friendViewWindow.SetVisible(true);
                    friendViewWindow.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.Friend, response.otherPlayerCharacters , m_proposalFriendInfo.m_playerCacheInfo , response.guildName , false);
                }
            }
        }
    }
}
