/*
 * Shows one pending guild join request with the applicant's icon, levels and nickname, and sends
 * the approve or refuse decision to the server. The click handler stores the decision in a field,
 * and both the request builder and the completion handler read that field later. The completion
 * handler moves the applicant into the guild's member array on approval and removes them from the
 * request array in both cases, then refreshes the guild window.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild;

public sealed class EodUIGuildNeedToJoinPlayerSlot : MonoBehaviour
{
    public UISprite spriteThumbnailIcon;
    public UILabel labelLevel;
    public UILabel labelNickname;
    public UILabel labelBtnApproval;
    public UILabel labelBtnRefusal;

    /// <summary>
    /// Set by the most recent click and read later by OnTransferProcessJoinGuild and
    /// OnCompleteProcessJoinGuild, so it must be written before SendNetworkEventProcessJoinGuild
    /// runs.
    /// </summary>
    bool approval;

    /// <summary>
    /// The applicant record. On approval this same object is appended to the member array, and it
    /// is removed from the request array in either case.
    /// </summary>
    PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache requestPlayerData;
    ProcessJoinGuildEvent processJoinGuildEvent;

    void InitializeText()
    {
    }

    public void SetEodUIGuildNeedToJoinPlayerSlot(PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache requestPlayerData)
    {
        InitializeText();
        this.requestPlayerData = requestPlayerData;
        // With null data the labels and icon keep their previous contents.
        if (requestPlayerData == null)
        {
            return;
        }
        SetThumnailImage();
        SetCharacterLevel();
        SetNickname();
    }

    void SetThumnailImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character characterInfo
            = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)requestPlayerData.characterClass);
        // The sprite name changes only when the class resolves to an entry that has an icon name.
        if(characterInfo != null && !string.IsNullOrEmpty(characterInfo.iconImageName))
        {
            spriteThumbnailIcon.spriteName = characterInfo.iconImageName;
        }
    }

    void SetCharacterLevel()
    {
        string strCharacterLevel = "Lv." + requestPlayerData.characterLevel.ToString();
        // Example: level 30 and guardian level 2 produce "Lv.30(GD Lv.2)" with no space between
        // the parts.
        string strGuardianClass = string.Format("(GD Lv.{0})", requestPlayerData.guardianLevel);
        labelLevel.text = strCharacterLevel + strGuardianClass;
    }

    void SetNickname()
    {
        labelNickname.text = requestPlayerData.nickname;
    }

    public void OnClickApproval()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        approval = true;
        SendNetworkEventProcessJoinGuild();
    }

    public void OnClickRefusal()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        approval = false;
        SendNetworkEventProcessJoinGuild();
    }

    void SendNetworkEventProcessJoinGuild()
    {
        // The waiting UI is removed in OnCompleteProcessJoinGuild regardless of the result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        processJoinGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<ProcessJoinGuildEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ProcessJoinGuild);
        processJoinGuildEvent.OnTransfer = OnTransferProcessJoinGuild;
        processJoinGuildEvent.OnComplete = OnCompleteProcessJoinGuild;
        processJoinGuildEvent.Transfer();
    }

    void OnTransferProcessJoinGuild(PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount) == true)
        {
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.approval = approval;
                // The applicant is identified by their representative character id, not by their
                // userId.
                request.targetCharacterId = requestPlayerData.representativeCharacterId;
            }
        }
    }

    void OnCompleteProcessJoinGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.ProcessJoinGuild.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.Success:
                if(response != null)
                {
                    EodUIGuild Guild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if(Guild != null)
                    {
                        // On approval the arrays are copied into lists, changed and written back
                        // as new arrays.
                        if (approval)
                        {
                            System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache> buffMemberList
                                = new System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache>(Guild.GuildData.members);
                            buffMemberList.Add(requestPlayerData);
                            Guild.GuildData.members = buffMemberList.ToArray();
                        }

                        System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache> buffRequestList
                            = new System.Collections.Generic.List<PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache>(Guild.GuildData.requestPlayers);
                        // List.Remove uses Equals, and if no entry matches, the request array is
                        // rebuilt unchanged.
                        buffRequestList.Remove(requestPlayerData);
                        Guild.GuildData.requestPlayers = buffRequestList.ToArray();

                        Guild.RefreshGuildInfo(Guild.GuildData);
                    }                        
                }
                break;
        }
    }
}
