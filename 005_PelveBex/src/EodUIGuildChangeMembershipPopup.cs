/*
 * Lists guild members for a membership change: toggling members between Member and SubLord, or
 * making one of them Lord. A caller makes the popup visible and then calls
 * SetEodUIGuildChangeMembershipPopup with the member array and the target membership. That call
 * builds one EodUIGuildChangeMembershipSlot per member under tableMembers and sets the title. The
 * slots send the actual change themselves, and closing leaves the current state through
 * EodStateManager.
 */
using UnityEngine;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Data;

/// <summary>
/// 길드 위임, 임명, 강등 팝업 클래스.
/// </summary>
public sealed class EodUIGuildChangeMembershipPopup : EodUIBase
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
    public UILabel labelTitleName;
    public UITable tableMembers;
    #endregion

    // PUBLIC MEMBER VARIABLE                                       ---

    /*****************************************************************
     * protected function
     *****************************************************************/
    // PROTECTED MEMBER FUNCTION                                    ---

    // PROTECTED MEMBER FUNCTION                                    ---

    /*****************************************************************
     * private variable
     *****************************************************************/
    // PRIVATE MEMBER VARIABLE                                      ---

    // PRIVATE MEMBER VARIABLE                                      ---

    /*****************************************************************
     * private function
     *****************************************************************/
    // PRIVATE MEMBER FUNCTION                                      ---
    

	// PRIVATE MEMBER FUNCTION                                      ---

    /*****************************************************************
     * virtual function
     *****************************************************************/
    // VIRTUAL MEMEBER FUNCTION                                     ---
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        // Initialize runs only when the popup becomes visible, after the base class has handled
        // visibility.
        if (visible)
        {
            Initialize();
        }
    }
    // VIRTUAL MEMEBER FUNCTION                                     ---
    

    /*****************************************************************
     * mono function.
     *****************************************************************/
    // PUBLIC MEMEBER FUNCTION - MONO                               ---
    // PUBLIC MEMEBER FUNCTION - MONO                               ---

    /*****************************************************************
     * public function
     *****************************************************************/
    // PUBLIC MEMEBER FUNCTION                                      ---
    private void Initialize()
    {
        InitailizeText();
    }

    private void InitailizeText()
    {
    }

    public void SetEodUIGuildChangeMembershipPopup(PlayerCache[] guildMemberDatas, eGuildMembership membershipType)
    {
        // A null array leaves the popup untouched, title included.
        if (guildMemberDatas != null)
        {
            CreateMembershipSlot(guildMemberDatas, membershipType);
            SetTitleName(membershipType);
        }
    }

    /// <summary>
    /// Builds slots with sub-lords first. For [A Member, B SubLord, C Member, D SubLord] the list
    /// becomes [B, D, A, C]: sub-lords keep their relative order and so do the rest. ToList copies
    /// the array, so the caller's array is not reordered.
    /// </summary>
    private void CreateMembershipSlot(PlayerCache[] guildMemberDatas, eGuildMembership membershipType)
    {
        // If the slot prefab cannot be created, no slots are made, but the caller still sets the
        // title.
        GameObject membershipSlotPrefab = EodUIManager.Get.CreateSubUI("GuildChangeMembershipSlot");
        if (membershipSlotPrefab == null)
        {
            return;
        }

        List<PlayerCache> guildMembers = guildMemberDatas.ToList();
        List<PlayerCache> subLordMembers = new List<PlayerCache>();
        foreach (PlayerCache member in guildMembers)
        {
            if (member.guildMembership == (sbyte)eGuildMembership.SubLord)
            {
                subLordMembers.Add(member);
            }
        }
        // Removing the sub-lords and then inserting them at index 0 moves them to the front.
        subLordMembers.ForEach(target => guildMembers.Remove(target));
        guildMembers.InsertRange(0, subLordMembers);

        foreach (PlayerCache memberData in guildMembers)
        {
            // The local player never gets a slot, so a player cannot target themselves.
            if (EodDataManager.Get.PlayerID == memberData.userId)
            {
                continue;
            }

            // Each call adds new children; slots from an earlier call stay in the table.
            GameObject memebrSlotObject = NGUITools.AddChild(tableMembers.gameObject, membershipSlotPrefab);
            EodUIGuildChangeMembershipSlot membershipSlot = memebrSlotObject.GetComponent<EodUIGuildChangeMembershipSlot>();
            membershipSlot.SetEodUIGuildChangeMembershipSlot(memberData, membershipType);
        }
    }

    private void SetTitleName(eGuildMembership membershipType)
    {
        // Only SubLord and Lord set a title; any other type keeps the current label text.
        switch (membershipType)
        {
            case eGuildMembership.SubLord: labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72049); break;
            case eGuildMembership.Lord: labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72022); break;
        }
    }
    
    public void OnClickClose()
    {
        // Ignores taps while more than one finger is on the screen.
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }
	// PUBLIC MEMEBER FUNCTION                                      ---
}
