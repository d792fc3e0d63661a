/*
 * Drives the Facebook friends screen. Based on the Facebook SDK login state, it shows either the
 * friend panel or a connect panel, and it fills two NGUI tables with slots built from server
 * replies. Connecting runs FBLogin and then a RELATE_ACCOUNT request. On success, that request
 * saves a new auto-login number, rebuilds the screen (which requests pending friend requests) and
 * asks the Facebook manager for the user's info. That info result fills friendIDs, which the
 * GET_FACEBOOK_FRIENDS request sends; its reply rebuilds the friend slots. Slots call back here to
 * be removed, and the search box narrows the friend slots by nickname.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIFacebookFriendManager : EodUIBase
{
    #region ----- Variable -----

    #region ===== Public =====
    /// <summary>
    /// Popup shown when a nickname search matches no slot; its title, description and button texts
    /// are set in InitializeText.
    /// </summary>
    public GameObject findFriendResultPopup;
    /// <summary>
    /// Backdrop turned on just before FBLogin and turned off at the start of FacebookLoginResult,
    /// so it covers the screen only while a login is pending.
    /// </summary>
    public GameObject spriteBackboard;

    /// <summary>
    /// Shown only while FB.IsLoggedIn is true; facebookConnectPanel takes the opposite case, so
    /// exactly one of the two is active after SetEodUIFacebookFriendManager.
    /// </summary>
    public UIPanel basePanel;
    public UIPanel facebookConnectPanel;

    /// <summary>
    /// Parent of the friend slots; setting repositionNow lays its children out again after slots
    /// are added, hidden or destroyed.
    /// </summary>
    public UITable tableFacebookFriends;
    /// <summary>
    /// Parent of the pending friend request slots, laid out the same way as the friend table.
    /// </summary>
    public UITable tableFacebookProposalFriends;

    /// <summary>
    /// Shows the pending request count through SetProposalFriendCount.
    /// </summary>
    public UILabel labelProposalFriendCount;
    public UILabel labelFindResultTitle;
    public UILabel labelFindResultDesc;
    public UILabel labelBtnFindResult;

    /// <summary>
    /// Search text; OnClickSearchFriend compares it whole against slot nicknames, and clearing it
    /// triggers OnInputChangeFriend.
    /// </summary>
    public UIInput inputSearchFriend;
    #endregion

    #region ===== Private =====
    /// <summary>
    /// Each handler field keeps the last handler fetched for its protocol; every send fetches it
    /// again and assigns fresh OnTransfer and OnComplete callbacks.
    /// </summary>
    private RelateAccountEvent relateAccountEvent = null;
    private GetFacebookFriendsEvent getFacebookFriendsEvent = null;
    private GetRequestFriendsEvent eventHandlerGetRequestFriends = null;

    /// <summary>
    /// Facebook user IDs of app friends. GetFacebookInfoResult refills this list and the
    /// GET_FACEBOOK_FRIENDS request reads it when built, so it must be filled before that request
    /// is sent.
    /// </summary>
    private List<string> friendIDs = new List<string>();
    /// <summary>
    /// Friend slot components currently in the table; an entry leaves this list when its delete
    /// animation starts, before its GameObject is destroyed.
    /// </summary>
    private List<EodUIFriendFacebookSlot> facebookFriendSlots = new List<EodUIFriendFacebookSlot>();
    /// <summary>
    /// Pending request slots; the Count of this list is the number SetProposalFriendCount displays.
    /// </summary>
    private List<EodUIFacebookProposalFriendSlot> facebookProposalFriendSlots = new List<EodUIFacebookProposalFriendSlot>();
    #endregion

    #endregion

    #region ----- Function -----

    #region ===== MonoBehaviour =====
    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion

    #region ===== Initialize =====
    /// <summary>
    /// Only refreshes the localized texts; SetVisible(true) and SetEodUIFacebookFriendManager both
    /// call it.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
    }

    //Set Data
    private void InitializeText()
    {
        // Each text is looked up in the current language from the text data table every time
        // Initialize runs.
        labelFindResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21236);
        labelFindResultDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(193);
        labelBtnFindResult.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }
    #endregion

    #region ===== Set Function =====
    /// <summary>
    /// The base visibility change happens first, then texts are refreshed only when showing; hiding
    /// does no extra work.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Also runs after a successful account relation, when FB.IsLoggedIn is true, so the friend
    /// panel opens and pending requests are fetched.
    /// </summary>
    public void SetEodUIFacebookFriendManager()
    {
        // Initialize.
        this.Initialize();

        // Panel.
        this.basePanel.gameObject.SetActive(FB.IsLoggedIn);
        // The connect panel is the inverse of the base panel, so a logged-out user sees only the
        // connect button.
        this.facebookConnectPanel.gameObject.SetActive(!FB.IsLoggedIn);

        // Label.
        this.SetProposalFriendCount();

        // The count label is set before any reply arrives, so it shows the slots left from an
        // earlier build until the request reply rebuilds them.
        if (FB.IsLoggedIn)
        {
            this.SendNetworkGetRequestFriends();
        }
    }

    /// <summary>
    /// Runs CompareGameFriend on every friend slot and then lays the table out again; this is the
    /// same loop OnInputChangeFriend runs when the search box is cleared.
    /// </summary>
    public void SetGameFriendsUpdate()
    {
        // Loop.
        this.facebookFriendSlots.ForEach(target =>
        {
            // Compare.
            target.CompareGameFriend();
        });

        // Reposition.
        this.tableFacebookFriends.repositionNow = true;
    }
    #endregion

    #region ===== Get Function =====
    /// <summary>
    /// Starts the chain that ends in the friend slots: the MyInfo command calls back
    /// GetFacebookInfoResult, which gathers app friend IDs and then sends GET_FACEBOOK_FRIENDS.
    /// </summary>
    public void GetFacebookFriends()
    {
        // Command.
        SingletonCommon<EodFacebookManager>.Instance.SetApiCommand(eFBApiCommand.MyInfo, GetFacebookInfoResult);
    }
    #endregion

    #region ===== Create Function =====
    /// <summary>
    /// Formats text 21213 with the size of the pending slot list; for example, with three slots in
    /// the list the {0} placeholder becomes 3.
    /// </summary>
    public void SetProposalFriendCount()
    {
        // Count.
        var count = this.facebookProposalFriendSlots.Count;

        // Set.
        this.labelProposalFriendCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21213), count);
    }

    /// <summary>
    /// Replaces all friend slots with one slot per PlayerCache, in array order; an empty array
    /// leaves the table empty.
    /// </summary>
    private void CreateFacebookFriendSlot(PlayerCache[] facebookFriends)
    {
        // SUB UI Prefab.
        var prefab = EodUIManager.Get.CreateSubUI("FacebookFriendSlot");
        // If the prefab cannot be created, the old slots stay as they are and nothing is rebuilt.
        if (prefab == null)
        {
            return;
        }

        // Destroy.
        foreach (var cell in this.facebookFriendSlots)
        {
            // DestroyImmediate removes the old objects at once rather than at frame end, before
            // the new children are added to the same table.
            DestroyImmediate(cell.gameObject);
        }
        this.facebookFriendSlots.Clear();

        // Loop.
        foreach (var info in facebookFriends)
        {
            // Create.
            var go = NGUITools.AddChild(this.tableFacebookFriends.gameObject, prefab);

            // Slot.
            var slot = go.GetComponent<EodUIFriendFacebookSlot>();

            // Info.
            slot.SetEodUIFriendFacebookSlot(this, info);

            // Add list.
            this.facebookFriendSlots.Add(slot);
        }

        // Reposition.
        this.tableFacebookFriends.repositionNow = true;
    }

    /// <summary>
    /// Mirrors CreateFacebookFriendSlot for pending requests. It does not touch the count label, so
    /// the request reply follows it with SetProposalFriendCount.
    /// </summary>
    public void CreateFacebookProposalFriendSlot(PlayerCache[] proposalFriends)
    {
        // SUB UI Prefab.
        var prefab = EodUIManager.Get.CreateSubUI("FacebookProposalFriendSlot");
        if (prefab == null)
        {
            return;
        }

        // Destroy.
        foreach (var cell in this.facebookProposalFriendSlots)
        {
            DestroyImmediate(cell.gameObject);
        }
        this.facebookProposalFriendSlots.Clear();

        // Loop.
        foreach (var info in proposalFriends)
        {
            // Create.
            var go = NGUITools.AddChild(this.tableFacebookProposalFriends.gameObject, prefab);

            // Slot.
            var slot = go.GetComponent<EodUIFacebookProposalFriendSlot>();

            // Info.
            slot.SetEodUIFacebookProposalFriendSlot(this, info);

            // Add list.
            this.facebookProposalFriendSlots.Add(slot);
        }

        // Reposition.
        this.tableFacebookProposalFriends.repositionNow = true;
    }
    #endregion

    #region ===== Callback Function =====
    /// <summary>
    /// Callback passed to FBLogin; hiding the backdrop first makes sure every outcome unblocks the
    /// screen.
    /// </summary>
    private void FacebookLoginResult(eFBLoginResult result)
    {
        // UI Off.
        this.spriteBackboard.SetActive(false);

        switch (result)
        {
            // A fresh login and an already active session are handled alike: both go on to link
            // the Facebook account on the server.
            case eFBLoginResult.Complete:
            case eFBLoginResult.IsLoggedIn:
                {
                    this.SendNetworkEventRelateAccount();
                }
                break;
            // A cancel gets its own fixed message; every other result shows a generic failure
            // message in the same OK dialog state.
            case eFBLoginResult.Cancelled:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "페이스북 로그인을 취소하였습니다.");
                }
                break;
            default:
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "페이스북 로그인에 실패하였습니다.");
                }
                break;
        }
    }

    /// <summary>
    /// Callback of the MyInfo API command; only Complete continues the chain to the server request.
    /// </summary>
    private void GetFacebookInfoResult(eFBApiResult result)
    {
        switch (result)
        {
            case eFBApiResult.Complete:
                {
                    // Clear.
                    this.friendIDs.Clear();

                    // AppFriends.
                    var dict = SingletonCommon<EodFacebookManager>.Instance.GetAppFriendInfoList();
                    // The result is walked as an enumerator: each MoveNext moves to the next
                    // entry, whose Key (a Facebook user ID) is stored as a string. friendIDs was
                    // cleared first, so repeat calls do not pile up duplicates. A null result
                    // leaves the list empty, and the request is still sent.
                    if (dict != null)
                    {
                        // Loop.
                        while (dict.MoveNext())
                        {
                            // Key = UserID.
                            this.friendIDs.Add(dict.Key.ToString());
                        }
                    }

                    // Network.
                    this.SendNetworkEventGetFacebookFriends();
                }
                break;
            case eFBApiResult.Fail:
                {

                }
                break;
            default:
                {

                }
                break;
        }
    }
    #endregion

    #region ===== Delete Function =====
    /// <summary>
    /// The slot leaves the list at once so searches and refreshes skip it, while its GameObject
    /// stays until the shrink animation ends.
    /// </summary>
    public void DeleteFacebookFriend(EodUIFriendFacebookSlot slot)
    {
        // Remove.
        this.facebookFriendSlots.Remove(slot);

        // Animation.
        StartCoroutine(this.DeleteSlotEvent(slot.gameObject));
    }

    /// <summary>
    /// Called by a proposal slot after its accept or refuse request succeeds; the count label drops
    /// only when DeleteSlotEvent calls SetProposalFriendCount.
    /// </summary>
    public void DeleteProposalFriend(EodUIFacebookProposalFriendSlot slot)
    {
        // Remove.
        this.facebookProposalFriendSlots.Remove(slot);

        // Animation.
        StartCoroutine(this.DeleteSlotEvent(slot.gameObject));
    }

    /// <summary>
    /// Shrinks the slot's Y scale to zero over 0.2 seconds, waits that long, then destroys it. It
    /// re-lays out both tables because it is not told which table the slot belongs to.
    /// </summary>
    private IEnumerator DeleteSlotEvent(GameObject slotObject)
    {
        // Event.
        var duration = 0.20f;
        TweenScale.Begin(slotObject, duration, new Vector3(1.0f, 0.0f, 1.0f));
        yield return new WaitForSeconds(duration);

        // Destroy UI.
        DestroyImmediate(slotObject);

        // Reposition.
        this.tableFacebookFriends.repositionNow = true;
        this.tableFacebookProposalFriends.repositionNow = true;

        // Count.
        this.SetProposalFriendCount();
    }
    #endregion
    #endregion

    #region ----- UI Event -----
    /// <summary>
    /// Turns the backdrop on before the login call; FacebookLoginResult turns it off whatever the
    /// outcome.
    /// </summary>
    public void OnClickFacebookConnect()
    {
        // 터치 중첩 방지.
        if (Input.touchCount > 1)
        {
            return;
        }

        // UI On.
        this.spriteBackboard.SetActive(true);

        // Login.
        SingletonCommon<EodFacebookManager>.Instance.FBLogin(FacebookLoginResult);
    }

    /// <summary>
    /// Compares the whole input with each nickname using C# string equality, which is ordinal and
    /// case-sensitive; when several slots match, only the first is kept visible.
    /// </summary>
    public void OnClickSearchFriend()
    {
        // 터치 중첩 방지.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Find.
        var EodUIFriendFacebookSlot = this.facebookFriendSlots.Find(target =>
        {
            return target.FriendCache.nickname == this.inputSearchFriend.value;
        });

        // Active.
        if (EodUIFriendFacebookSlot != null)
        {
            // Loop.
            this.facebookFriendSlots.ForEach(target =>
            {
                // Shows only the matched slot and hides every other one; clearing the input later
                // hands the slots back to CompareGameFriend.
                target.gameObject.SetActive(target == EodUIFriendFacebookSlot);
            });

            // Reposition.
            this.tableFacebookFriends.repositionNow = true;
        }
        else
        {
            // Local Error Message.
            this.findFriendResultPopup.SetActive(true);
            // Enters a state that OnClickFindResultPopupOK leaves again through OutState.
            EodStateManager.Get.InState(eStatePosition.FriendFindFaile);
        }
    }

    /// <summary>
    /// Only an empty box triggers a refresh; typing does not filter, which happens only in
    /// OnClickSearchFriend.
    /// </summary>
    public void OnInputChangeFriend()
    {
        if (string.IsNullOrEmpty(this.inputSearchFriend.value))
        {
            // Loop.
            this.facebookFriendSlots.ForEach(target =>
            {
                // Compare.
                target.CompareGameFriend();
            });

            // Reposition.
            this.tableFacebookFriends.repositionNow = true;
        }
    }

    public void OnClickFindResultPopupOK()
    {
        // 터치 중첩 방지.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Out.
        EodStateManager.Get.OutState();
    }

    public void OnClose()
    {
        // Hiding goes through the overridden SetVisible, which skips the text refresh when not
        // visible.
        this.SetVisible(false);
    }
    #endregion

    #region ----- Network -----
    /// <summary>
    /// Links the logged-in Facebook user to the stored auto-login account. The request carries the
    /// stored number and the Facebook UserID, and a success reply supplies a new number that
    /// replaces the stored record.
    /// </summary>
    private void SendNetworkEventRelateAccount()
    {
        // The waiting overlay stays up until OnComplete removes it, whatever the result code.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.relateAccountEvent = EodNetworkManager.Get.GetEventHandlerTest<RelateAccountEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RELATE_ACCOUNT_CMD);
        this.relateAccountEvent.OnTransfer = (ProtocolRequest) =>
        {
            // Set AutoLogin General Account.
            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
            // Request fields are set only when the auto-login record loads; ulong.Parse throws
            // FormatException on a non-numeric stored value and OverflowException above
            // ulong.MaxValue.
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            {
                ProtocolRequest.authenticationNumber = ulong.Parse(clsAutoLoginAccount.strAutoLoginNumber);

                ProtocolRequest.relate = true;
                ProtocolRequest.account = SingletonCommon<EodFacebookManager>.Instance.UserID;
                ProtocolRequest.relationType = 4;

                // Device.
                EodLogManager.Get.LogToGUI("request.account : " + ProtocolRequest.account.ToString(), this);
                EodLogManager.Get.LogToGUI("request.relate : " + ProtocolRequest.relate.ToString(), this);
                EodLogManager.Get.LogToGUI("request.relationType : " + ProtocolRequest.relationType.ToString(), this);
            }
        };

        this.relateAccountEvent.OnComplete = (int Result, PelveBex.EvilOfDarkness.Protocol.Authentication.RelateAccount.Response ProtocolReponse) =>
        {
            EodUIManager.Get.RemoveWaitingUI();

            // Device.
            EodLogManager.Get.LogToGUI("OnCompleteRealteAccount Result : " + Result.ToString(), this);

            switch (Result)
            {
                case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RESULT_OK:
                    {
                        if (ProtocolReponse != null)
                        {
                            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
                            // The old record is deleted before the new one is saved. The user ID
                            // is set to "0" and only the reply's number is kept; for example, a
                            // reply number of 123456 is stored as the string "123456".
                            EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None);
                            clsAutoLoginAccount.strUserID = "0";
                            clsAutoLoginAccount.strAutoLoginNumber = ProtocolReponse.authenticationNumber.ToString();
                            EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None);

                            // After the success message, the screen is rebuilt and the friend
                            // chain is started, so both pending requests and Facebook friends are
                            // requested.
                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format("페이스북 로그인에 성공하였습니다."));

                            // UI Set.
                            this.SetEodUIFacebookFriendManager();

                            // Network.
                            this.GetFacebookFriends();
                        }
                        else
                        {

                        }
                    }
                    break;
                default:
                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(Result))
                    {

                    }
                    break;
            }
        };
        this.relateAccountEvent.Transfer();
    }

    /// <summary>
    /// Sends the current friendIDs with the selected character's ID; the reply's players become the
    /// friend slots and are also handed to the friend window.
    /// </summary>
    private void SendNetworkEventGetFacebookFriends()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.getFacebookFriendsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetFacebookFriendsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GET_FACEBOOK_FRIENDS_CMD);
        this.getFacebookFriendsEvent.OnTransfer = (ProtocolRequest) =>
        {
            // Set AutoLogin General Account.
            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            {
                ProtocolRequest.authenticationNumber = ulong.Parse(clsAutoLoginAccount.strAutoLoginNumber);

                // UserInfo CharacterData.
                CharacterInfo clsCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                // characterId and facebookIds are set only when both the auto-login record and the
                // selected character are found.
                if (clsCharacterInfo != null)
                {
                    ProtocolRequest.characterId = clsCharacterInfo.CharacterID;
                    ProtocolRequest.facebookIds = this.friendIDs.ToArray();
                }
                else
                {

                }
            }
            else
            {

            }
        };

        // Complete.
        this.getFacebookFriendsEvent.OnComplete = (int Result, PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends.Response ProtocolReponse) =>
        {
            // Remove.
            EodUIManager.Get.RemoveWaitingUI();

            switch (Result)
            {
                case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RESULT_OK:
                    {
                        // Device.
                        EodLogManager.Get.LogToGUI("페이스북 친구 정보 가져오기 성공", this);

                        if (ProtocolReponse != null)
                        {
                            // friends. 
                            if (ProtocolReponse.facebookFriends != null)
                            {
                                // Device.
                                EodLogManager.Get.LogToGUI("페이스북 친구 목록 : " + ProtocolReponse.facebookFriends.Length.ToString(), this);

                                // FriendWindow FacebookFriends.
                                var EodUIFriendWindow = EodUIManager.Get.GetUIUnit("FriendWindow") as global::EodUIFriendWindow;
                                // The friend window gets its own List built by ToList, so changing
                                // that list does not alter the reply array used for the slots.
                                if (EodUIFriendWindow != null)
                                {
                                    EodUIFriendWindow.FacebookFriends = ProtocolReponse.facebookFriends.ToList();
                                }

                                // Slot.
                                this.CreateFacebookFriendSlot(ProtocolReponse.facebookFriends);
                            }
                        }
                        else
                        {

                        }
                    }
                    break;
                default:
                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(Result))
                    {

                    }
                    break;
            }
        };
        this.getFacebookFriendsEvent.Transfer();
    }

    /// <summary>
    /// Requests pending friend requests with isFacebook set for the selected character; the reply
    /// rebuilds the proposal slots and the count label.
    /// </summary>
    private void SendNetworkGetRequestFriends()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.eventHandlerGetRequestFriends = EodNetworkManager.Get.GetEventHandlerTest<GetRequestFriendsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GET_REQUEST_FRIEND_CMD);
        this.eventHandlerGetRequestFriends.OnTransfer = (ProtocolRequest) =>
        {
            // Set AutoLogin General Account.
            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
            // Unlike the friends request, the auth number and the character fields are filled
            // independently here, so either one can be sent without the other.
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            {
                ProtocolRequest.authenticationNumber = ulong.Parse(clsAutoLoginAccount.strAutoLoginNumber);
            }
            else
            {

            }

            // UserInfo CharacterData.
            CharacterInfo clsCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (clsCharacterInfo != null)
            {
                ProtocolRequest.characterId = clsCharacterInfo.CharacterID;
                ProtocolRequest.isFacebook = true;
            }
            else
            {

            }
        };

        this.eventHandlerGetRequestFriends.OnComplete = (int Result, PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends.Response ProtocolReponse) =>
        {
            // Remove.
            EodUIManager.Get.RemoveWaitingUI();

            // The result code is not checked here. Any non-null reply with a requestFriends array
            // rebuilds the slots, and a null array leaves the old slots in place.
            if (ProtocolReponse != null)
            {
                // Device.
                EodLogManager.Get.LogToGUI("신청 온 친구 성공", this);

                // RequestFriends.
                if (ProtocolReponse.requestFriends != null)
                {
                    // Device.
                    EodLogManager.Get.LogToGUI("신청 온 친구 목록 : " + ProtocolReponse.requestFriends.Length.ToString(), this);

                    // Slot.
                    this.CreateFacebookProposalFriendSlot(ProtocolReponse.requestFriends);

                    // Count.
                    this.SetProposalFriendCount();
                }
                else
                {

                }
            }
            else
            {

            }
        };
        this.eventHandlerGetRequestFriends.Transfer();
        this.eventHandlerGetRequestFriends.Transfer();
    }
    #endregion
}
