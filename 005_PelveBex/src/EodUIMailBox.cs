/*
 * Shows the player's server mail as a tabbed list and lets the player claim a whole tab at once.
 * Showing the window calls Initialize, which keeps the object inactive, resets the tutorial fields
 * and labels, and requests the posts. OnCompleteGetPosts then rebuilds one item widget per post,
 * hooks the tab toggles and activates the window. The shared postType field decides which items
 * are visible and which posts a receive-all request claims. A receive-all first checks stacking
 * and inventory room, and on success removes the claimed items and refreshes other open windows.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodUIMailBox : EodUIBase
{
    /// <summary>
    /// Post categories used as the tab filter; a post's category comes from
    /// EodUIMailBoxItem.GetPostType. None is the field's default until a tab handler assigns a real
    /// tab.
    /// </summary>
    public enum ePostType
    {
        None,
        Key,
        Trophy,
        GiftBox,
        Lotto
    }

    /// <summary>
    /// Filter shared by ActivateMailSlot, RecieveItemCountCheck, OnTransferReceiveAllPost and
    /// OnCompleteReceiveAllPost, so a receive-all always covers the tab that is on screen at that
    /// moment.
    /// </summary>
    private ePostType postType;

    public GameObject fxBackground;
    //lotto item result
    public UITexture lottoResultIcon;
    public UITexture lottoResultBackgroundIcon;
    public UISprite spriteLottoResultGradeMark;
    public UILabel labelLottoResultItemName;
    public GameObject ButtonReceiveAll;
    public GameObject m_tutorialPanel;
    public GameObject m_totorialButtonLotto;
    public GameObject m_totorialButtonClose;
    public UISprite spriteBtnReceiveAllCover;
    public BoxCollider colliderBtnReceiveAll;
    public UIPanel mailListPanel;
    public UITable uiTable;
    public UIPanel m_tutorialMailListPanel;
    public UITable m_tutorialUITable;
    public UIToggle toggleKeyItemTab;
    public UIToggle toggleTrophyItemTab;
    public UIToggle toggleGiftBoxTab;
    public UIToggle toggleLottoTab;
    public UIToggle toggleTutorialLottoTab;
    public UILabel labelTitleName;
    public UILabel labelAdmissionTab;
    public UILabel labelFriendshipPointTab;
    public UILabel labelGiftBoxTab;
    public UILabel labelGachaTab;
    public UILabel labelBtnReceiveAll;
    public UILabel labelEmptyMail;
    public UILabel labelStorageCount;
    public UILabel labelEmptyMailMessage;
    public UILabel labelTutorialGachaTab;

    /// <summary>
    /// One entry per post from the last GetPosts response, including the tutorial item placed in
    /// the separate tutorial table, so the tab filter covers both tables.
    /// </summary>
    private List<EodUIMailBoxItem> mailItems = new List<EodUIMailBoxItem>();

    /// <summary>
    /// Captured in Awake, before any scrolling, so InitPanelPosition can put both list panels back
    /// to this scroll state.
    /// </summary>
    private Vector2 mailListPanelPosition;

    private Vector2 mailListPanelOffset;

    /// <summary>
    /// Assigned only by RefreshNoticeMark; while it is still null, OnClose skips the notice update.
    /// </summary>
    private EodUIMailBoxNoticeStates noticeStates;

    private GetPostsEvent getPostsEvent;

    private ReceiveAllPostEvent receiveAllPostEvent;

    /// <summary>
    /// At most one post per GetPosts response is placed in the tutorial table; while this is null,
    /// the next matching post takes that place.
    /// </summary>
    public EodUIMailBoxItem m_tutorialAddMailBoxItem;
    /// <summary>
    /// Is -1 while no tutorial step is pending. OnCompleteGetPosts compares it with the tutorial
    /// manager's current general code.
    /// </summary>
    public int m_progressTutorialCode;
    private void Awake()
    {
        mailListPanelPosition = mailListPanel.transform.localPosition;

        mailListPanelOffset = mailListPanel.clipOffset;
    }
    /// <summary>
    /// Each show reloads everything from the server. Hiding adds nothing beyond the base class.
    /// </summary>
    public override void SetVisible(bool Visible)
    {
        base.SetVisible(Visible);
        if (Visible)
        {
            Initialize();
        }
        else
        {

        }
    }
    public void ActiveTutorialPanel( bool bCheck)
    {
        NGUITools.SetActive(m_tutorialPanel, bCheck);
    }
    public void ActiveTutorialLotto(bool bCheck)
    {
        NGUITools.SetActive(m_totorialButtonLotto, bCheck);
    }
    public void ActiveTutorialClose(bool bCheck)
    {
        NGUITools.SetActive(m_totorialButtonClose, bCheck);
    }
    public void ActiveTutorialMailListPanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialMailListPanel.gameObject, bCheck);
    }
    /// <summary>
    /// Keeps the object inactive until OnCompleteGetPosts reactivates it, so the window doesn't
    /// appear half-built. This resets m_progressTutorialCode to -1, so a tutorial code set before
    /// this runs is overwritten and has to be set again before the response arrives.
    /// </summary>
    public void Initialize()
    {
        gameObject.SetActive(false);
        m_progressTutorialCode = -1;
        m_tutorialAddMailBoxItem = null;
        ActiveTutorialPanel(false);
        ActiveTutorialLotto(false);
        ActiveTutorialClose(false);
        ActiveTutorialMailListPanel(false);
        InitializeText();
        SendNetworkEventGetPosts();
    }

    /// <summary>
    /// Reads every label from the text table in the current language. The tutorial lotto tab uses
    /// the same key as the gacha tab, and the empty-mail label uses the same key that
    /// ActivateMailSlot shows for an empty tab.
    /// </summary>
    public void InitializeText()
    {
        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21023);
        labelAdmissionTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(138506);
        labelFriendshipPointTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21014);
        labelGiftBoxTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21246);
        labelGachaTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21012);
        labelBtnReceiveAll.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21050);
        labelEmptyMail.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(206);
        labelTutorialGachaTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21012);
    }
    //for gacha
    public void SetMailBoxGachaButtonClickTutorialCode(int nCode)
    {
        // Stores the step code that OnCompleteGetPosts matches for tutorial routing. It shows the
        // overlay with only the lotto button, so the player's next tap must be the tutorial lotto
        // tab.
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
        ActiveTutorialPanel(true);
        ActiveTutorialLotto(true);
        ActiveTutorialClose(false);
        ActiveTutorialMailListPanel(false);
    }
    /// <summary>
    /// Same as the gacha variant, except the overlay shows only the close button, which leads to
    /// OnClickTutorialCloase.
    /// </summary>
    public void SetMailBoxCloseButtonClickTutorialCode(int nCode)
    {
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
        ActiveTutorialPanel(true);
        ActiveTutorialLotto(false);
        ActiveTutorialClose(true);
        ActiveTutorialMailListPanel(false);
    }
    /// <summary>
    /// Multi-touch taps are ignored. onChange also fires when a toggle turns off, so only the
    /// toggle that is now on changes postType. When OnCompleteGetPosts calls all four handlers
    /// directly, the same check means only the checked tab applies.
    /// </summary>
    public void OnToggleKeyItemTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (toggleKeyItemTab.value)
        {
            postType = ePostType.Key;
            ActivateMailSlot();
            InitPanelPosition();
        }
    }

    public void OnToggleTrophyTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (toggleTrophyItemTab.value)
        {
            postType = ePostType.Trophy;
            ActivateMailSlot();
            InitPanelPosition();
        }
    }

    public void OnToggleGiftBoxTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (toggleGiftBoxTab.value)
        {
            postType = ePostType.GiftBox;
            ActivateMailSlot();
            InitPanelPosition();
        }
    }

    public void OnToggleLottoTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        // Runs before the value check, so the receive-all button is hidden while the lotto tab is
        // on and comes back when that tab is turned off.
        ButtonReceiveAll.SetActive(toggleLottoTab.value ? false : true);
        if (toggleLottoTab.value)
        {
            postType = ePostType.Lotto;
            ActivateMailSlot();
            InitPanelPosition();
        }
    }
    /// <summary>
    /// Moves the tutorial to its mail list and forces the real lotto toggle on. It sets
    /// startsActive so these toggles also start in that state the next time NGUI initializes them.
    /// It clears m_tutorialAddMailBoxItem so the next GetPosts response can place a tutorial item
    /// again.
    /// </summary>
    public void OnToggleTutorialLottoTab()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        ButtonReceiveAll.SetActive(toggleTutorialLottoTab.value ? false : true);
        if (toggleTutorialLottoTab.value)
        {
            ActiveTutorialLotto(false);
            ActiveTutorialClose(false);
            ActiveTutorialMailListPanel(true);
            toggleKeyItemTab.value=false;
            toggleGiftBoxTab.value = false;
            toggleGiftBoxTab.value = false;
            toggleLottoTab.value = true;
            toggleKeyItemTab.startsActive = false;
            toggleGiftBoxTab.startsActive = false;
            toggleGiftBoxTab.startsActive = false;
            toggleLottoTab.startsActive = true;
            m_tutorialAddMailBoxItem = null;
            OnToggleLottoTab();
            // Repeats what OnToggleLottoTab does when the lotto toggle reads true, so the lotto
            // list is shown even if that toggle reports otherwise.
            postType = ePostType.Lotto;
            ActivateMailSlot();
            InitPanelPosition();
        }
    }
    /// <summary>
    /// Adds up amounts per item code over the current tab's posts; for example, two posts of one
    /// code with amounts 5 and 3 become one entry with Count 8. The first entry that would overflow
    /// its stack shows a message naming the item, and the method stops without sending. Otherwise
    /// it counts the entries for which CheckVaildItemCount is true and sends the request only if
    /// CheckInventoryOverflow returns true for that count.
    /// </summary>
    private void RecieveItemCountCheck()
    {
        int vaildItemsCount = 0;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        List<EodUIMailBoxItem> list = mailItems.FindAll(target => target.GetPostType() == postType);

        if (list != null)
        {
            List<PelveBex.EvilOfDarkness.Data.ItemInfo> itemInfoList = new List<PelveBex.EvilOfDarkness.Data.ItemInfo>();
            foreach (EodUIMailBoxItem mail in list)
            {
                // Widgets without post data add nothing to the totals.
                if (mail.post != null)
                {
                    PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo = itemInfoList.Find(target => target.GeneralTypeCode == mail.post.itemCode);
                    if(itemInfo == null)
                    {
                        itemInfo = new PelveBex.EvilOfDarkness.Data.ItemInfo();
                        itemInfo.GeneralTypeCode = mail.post.itemCode;
                        itemInfo.Count = mail.post.amount;

                        itemInfoList.Add(itemInfo);
                    }
                    else
                    {
                        itemInfo.Count+= mail.post.amount;
                    }
                }
            }

            foreach (PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo in itemInfoList)
            {
                bool IsOverFlow = characterInfo.CheckItemStackOverFlow(itemInfo.ItemData, itemInfo.Count);
                if (IsOverFlow)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);

                    string str = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(362), EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemInfo.ItemData.nameTextKey));
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, str);

                    return;
                }

                vaildItemsCount += characterInfo.CheckVaildItemCount(itemInfo.ItemData)?1:0;
            }
        }

        // The text looked up here is passed for CheckInventoryOverflow to use; the server request
        // goes out only when the call returns true.
        bool hasEmptySlot = characterInfo.CheckInventoryOverflow(vaildItemsCount, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(230), null);
        if (hasEmptySlot)
        {
            SendNetworkEventReceiveAllPost();
        }
    }

    /// <summary>
    /// Clicks arrive only while the button's collider is on, and SetReceiveAllButtonState turns it
    /// off for an empty tab.
    /// </summary>
    public void OnClickReceiveAllPost()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        RecieveItemCountCheck();
    }

    /// <summary>
    /// Leaves the current UI state through the state manager instead of hiding the window itself;
    /// OnClose does the hiding.
    /// </summary>
    public void OnClickCloase()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        EodStateManager.Get.OutState();
    }

    /// <summary>
    /// Passes the current items to the notice component before the window is hidden under its
    /// "MailBox" key.
    /// </summary>
    public void OnClose()
    {
        if (noticeStates != null)
        {
            noticeStates.CloseMailBox(mailItems);
        }
        EodUIManager.Get.SetVisible("MailBox", false);
    }
    /// <summary>
    /// Clears the step code, then reports completion before ending the tutorial, and leaves the
    /// state last.
    /// </summary>
    public void OnClickTutorialCloase()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        m_progressTutorialCode = -1;
        EodTutorialManager.Get.SendCompleteTutorialCode();
        EodTutorialManager.Get.EndNowProgressTutorial();
        EodStateManager.Get.OutState();
    }
    public void OnClickLottoResultScreen()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        fxBackground.SetActive(false);
    }
    /// <summary>
    /// Removes the item from the list before destroying it so the re-filter never touches it.
    /// DestroyImmediate removes the object at once, unlike Destroy, which waits until the end of
    /// the frame, so the table reposition no longer counts the object. The scroll is then reset so
    /// the list closes the gap.
    /// </summary>
    public void DeleteMailSlot(EodUIMailBoxItem mailItem)
    {
        mailItems.Remove(mailItem);
        DestroyImmediate(mailItem.gameObject);

        ActivateMailSlot();
        InitPanelPosition();
    }
    /// <summary>
    /// Returns true if any item has its tutorial-select flag set, and false for an empty list.
    /// </summary>
    public bool CheckTutorialSelectSlot()
    {
        bool bCheck = false;
        foreach (EodUIMailBoxItem mail in mailItems)
        {
            if (mail.m_tutorialSelecCheck)
            {
                bCheck = true;
                break;
            }
        }
        return bCheck;
    }

    /// <summary>
    /// Hides every item, then shows those matching postType. For example, 3 Key posts on the Key
    /// tab read "3 / 100", where the denominator is the fixed literal. An empty tab shows the
    /// empty-mail text and disables receive-all.
    /// </summary>
    private void ActivateMailSlot()
    {
        foreach (EodUIMailBoxItem mailItem in mailItems)
        {
            mailItem.gameObject.SetActive(false);
        }

        List<EodUIMailBoxItem> list = mailItems.FindAll(target => target.GetPostType() == postType);

        if (list != null)
        {
            foreach (EodUIMailBoxItem mailItem in list)
            {
                mailItem.gameObject.SetActive(true);
            }
            labelStorageCount.text = string.Format("{0} / {1}", list.Count, 100);
            labelEmptyMailMessage.text = string.Empty;

            SetReceiveAllButtonState(true);
            if (list.Count == 0)
            {
                labelEmptyMailMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(206);

                SetReceiveAllButtonState(false);
            }
        }
        else
        {
            labelStorageCount.text = string.Format("{0} / {1}", 0, 100);
            labelEmptyMailMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(206);

            SetReceiveAllButtonState(false);
        }
    }
    private void TutorialActivateMailSlot()
    {
        foreach (EodUIMailBoxItem mailItem in mailItems)
        {
            mailItem.gameObject.SetActive(false);
        }
        int nTutorialItemCode = EodTutorialManager.Get.GetNowTutorialItemConditionGeneralCode();
        List<EodUIMailBoxItem> list = mailItems.FindAll(target => target.GetPostType() == postType && target.m_itemCode==nTutorialItemCode);

        if (list != null)
        {
            foreach (EodUIMailBoxItem mailItem in list)
            {
                mailItem.gameObject.SetActive(true);
            }
            labelStorageCount.text = string.Format("{0} / {1}", list.Count, 100);
            labelEmptyMailMessage.text = string.Empty;

            SetReceiveAllButtonState(true);
            if (list.Count == 0)
            {
                labelEmptyMailMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(206);

                SetReceiveAllButtonState(false);
            }
        }
        else
        {
            labelStorageCount.text = string.Format("{0} / {1}", 0, 100);
            labelEmptyMailMessage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(206);

            SetReceiveAllButtonState(false);
        }
    }

    /// <summary>
    /// Resets both the main and tutorial panels to the values captured in Awake. It disables the
    /// main panel's SpringPanel so a running spring animation doesn't pull the list away again.
    /// repositionNow makes each UITable lay out its visible children again on its next update.
    /// </summary>
    private void InitPanelPosition()
    {
        mailListPanel.transform.localPosition = mailListPanelPosition;
        mailListPanel.clipOffset = mailListPanelOffset;

        m_tutorialMailListPanel.transform.localPosition = mailListPanelPosition;
        m_tutorialMailListPanel.clipOffset = mailListPanelOffset;

        SpringPanel springPanel = mailListPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }

        uiTable.repositionNow = true;

        m_tutorialUITable.repositionNow = true;
    }

    /// <summary>
    /// While inactive, the cover sprite is shown and the collider is off, so the button looks
    /// disabled and gets no clicks.
    /// </summary>
    private void SetReceiveAllButtonState(bool isActive)
    {
        spriteBtnReceiveAllCover.gameObject.SetActive(!isActive);
        colliderBtnReceiveAll.enabled = isActive;
    }

    /// <summary>
    /// Looks up the notice component each time and keeps it in noticeStates for OnClose.
    /// </summary>
    public void RefreshNoticeMark()
    {
        noticeStates = GetComponent<EodUIMailBoxNoticeStates>();
        if (noticeStates != null)
        {
            noticeStates.SetEodUIMailBoxNoticeStates(mailItems);
        }
    }

    /// <summary>
    /// Hides every tutorial overlay, then shows an OK message whose callback decides how the
    /// tutorial ends.
    /// </summary>
    public void SetTutorialClear()
    {
        ActiveTutorialPanel(false);
        ActiveTutorialLotto(false);
        ActiveTutorialClose(false);
        ActiveTutorialMailListPanel(false);
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(387), OnMessageTutorialClearOk);
    }

    /// <summary>
    /// If the tutorial main window unit exists, its skip-all runs; otherwise only an OK message is
    /// shown.
    /// </summary>
    private void OnMessageTutorialClearOk()
    {
        EodUITutorialMainWindow uITutorialMainWindow = EodUIManager.Get.GetUIUnit("TutorialMainWindow") as EodUITutorialMainWindow;
        if(uITutorialMainWindow!=null)
        {
            uITutorialMainWindow.OnClickAllSkip();
        }
        else
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(86));
        }
    }

    /// <summary>
    /// Shows the waiting UI, which OnCompleteGetPosts removes. The callbacks are set before
    /// Transfer so the request is filled by OnTransferGetPosts and the reply goes to
    /// OnCompleteGetPosts.
    /// </summary>
    public void SendNetworkEventGetPosts()
    {
        EodUIManager.Get.CreateWaitingUI(true, true);

        getPostsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetPostsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetPostsRequestCode);
        getPostsEvent.OnTransfer = OnTransferGetPosts;
        getPostsEvent.OnComplete = OnCompleteGetPosts;

        getPostsEvent.Transfer();
    }

    /// <summary>
    /// Fills the request from the saved auto-login record. UInt64.Parse throws if the stored number
    /// isn't an unsigned decimal. If the record fails to load, the request fields are left unset.
    /// </summary>
    private void OnTransferGetPosts(PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
        else
        {
            //ERROR!
        }
    }

    /// <summary>
    /// Result 0 is the success case. Every result, except the early return on a missing prefab,
    /// ends by activating the window. On that early return the window stays inactive even though
    /// the waiting UI is already gone.
    /// </summary>
    private void OnCompleteGetPosts(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case 0:
            if (response != null)
            {
                if (response.posts != null)
                {
                    GameObject mailboxItemPrefab = EodUIManager.Get.CreateSubUI("MailBoxItem");
                    if (mailboxItemPrefab == null)
                    {
                        return;
                    }
                    // Old widgets are destroyed and the list cleared before rebuilding, so a
                    // reload never duplicates items.
                    for (int i = 0; i < mailItems.Count; i++)
                    {
                        if (mailItems[i] != null)
                        {
                            DestroyImmediate(mailItems[i].gameObject);
                        }
                    }

                    mailItems.Clear();
                    GameObject mailbox = null;
                    foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Post post in response.posts)
                    {
                        mailbox = null;
                        // A post goes to the tutorial table only if its item code matches the
                        // tutorial's item condition and the current tutorial code equals
                        // m_progressTutorialCode. Only the first such post goes there; later
                        // matches go to the main table.
                        if (post.itemCode == EodTutorialManager.Get.GetNowTutorialItemConditionGeneralCode()
                            && EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_progressTutorialCode)
                        {
                            if (m_tutorialAddMailBoxItem == null)
                            {
                                mailbox = NGUITools.AddChild(m_tutorialUITable.gameObject, mailboxItemPrefab);
                                mailbox.GetComponent<EodUIMailBoxItem>().SetEodUIMailBoxItem(this, post, true, true);
                                m_tutorialAddMailBoxItem = mailbox.GetComponent<EodUIMailBoxItem>();
                            }
                            else
                            {
                                mailbox = NGUITools.AddChild(uiTable.gameObject, mailboxItemPrefab);
                                mailbox.GetComponent<EodUIMailBoxItem>().SetEodUIMailBoxItem(this, post);
                            }
                        }
                        else
                        {
                            mailbox = NGUITools.AddChild(uiTable.gameObject, mailboxItemPrefab);
                            mailbox.GetComponent<EodUIMailBoxItem>().SetEodUIMailBoxItem(this, post);
                        }
                        // Every widget joins mailItems whichever table holds it, so tab filtering
                        // and receive-all see the tutorial item too.
                        mailItems.Add(mailbox.GetComponent<EodUIMailBoxItem>());
                    }

                    EventDelegate.Add(toggleKeyItemTab.onChange, OnToggleKeyItemTab);
                    EventDelegate.Add(toggleTrophyItemTab.onChange, OnToggleTrophyTab);
                    EventDelegate.Add(toggleGiftBoxTab.onChange, OnToggleGiftBoxTab);
                    EventDelegate.Add(toggleLottoTab.onChange, OnToggleLottoTab);
                    EventDelegate.Add(toggleTutorialLottoTab.onChange, OnToggleTutorialLottoTab);

                    // Calls all four handlers directly so the list matches whichever tab is
                    // already checked; the others exit on their value check.
                    OnToggleKeyItemTab();
                    OnToggleTrophyTab();
                    OnToggleGiftBoxTab();
                    OnToggleLottoTab();
                }

                // Runs whenever the response is not null, even if it has no posts.
                RefreshNoticeMark();
            }
            else
            {
                //ERROR!
            }
                break;
            default:
                if (!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {
                    //ERROR!
                }
                break;
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Follows the same pattern as SendNetworkEventGetPosts: waiting UI, callbacks, then Transfer.
    /// OnCompleteReceiveAllPost removes the waiting UI.
    /// </summary>
    private void SendNetworkEventReceiveAllPost()
    {
        EodUIManager.Get.CreateWaitingUI(true, true);

        receiveAllPostEvent = EodNetworkManager.Get.GetEventHandlerTest<ReceiveAllPostEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ReceiveAllPostRequestCode);
        receiveAllPostEvent.OnTransfer = OnTransferReceiveAllPost;
        receiveAllPostEvent.OnComplete = OnCompleteReceiveAllPost;

        receiveAllPostEvent.Transfer();
    }

    /// <summary>
    /// Sends the number of every post on the current tab; for example, 3 items on the tab give a
    /// 3-element array. An item without post data leaves its slot at 0, the array's default.
    /// </summary>
    private void OnTransferReceiveAllPost(PelveBex.EvilOfDarkness.Protocol.Game.ReceiveAllPost.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;

                List<EodUIMailBoxItem> list = mailItems.FindAll(target => target.GetPostType() == postType);

                if (list != null)
                {
                    request.nos = new System.UInt64[list.Count];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].post != null)
                        {
                            request.nos[i] = list[i].post.no;
                        }
                    }
                }
            }
        }
        else
        {
            //ERROR!
        }
    }

    /// <summary>
    /// On success it updates notices, adds each returned worth to the character, shows the summary
    /// popup and removes the claimed items. It then refreshes the inventory, the jewelry box
    /// window, the servant window when it is visible, and the notice marks.
    /// </summary>
    private void OnCompleteReceiveAllPost(int result, PelveBex.EvilOfDarkness.Protocol.Game.ReceiveAllPost.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case 0:
                if (response != null)
                {
                    PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    characterInfo.noticeStateInfo.SetNotice(response.playerNotice, response.playerCharacterNotice);
                    if (response.worthes != null)
                    {
                        foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth worth in response.worthes)
                        {
                            characterInfo.AddWorthesItemCount(worth.worthCode, worth.amount, false);
                        }

                        EodUIMailAllReceivePopup eodUIMailAllReceivePopup = EodUIManager.Get.GenerateUIUnit("MailAllReceivePopup") as EodUIMailAllReceivePopup;
                        if (eodUIMailAllReceivePopup != null)
                        {
                            EodStateManager.Get.InState(eStatePosition.MailAllReceivePopup);

                            eodUIMailAllReceivePopup.SetVisible(true);

                            eodUIMailAllReceivePopup.SetEodUIMailAllReceivePopup(response.worthes);
                        }

                        // Uses postType at completion time, so the items removed are those on the
                        // tab showing when the reply arrives.
                        List<EodUIMailBoxItem> list = mailItems.FindAll(target => target.GetPostType() == postType);

                        // Loops over the separate FindAll result, so removing entries from
                        // mailItems does not disturb the loop.
                        foreach (EodUIMailBoxItem mailItem in list)
                        {
                            mailItems.Remove(mailItem);
                            DestroyImmediate(mailItem.gameObject);
                        }

                        ActivateMailSlot();
                        EodDataManager.Get.UpdateWorthesTween();
                    }

                    EodUIItemInventory inventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (inventory != null)
                    {
                        inventory.SetItemInventory();
                        inventory.InventorySlotRefresh();
                    }

                    EodUIJewelryBoxWindow jewelryBoxWindow = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
                    if (jewelryBoxWindow != null)
                    {
                        jewelryBoxWindow.SetRefreshRuneStoneItemSlot();
                    }

                    EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;

                    if ((eodUIServant != null) && (eodUIServant.Visible == true))
                    {
                        eodUIServant.RefreshActivatedWindow();
                    }

                    RefreshNoticeMark();
                }
                else
                {
                    //ERROR!
                }
                break;
            // If a tutorial is in progress, this result ends it through SetTutorialClear;
            // otherwise it shows an OK message.
            case 2061:
                //error 메시지 팝업.
                if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                {
                    SetTutorialClear();
                }
                else
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(86));
                }
                    break;
                default:
                    if (!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                    {
                        //ERROR!
                    }
                    break;
        }
    }
}
