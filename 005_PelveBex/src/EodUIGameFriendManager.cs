/*
 * Lists the player's game friends and sends trophies to them. SetEodUIGameFriendManager requests
 * the friend list from the server. On reply, the list fills m_listFriendInfo, is handed to the
 * friend window, becomes one grid slot per friend and sets the count label, after which the list
 * is cleared. OnClickAllGift gathers the ids of slots flagged m_checkGetTrophy into
 * m_friendUserIds, which the SendAllTrophy request carries. Each id the server reports as
 * successful has its slot's flag and gift button turned off. Both requests show a waiting UI that
 * their completion handlers remove.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetFriends;
using static PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGameFriendManager : EodUIBase
{
    public EodUIFriendWindow m_mainParent;
    public UIGrid m_UIGrid;
    public UILabel m_labelFriendCount;
    public UILabel m_labelBtnGiftAll;

    /// <summary>
    /// Slots currently in the grid; CreateFameFriendSlot adds to it and the delete methods shrink
    /// or empty it.
    /// </summary>
    public List<EodUIGameFriendSlot> m_listGameFriendSlot;
    /// <summary>
    /// Holds a received friend list only while the GetFriends reply is handled; null before the
    /// first reply.
    /// </summary>
    List<Friend> m_listFriendInfo;
    public int m_nowFriendCount;
    public int m_maxFriendCount;

    /// <summary>
    /// Ids carried by the next SendAllTrophy request; set by OnClickAllGift and null when no slot
    /// is eligible.
    /// </summary>
    public ulong[] m_friendUserIds;

    GetFriendsEvent eventHandlerGetFriends;
    SendAllTrophyEvent eventHandlerSendAllTrophy;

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
    /// Returns true as soon as any slot has m_checkGetTrophy set; with no slots, or none set, it
    /// returns false.
    /// </summary>
    public bool CheckFriendTrophy()
    {
        bool checkFriendTrophy = false;

        foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
        {
            if (pFriendSlot.m_checkGetTrophy)
            {
                checkFriendTrophy = true;
                break;
            }   // end if
            else
            {
                checkFriendTrophy = false;
            }   // end else
        }   // end foreach

        return checkFriendTrophy;
    }
    //----------------------------------------------------
    public void Initialize()
    {
        InitializeText();

        m_nowFriendCount = 0;
        // The friend cap is fixed at 50 here and again in SetFriendCount.
        m_maxFriendCount = 50;
    }

    void InitializeText()
    {
        m_labelFriendCount.text = string.Empty;
        m_labelBtnGiftAll.text = string.Empty;

        m_labelBtnGiftAll.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.GameFriendManager_LabelBtnGiftAll);
    }
    //------------------------------------------
    public void DeleteGameFriendSlot()
    {
        // Each slot's GameObject is destroyed at once and the list emptied, so the next load
        // starts from an empty grid.
        foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
        {
            Object.DestroyImmediate(pFriendSlot.gameObject);
        }   // end foreach

        m_listGameFriendSlot.Clear();
    }
    //------------------------------------------
    public void DeleteResultDeleteFriendSlot(ulong friendID)
    {
        // Only the first slot with the id is handled; the loop must stop right after Remove,
        // because changing a List during foreach makes the next step throw.
        foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
        {
            if (pFriendSlot.m_gameFriendInfo.friendUserId == friendID)
            {
                pFriendSlot.DeleteResultGameFriendSlot();
                m_listGameFriendSlot.Remove(pFriendSlot);
                break;
            }   // end if
        }   // end foreach
    }
    //------------------------------------------
    public void DeleteImmediateGameFriendSlot(ulong friendID)
    {
        // Same search as DeleteResultDeleteFriendSlot, but removal goes through the slot's
        // DeleteImmediateGameFriendSlot.
        foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
        {
            if (pFriendSlot.m_gameFriendInfo.friendUserId == friendID)
            {
                pFriendSlot.DeleteImmediateGameFriendSlot();
                m_listGameFriendSlot.Remove(pFriendSlot);
                break;
            }   // end if
        }   // end foreach
    }
    //------------------------------------------
    public void ActiveResultBtnGiftTrophy(ulong friendID)
    {
        // Every slot with the id is updated, since the loop does not stop at the first match; an
        // unknown id changes nothing.
        foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
        {
            if (pFriendSlot.m_gameFriendInfo.friendUserId == friendID)
            {
                pFriendSlot.m_checkGetTrophy = false;
                pFriendSlot.ActiveBtnGiftTrophy(false);
            }   // end if
        }   // end foreach
    }
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Each show resets the counters and label texts through Initialize.
        if (visible)
            Initialize();
    }
    //----------------------------------------------------
    public void SetEodUIGameFriendManager()
    {
        // Only sends the request; slots are built later in OnCompleteGetFriends, so callers
        // destroy old slots first.
        SendNetworkGetFriends();
    }

    public void SetFacebookFriendsUpdate()
    {
        // Called from the friend window's FacebookFriends setter; each slot refreshes its own
        // mark.
        m_listGameFriendSlot.ForEach(target =>
        {
            target.SetFacebookMark();
        });
    }
    //----------------------------------------------------
    public void SetFriendCount()
    {
        m_labelFriendCount.text = string.Empty;

        int nowFriendCount = 0;
        m_maxFriendCount = 50;

        // A null list counts as zero friends. For example, 12 friends give the format arguments 12
        // and 50.
        if (m_listFriendInfo != null)
        {
            nowFriendCount = m_listFriendInfo.Count;
        }   // end if

        m_labelFriendCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(eText.GameFriendManager_LabelFriendCountFormat), nowFriendCount, m_maxFriendCount);
    }
    //------------------------------------------
    public void CreateFameFriendSlot()
    {
        // The slot prefab is fetched once and cloned per friend; if it cannot be fetched no slots
        // are made. m_listFriendInfo must be non-null when this runs.
        GameObject prefabs_GameFriendSlot = EodUIManager.Get.CreateSubUI("GameFriendSlot");

        if (prefabs_GameFriendSlot == null)
        {
            return;
        }   // end if

        for (int index = 0; index < m_listFriendInfo.Count; index++)
        {
            GameObject target_GameFriendSlot = NGUITools.AddChild(m_UIGrid.gameObject, prefabs_GameFriendSlot);
            EodUIGameFriendSlot compGameFriendSlot = target_GameFriendSlot.GetComponent<EodUIGameFriendSlot>();
            compGameFriendSlot.SetEodUIGameFriendSlot(this, m_listFriendInfo[index]);

            // Resets each clone's local transform under the grid before layout.
            compGameFriendSlot.transform.localPosition = Vector3.zero;
            compGameFriendSlot.transform.localRotation = Quaternion.identity;
            compGameFriendSlot.transform.localScale = Vector3.one;

            m_listGameFriendSlot.Add(compGameFriendSlot);
        }   // end for

        // Asks the grid to lay out the new slots again.
        m_UIGrid.repositionNow = true;
    }
    //------------------------------------------
    public void OnClickAllGift()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Cleared first so a press with no eligible slot keeps no ids from an earlier press.
        m_friendUserIds = null;

        if (m_listGameFriendSlot.Count > 0)
        {
            List<ulong> listFriendID = new List<ulong>();

            foreach (EodUIGameFriendSlot pFriendSlot in m_listGameFriendSlot)
            {
                if (pFriendSlot.m_checkGetTrophy)
                {
                    listFriendID.Add(pFriendSlot.m_gameFriendInfo.friendUserId);
                }   // end if
            }   // end foreach

            // For example, three slots flagged true, false, true give an array of two ids; with
            // zero ids no request is sent.
            int cnt = listFriendID.Count;

            if (cnt > 0)
            {
                m_friendUserIds = new ulong[cnt];

                for (int index = 0; index < listFriendID.Count; index++)
                {
                    m_friendUserIds[index] = listFriendID[index];
                }   // end for

                SendNetworkSendAllTrophy();
            }   // end if
        }   // end if
    }
    //----------------------------------------------------
    void SendNetworkGetFriends()
    {
        // The waiting UI stays up until OnCompleteGetFriends removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetFriends);

        // OnTransfer fills the request before it is sent; OnComplete handles the reply.
        eventHandlerGetFriends.OnTransfer = OnTransferGetFriends;
        eventHandlerGetFriends.OnComplete = OnCompleteGetFriends;

        eventHandlerGetFriends.Transfer();
    }
    void OnTransferGetFriends(PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Request request)
    {
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		// The authentication number is set only when a saved auto-login entry loads; ulong.Parse
		// throws if that stored text is not a number within ulong's range.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		}	// end if

        // The character id is sent only if the selected character's info is found.
        CharacterInfo myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        if (myCharacterInfo != null)
        {
            request.characterId = myCharacterInfo.CharacterID;
        }   // end if
    }
    void OnCompleteGetFriends(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetFriends.Response response)
    {
        // The waiting UI is removed before any check, so it also goes away on a null reply.
        EodUIManager.Get.RemoveWaitingUI();

        if(response != null)
        {
            if (response.friends != null)
            {
                m_listFriendInfo = new List<Friend>();

                foreach(var friend in response.friends)
                {
                    m_listFriendInfo.Add(friend);
                }

                EodUIFriendWindow pFriendWindow = EodUIManager.Get.GetUIUnit("FriendWindow") as EodUIFriendWindow;

                if (pFriendWindow != null)
                {
                    // The window gets its own list through ToList, so clearing m_listFriendInfo
                    // below does not empty it.
                    pFriendWindow.GameFriends = response.friends.ToList();
                }   // end if

                // Slots and the count label must be built before the Clear below, since both read
                // m_listFriendInfo.
                CreateFameFriendSlot();
                SetFriendCount();

                m_listFriendInfo.Clear();
            }   // end if
            else
            {
                // With no friend array, the label is set from whatever m_listFriendInfo still
                // holds; after an earlier load that list was cleared, so it shows zero.
                SetFriendCount();
                return;
            }   // end else
        }   // end if
        else
        {
          return;
        }   // end else
    }
    //------------------------------------------
    void SendNetworkSendAllTrophy()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        eventHandlerSendAllTrophy = EodNetworkManager.Get.GetEventHandlerTest<SendAllTrophyEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.SendAllTrophy);

        eventHandlerSendAllTrophy.OnTransfer = OnTransferSendAllTrophy;
        eventHandlerSendAllTrophy.OnComplete = OnCompleteSendAllTrophy;

        eventHandlerSendAllTrophy.Transfer();
    }
    void OnTransferSendAllTrophy(PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy.Request request)
    {
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		}	// end if
		
		CharacterInfo myCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (myCharacterInfo != null)
		{
			request.characterId = myCharacterInfo.CharacterID;
		}   // end if

        // Carries the ids OnClickAllGift stored just before sending.
        request.friendUserIds = m_friendUserIds;
    }
    void OnCompleteSendAllTrophy(int result, PelveBex.EvilOfDarkness.Protocol.Game.SendAllTrophy.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        if (response != null)
        {
            if (response.successFriendUserIds != null)
            {
                // Only ids in the success list lose their flag and gift button; other slots keep
                // both.
                foreach (ulong friendID in response.successFriendUserIds)
                {
                    ActiveResultBtnGiftTrophy(friendID);
                }   // end foreach
            }   // end if
            else
            {
                return;
            }   // end else
        }   // end if
        else
        {
          return;
        }   // end else
    }
}
