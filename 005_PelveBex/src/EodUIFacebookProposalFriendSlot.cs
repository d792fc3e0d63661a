/*
 * One row in the pending friend request table. It shows a requester's class icon, nickname and
 * levels from a PlayerCache and lets the player accept or refuse. Each button sends a protocol
 * request built from the stored auto-login number, the selected character and the requester's user
 * ID. On a success reply the slot asks its parent EodUIFacebookFriendManager to remove it, which
 * animates it out and updates the request count.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetRequestFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetFacebookFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend;
using static PelveBex.EvilOfDarkness.Protocol.Game.ViewPlayerCharacter;

public sealed class EodUIFacebookProposalFriendSlot : MonoBehaviour
{
    #region ----- Variable -----

    #region ===== Public =====
    public UILabel labelFriendName;
    public UILabel labelCharacterLevel;
    public UILabel labelGuardianLevel;
    public UISprite spriteCharacterThumbnail;
    #endregion

    #region ===== Private =====
    /// <summary>
    /// Set in SetEodUIFacebookProposalFriendSlot; both network replies call back into it, so the
    /// slot must be set up before a button is pressed.
    /// </summary>
    private EodUIFacebookFriendManager parent;
    /// <summary>
    /// Read by the UI set methods and by both requests for its userId; those paths expect it to be
    /// non-null.
    /// </summary>
    private PlayerCache friendCache = null;

    private ViewPlayerCharacterEvent eventHandlerViewPlayerCharacter = null;
    private AcceptFriendEvent eventHandlerAcceptFriend = null;
    private RefuseFriendEvent eventHandlerRefuseFriend = null;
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

    #region ===== Set Function =====
    /// <summary>
    /// Stores the parent and data even when friendCache is null, but fills the icon and labels only
    /// when it is not.
    /// </summary>
    public void SetEodUIFacebookProposalFriendSlot(EodUIFacebookFriendManager parent, PlayerCache friendCache)
    {
        this.parent = parent;
        this.friendCache = friendCache;

        if(friendCache != null)
        {
            this.SetThumbnailImage();
            this.SetFriendName();
            this.SetFriendLevel();
        }
    }

    //Set UI
    public void SetThumbnailImage()
    {
        // Image Name.
        Character clsCharacter = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)friendCache.characterClass);
        // characterClass is cast to eClass to find the table row; if no row is found, the sprite
        // keeps its previous name.
        if (clsCharacter != null)
        {
            this.spriteCharacterThumbnail.spriteName = clsCharacter.iconImageName;
        }
    }

    public void SetFriendName()
    {
        // Name.
        this.labelFriendName.text = friendCache.nickname.ToString();
    }

    /// <summary>
    /// Each label joins a localized prefix and a number with a space; for example, prefix text P
    /// and characterLevel 35 give "P 35".
    /// </summary>
    public void SetFriendLevel()
    {
        // CharacterLevel.
        this.labelCharacterLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071), friendCache.characterLevel);
        // GuardianLevel.
        this.labelGuardianLevel.text = string.Format("{0} {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072), friendCache.guardianLevel);
    }
    #endregion

    #region ===== Callback Function =====
    #endregion

    #region ----- UI Event -----
    /// <summary>
    /// Accepting or refusing only sends a request; the slot stays on screen until a reply removes
    /// it.
    /// </summary>
    public void OnClickConsent()
    {
        // 터치 중첩 방지.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Network.
        this.SendNetworkAcceptFriend();
    }

    public void OnClickRefuse()
    {
        // 터치 중첩 방지.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Network.
        this.SendNetworkRefuseFriend();
    }
    #endregion

    #region ----- Network -----
    /// <summary>
    /// Removing the slot needs both a success code and a non-null reply. A full friend list on
    /// either side gets a fixed OK message, and the slot stays.
    /// </summary>
    private void SendNetworkAcceptFriend()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.eventHandlerAcceptFriend = EodNetworkManager.Get.GetEventHandlerTest<AcceptFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ACCEPT_FRIEND_CMD);
        this.eventHandlerAcceptFriend.OnTransfer = (ProtocolRequest) =>
        {
            // Set AutoLogin General Account.
            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, clsAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
            {
                // ulong.Parse throws if the stored value is not a non-negative integer within
                // ulong range.
                ProtocolRequest.authenticationNumber = ulong.Parse(clsAutoLoginAccount.strAutoLoginNumber);
            }
            else
            {

            }

            // UserInfo CharacterData.
            CharacterInfo clsCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            // characterId is set only when the selected character exists, while friendUserId is
            // always read from friendCache when the request is built.
            if (clsCharacterInfo != null)
            {
                ProtocolRequest.characterId = clsCharacterInfo.CharacterID;
            }
            else
            {

            }

            // Data. 
            ProtocolRequest.friendUserId = this.friendCache.userId;
        };
        this.eventHandlerAcceptFriend.OnComplete = (int Result, PelveBex.EvilOfDarkness.Protocol.Game.AcceptFriend.Response ProtocolReponse) =>
        {
            // Remove.
            EodUIManager.Get.RemoveWaitingUI();

            switch (Result)
            {
                case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.RESULT_OK:
                    {
                        if (ProtocolReponse != null)
                        {
                            // Remove.
                            this.parent.DeleteProposalFriend(this);
                        }
                        break;
                    }
                case (int)PelveBex.EvilOfDarkness.Protocol.Common.Define.eResultCode.ERROR_ACCEPT_FRIEND_FAIL_FOR_FULL_FRIEND_COUNT:
                    {
                        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "친구 목록이 가득 찼거나, 상대방의 친구 목록이 가득찼습니다.");
                        break;
                    }
                default:
                    {
                        if (PelveBex.EvilOfDarkness.Result.Common.IsValid(Result))
                        {

                        }
                        break;
                    }
            }
        };
        this.eventHandlerAcceptFriend.Transfer();
    }

    /// <summary>
    /// Unlike accepting, the reply's result code is not checked: any non-null reply removes the
    /// slot.
    /// </summary>
    private void SendNetworkRefuseFriend()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        this.eventHandlerRefuseFriend = EodNetworkManager.Get.GetEventHandlerTest<RefuseFriendEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.REFUSE_FRIEND_CMD);
        this.eventHandlerRefuseFriend.OnTransfer = (ProtocolRequest) =>
        {
            // Set AutoLogin General Account.
            CAutoLoginAccount clsAutoLoginAccount = new CAutoLoginAccount();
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
            }
            else
            {

            }

            // Data.
            ProtocolRequest.friendUserId = this.friendCache.userId;
        };
        this.eventHandlerRefuseFriend.OnComplete = (int Result, PelveBex.EvilOfDarkness.Protocol.Game.RefuseFriend.Response ProtocolReponse) =>
        {
            // Remove.
            EodUIManager.Get.RemoveWaitingUI();

            if (ProtocolReponse != null)
            {
                // Remove.
                this.parent.DeleteProposalFriend(this);
            }
        };
        this.eventHandlerRefuseFriend.Transfer();
    }
    #endregion
    #endregion

}
