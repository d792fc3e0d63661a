/*
 * Runs a friend panel whose tabs reset on every visibility change and whose four labels are
 * refilled with localized text each time it is shown. Tab handlers switch single panels, while
 * Escape or the back handler leave the panel.
 */
using UnityEngine;

public sealed class EodUIFriend : EodUIBase
{
    public UIGrid gridFriend;
    public UIGrid gridInvite;
    public UIGrid gridRecommend;

    public GameObject friendTab;
    public GameObject addFriendTab;

    public GameObject addFriendPopup;

    public UILabel labelGameFriend;
    public UILabel labelGetFriend;
    public UILabel labelSerchID;
    public UILabel labelDescription;
    
    void Update()
    {
        // Checked every frame; Escape pops the current state through the state manager instead of
        // only hiding the panel.
        if(Input.GetKeyUp(KeyCode.Escape))         
            OnClose();
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
            Initialize();

        // Runs when hiding as well as showing, so the panel always reopens on the friend tab with
        // the add-friend tab and popup closed.
        friendTab.SetActive(true);
        addFriendTab.SetActive(false);

        addFriendPopup.SetActive(false);
    }

    void Initialize()
    {
        InitializeText();
    }

    public void InitializeText()
    {
        labelGameFriend.text = string.Empty;
        labelGetFriend.text = string.Empty;
        labelSerchID.text = string.Empty;
        labelDescription.text = string.Empty;

        // Text is fetched by id in the current language on each show, so a language change appears
        // on the next open.
        labelGameFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21060);
        labelGetFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21061);
        labelSerchID.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21062);
        labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(19); 
    }

    public void OnTabAddFriend(bool flag)
    {
        // Each tab handler shows or hides only its own panel and leaves the other tab untouched.
        if (flag == false)
        {
            addFriendTab.SetActive(false);
            return;
        }

        addFriendTab.SetActive(true);
    }

    public void OnTabFriend(bool flag)
    {
        if (flag == false)
        {
            friendTab.SetActive(false);
            return;
        }

        friendTab.SetActive(true);
    }

    void OnClose()
    {
        EodStateManager.Get.OutState();
    }

    public void FriendModeBack()
    {
        // Only hides the panel; unlike OnClose, the state is not left.
        SetVisible(false);
    }


}
