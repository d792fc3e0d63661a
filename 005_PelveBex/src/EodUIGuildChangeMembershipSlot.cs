/*
 * Shows one member row in the membership change popup and sends the change for that member.
 * SetEodUIGuildChangeMembershipSlot stores the member and the popup's target membership, then
 * fills the icon, level line, time since last login and button label. A click shows a confirmation
 * message with SendNetworkEventChangeGuildMembership as its callback, which sends a
 * ChangeGuildMembership request. With Lord the member is made lord; otherwise a Member is made
 * SubLord and anyone else is made Member. On success the row is redrawn with the returned
 * membership and the Guild window is refreshed, and a lord handover also updates the cached guild
 * data and the local player's membership.
 */
using UnityEngine;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMembership;
using Character = PelveBex.EvilOfDarkness.GameDatascript.Character;

/// <summary>
/// 길마 위임 팝업 슬롯 클래스.
/// </summary>
public sealed class EodUIGuildChangeMembershipSlot : MonoBehaviour
{
    /*****************************************************************
     * protected variable
     *****************************************************************/
    // PROTECTED MEMBER VARIABLE                                    ---

    /*****************************************************************
     * public variable
     *****************************************************************/
    // PUBLIC MEMBER VARIABLE                                       ---
    #region WIDGET

    public UISprite spriteThumbnailIcon;

    public UILabel labelCharacterInfo;

    public UILabel labelLastAccessTime;

    public UILabel labelButtonName;

    #endregion

    // PUBLIC MEMBER VARIABLE                                       ---

    /*****************************************************************
     * private variable
     *****************************************************************/
    eGuildMembership membershipType;
    /// <summary>
    /// Member shown by this row; the reply handler writes the new membership back into this same
    /// object.
    /// </summary>
    PlayerCache guildMemberData;
    /// <summary>
    /// Handler of the latest request; each send replaces it.
    /// </summary>
    ChangeGuildMembershipEvent changeGuildMembershipEvent;

    // PRIVATE MEMBER VARIABLE                                      ---

    // PRIVATE MEMBER VARIABLE                                      ---

    /*****************************************************************
     * private function
     *****************************************************************/
    // PRIVATE MEMBER FUNCTION                                      ---

	// PRIVATE MEMBER FUNCTION                                      ---

    /*****************************************************************
     * mono function.
     *****************************************************************/
    // MONO FUNCTION                                                ---
    

    // MONO FUNCTION                                                ---

    /*****************************************************************
     * public function
     *****************************************************************/
    // PUBLIC MEMBER FUNCTION                                       ---
    public void SetEodUIGuildChangeMembershipSlot(PlayerCache memberData, eGuildMembership membershipType)
    {
        // Both fields are stored even for null, but with null nothing is redrawn and the widgets
        // keep their old content.
        guildMemberData = memberData;
        this.membershipType = membershipType;

        if (guildMemberData != null)
        {
            SetThumnailImage();
            SetCharacterInfo();
            SetLastAccessTime();
            SetButtonState();
        }
    }

    /// <summary>
    /// In SubLord mode the label offers the reverse of the current rank: one text for an existing
    /// SubLord, another for everyone else. Lord mode uses one text for all rows, and other modes
    /// leave the label as it is.
    /// </summary>
    private void SetButtonState()
    {
        if (membershipType == eGuildMembership.SubLord)
        {
            if (guildMemberData.guildMembership == (sbyte)eGuildMembership.SubLord)
            {
                labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72052);
            }
            else
            {
                labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72051);
            }
        }
        else if (membershipType == eGuildMembership.Lord)
        {
            labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21113);
        }
    }

    private void SetThumnailImage()
    {
        // Always uses the representative character's class, while SetCharacterInfo shows
        // characterLevel.
        Character charData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)guildMemberData.representativeCharacterClass);

        // Missing table data or an empty icon name keeps the previous sprite.
        if (charData != null && !string.IsNullOrEmpty(charData.iconImageName))
        {
            spriteThumbnailIcon.spriteName = charData.iconImageName;
        }
    }

    private void SetCharacterInfo()
    {
        int charLevel = guildMemberData.characterLevel;
        int gdLevel = guildMemberData.guardianLevel;
        string nickname = guildMemberData.nickname;
        string guildMembership = string.Empty;

        // Lord and SubLord have their own texts; any other value uses the default text.
        switch ((eGuildMembership)guildMemberData.guildMembership)
        {
            case eGuildMembership.Lord: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72039); break;
            case eGuildMembership.SubLord: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72040); break;
            default: guildMembership = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72041); break;
        }

        // Level 30 with guardian level 4 gives "Lv.30 (GD Lv.4)", followed on the next line by the
        // nickname and the colour-tagged membership name.
        string firstLang = string.Format("Lv.{0} (GD Lv.{1})\n", charLevel, gdLevel);
        string secondLang = string.Format("{0}[73D2F9FF]({1})[-]", nickname, guildMembership);
        labelCharacterInfo.text = firstLang + secondLang;
    }

    /// <summary>
    /// Elapsed time since last login, measured against EodGameManager's ServerdateTime.
    /// </summary>
    private void SetLastAccessTime()
    {
        System.DateTime serverTime = EodGameManager.Get.ServerdateTime;
        System.DateTime lastLoginDatetime = guildMemberData.lastLoginDatetime;
        System.TimeSpan duringTime = serverTime.Subtract(lastLoginDatetime);

        // Only the largest unit and the next one are shown. For 2 days 5 hours 30 minutes, the
        // first text gets (2, 5); for 3 hours 10 minutes, the second gets (3, 10); for 45 minutes,
        // the third gets (45). A last login later than the server time gives negative parts and
        // ends in the minute branch.
        int duringDay = duringTime.Days;
        int duringHour = duringTime.Hours;
        int duringMinute = duringTime.Minutes;

        if (duringDay > 0)
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72036), duringDay, duringHour);
        }
        else if (duringHour > 0)
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72037), duringHour, duringMinute);
        }
        else
        {
            labelLastAccessTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72038), duringMinute);
        }
    }
    
    // PUBLIC MEMBER FUNCTION                                       ---
    #region EVENT
    // EVENT                                                        ---
    public void OnClickChangeMembership()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The confirmation text depends on the target mode and on the row's current rank.
        if (membershipType == eGuildMembership.SubLord)
        {
            // Only a plain Member gets the promotion text; any other rank, including Lord, gets
            // the demotion text.
            if (guildMemberData.guildMembership == (sbyte)eGuildMembership.Member)
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string textPromotion = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(286), guildMemberData.nickname);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, textPromotion, SendNetworkEventChangeGuildMembership);
            }
            else
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                string textDemotion = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(287), guildMemberData.nickname);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, textDemotion, SendNetworkEventChangeGuildMembership);
            }
        }
        else if (membershipType == eGuildMembership.Lord)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string textDelegate = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(288), guildMemberData.nickname);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, textDelegate, SendNetworkEventChangeGuildMembership);
        }
    }

    private void SendNetworkEventChangeGuildMembership()
    {
        // The waiting UI is removed in OnCompleteChangeGuildMembership.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Callbacks are set before Transfer so they are ready for the answer.
        changeGuildMembershipEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeGuildMembershipEvent>(eProtocolCode.ChangeGuildMembershipRequest);
        changeGuildMembershipEvent.OnTransfer = OnTransferChangeGuildMembership;
        changeGuildMembershipEvent.OnComplete = OnCompleteChangeGuildMembership;
        changeGuildMembershipEvent.Transfer();
    }

    /// <summary>
    /// All fields are filled only when the auto-login registry entry loads; otherwise the request
    /// goes out without authentication, character, target or rank fields. The target and new rank
    /// are set only when the selected character is found.
    /// </summary>
    private void OnTransferChangeGuildMembership(Request request)
    {
        CAutoLoginAccount curCAutoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, curCAutoLoginAccount))
        {
            request.authenticationNumber = ulong.Parse(curCAutoLoginAccount.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo curSelectedCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (curSelectedCharacterInfo != null)
            {
                request.characterId = curSelectedCharacterInfo.CharacterID;
                request.targetMemberId = guildMemberData.userId;

                if (membershipType == eGuildMembership.Lord)
                {
                    request.changeMembership = (sbyte)eGuildMembership.Lord;
                }
                else
                {
                    // Same rule as the button label: Member becomes SubLord, and any other rank
                    // becomes Member.
                    request.changeMembership = 
                        (guildMemberData.guildMembership == (sbyte)eGuildMembership.Member)
                        ? ((sbyte)eGuildMembership.SubLord)
                        : ((sbyte)eGuildMembership.Member);
                }
            }
        }
    }

    private void OnCompleteChangeGuildMembership(int result, Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        // Only result 0 is handled; any other result just removes the waiting UI.
        switch (result)
        {
            case 0:
            {
                if (response != null)
                {
                    // The returned membership is written into the stored PlayerCache object, and
                    // the row is then redrawn from it.
                    guildMemberData.guildMembership = response.membership;
                    this.SetEodUIGuildChangeMembershipSlot(guildMemberData, membershipType);

                    EodUIGuild guildWindow = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if (guildWindow != null)
                    {
                        // For a lord handover, the guild's master becomes this member, the local
                        // player drops to Member, and the first member entry marked Lord is
                        // demoted.
                        if (membershipType == eGuildMembership.Lord)
                        {
                            guildWindow.GuildData.masterPlayer.userId = guildMemberData.userId;
                            EodDataManager.Get.m_GuildMembership = eGuildMembership.Member;
                            PlayerCache masterData = guildWindow.GuildData.members.FirstOrDefault(target => target.guildMembership == (sbyte)eGuildMembership.Lord);
                            if (masterData != null)
                            {
                                masterData.guildMembership = (sbyte)eGuildMembership.Member;
                            }
                            guildWindow.RefreshGuildInfo(guildWindow.GuildData);
                            // Leaves two states before entering the state for the completion
                            // message.
                            EodStateManager.Get.OutState();
                            EodStateManager.Get.OutState();

                            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(289);
                            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text);
                        }
                        else
                        {
                            // SubLord changes only refresh the guild window, and the popup stays
                            // open.
                            guildWindow.RefreshGuildInfo(guildWindow.GuildData);
                        }
                    }
                }
            }
            break;
        }
    }

    // EVENT                                                        ---
    #endregion

	// PUBLIC MEMBER FUNCTION                                       ---
}
