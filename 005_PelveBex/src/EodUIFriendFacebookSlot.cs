/*
 * Drives one row of a Facebook friend list. Binding a PlayerCache fills the class thumbnail,
 * nickname and both levels, and hides the row when the open friend window already lists that user
 * as a game friend. The row's two buttons send either a friend request or a request to view the
 * user's characters. Each goes through a network event handler whose transfer callback fills the
 * request body and whose completion callback removes the waiting UI first. A successful friend
 * request asks the parent manager to delete this row, and a view response opens the friend view
 * window with the returned characters.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using Define = PelveBex.EvilOfDarkness.Define;

public sealed class EodUIFriendFacebookSlot : MonoBehaviour
{
    // 부모 UI
    private EodUIFacebookFriendManager parent;

    #region [하위 UI 컴포넌트 변수]
    public UILabel labelFriendName;                     // 유저 닉네임
    public UILabel labelCharacterLevel;                 // 캐릭터 레벨
    public UILabel labelGuardianLevel;                  // 수호신 레벨
    public UISprite spriteCharacterThumbnail;           // 캐릭터 썸네일
    #endregion

    // Data
    private PlayerCache friendCache;                         // PlayerCache : DB SELECT Data

    // EventHandler
    private RequestFriendEvent eventHandlerRequestFriend;
    private ViewPlayerCharacterEvent eventHandlerViewPlayerCharacter;

    public PlayerCache FriendCache { get { return friendCache; } }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Parent and cache are stored even when the cache is null. A null cache leaves every widget
    /// and the row's active state unchanged.
    /// </summary>
    public void SetEodUIFriendFacebookSlot(EodUIFacebookFriendManager parent, PlayerCache friendCache)
    {
        this.parent = parent;
        this.friendCache = friendCache;

        if (friendCache != null)
        {
            SetThumbnailImage();
            SetFriendName();
            SetFriendLevel();
            CompareGameFriend();
        }
    }

    public void SetThumbnailImage()
    {
        // The cached class number is cast to the class enum. A class with no character table row
        // keeps the previous thumbnail.
        var characterInfo = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((Define.Character.eClass)friendCache.characterClass);
        if (characterInfo != null)
        {
            spriteCharacterThumbnail.spriteName = characterInfo.iconImageName;
        }
    }

    public void SetFriendName()
    {
        labelFriendName.text = friendCache.nickname.ToString();
    }

    public void SetFriendLevel()
    {
        labelCharacterLevel.text    = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071), friendCache.characterLevel);
        labelGuardianLevel.text     = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), friendCache.guardianLevel);
    }

    /// <summary>
    /// The row stays or becomes active when no friend window is open or the window has no friend
    /// list, so a row is only hidden when a match is found.
    /// </summary>
    public void CompareGameFriend()
    {
        var compare = false;

        var friendWindow = EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow;          // 이미 실행중이 FriendWindow얻어옴
        if (friendWindow != null)
        {
            if (friendWindow.GameFriends != null)
            {
                // A match means some game friend's friendUserId equals this cache's userId.
                compare = friendWindow.GameFriends.Exists(target => target.friendUserId == friendCache.userId);              // 이미 등록된 친구 검색
            }
        }

        gameObject.SetActive(!compare);
    }

    public void OnClickRequestFriend()
    {


        // Taps made with more than one finger on screen are ignored. Mouse clicks report zero
        // touches and pass.
        if(Input.touchCount > 1)
        {
            return;
        }


        SendNetworkRequestFriend();
    }

    public void OnclickFriendEquipment()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        SendNetworkViewPlayerCharacter();
    }

    #region [친구 요청 to Server]
    private void SendNetworkRequestFriend()
    {
        // The waiting UI is shown before sending and removed at the start of the completion
        // callback.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        // The handler is fetched on every click, and both callbacks are reassigned before
        // Transfer, so they point at this slot.
        eventHandlerRequestFriend = EodNetworkManager.Get.GetEventHandlerTest<RequestFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.REQUEST_FRIEND);

        eventHandlerRequestFriend.OnTransfer = OnTransferRequestFriend;
        eventHandlerRequestFriend.OnComplete = OnCompleteRequestFriend;
        eventHandlerRequestFriend.Transfer();
    }

    private void OnTransferRequestFriend(PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Request request)
    {
        var autoLoginInfo = new CAutoLoginAccount();
        // The authentication number is only set when the auto-login entry loads. ulong.Parse
        // throws if the stored string is not an unsigned integer.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo, Define.Character.eClass.None))
        {
            request.authenticationNumber = ulong.Parse(autoLoginInfo.strAutoLoginNumber);
        }

        // Without info for the selected character, characterId keeps its default.
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }

        request.requestFriendUserId = friendCache.userId;
        // Marks the request as coming from the Facebook list.
        request.isFacebook = true;
    }

    private void OnCompleteRequestFriend(int result, PelveBex.EvilOfDarkness.Protocol.Game.RequestFriend.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // Result 0 with a response removes this row through the parent. Each of the three listed
        // error codes shows an OK message with its own text. Any other result only closes the
        // waiting UI.
        switch (result)
        {
            // 성공했다면(친구 등록)
            case 0:
                {
                    // 판정
                    if (response != null)
                    {
                        parent.DeleteFacebookFriend(this);
                    }
                }
                break;
            // 친구 최대 수를 초과했습니다.
            case 5011:
                {
                    // The message state is entered before the message text is set.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(296));
                }
                break;
            // 상대 유저의 친구 수가 초과하였습니다.
            case 5012:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(297));
                }
                break;
            // 자신은 친구요청 불가
            case 5006:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(292));
                }
                break;
        }
    }
    #endregion

    #region [친구 장비창 보기 to Server]
    private void SendNetworkViewPlayerCharacter()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        eventHandlerViewPlayerCharacter = EodNetworkManager.Get.GetEventHandlerTest<ViewPlayerCharacterEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ViewPlayerCharacter);

        eventHandlerViewPlayerCharacter.OnTransfer = OnTransferViewPlayerCharacter;
        eventHandlerViewPlayerCharacter.OnComplete = OnCompleteViewPlayerCharacter;
        eventHandlerViewPlayerCharacter.Transfer();

    }

    private void OnTransferViewPlayerCharacter(PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Request request)
    {
        var autoLoginInfo = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo, Define.Character.eClass.None))
        {
            request.authenticationNumber = ulong.Parse(autoLoginInfo.strAutoLoginNumber);
        }

        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            request.characterId = characterInfo.CharacterID;
        }

        // The target goes in otherUserId here, not in requestFriendUserId as in the friend
        // request.
        request.otherUserId = friendCache.userId;
    }

    private void OnCompleteViewPlayerCharacter(int result, PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // The result code is not checked here; the window opens whenever the response carries a
        // character list.
        if (response != null)
        {
            if (response.otherPlayerCharacters != null)
            {
                var friendViewWindow = EodUIManager.Get.GenerateUIUnit("FriendViewWindow", null) as EodUIFriendViewWindow;
                if (friendViewWindow != null)
                {
                    EodStateManager.Get.InState(eStatePosition.FriendViewWindow);
                    friendViewWindow.SetVisible(true);
                    // The window is opened as a friend view with the returned characters, this
                    // row's cache and the guild name.
                    friendViewWindow.SetEodUIFriendViewWindow(EodUIFriendViewWindow.eUserType.Friend, response.otherPlayerCharacters, friendCache, response.guildName, false);
                }
            }
        }
    }
    #endregion
}
