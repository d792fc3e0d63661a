/*
 * Fills a guild information panel from a Guild record and lets the master of that guild edit its
 * description. SetEodUIGuildInfoMark stores the record and runs the Set* helpers, which read the
 * stored guildData together with global managers for rank, table data, localized text and the
 * local player's membership. The mark widget and the skill icons are created on first use and
 * reused on later calls. Submitting the description sends a change request; the transfer callback
 * copies the input's text into the request, and the completion callback writes the server's
 * accepted description back into guildData.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using GuildLevelExperience = PelveBex.EvilOfDarkness.GameDatascript.GuildLevelExperience;
using GuildMark = PelveBex.EvilOfDarkness.GameDatascript.GuildMark;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

using ChangeGuildDescriptionRequest = PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildDescription.Request;
using ChangeGuildDescriptionResponse = PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildDescription.Response;
using Result = PelveBex.EvilOfDarkness.Result;


public sealed class EodUIGuildInfoMark : MonoBehaviour
{
    public GameObject	            guildMarkRoot;
    public GameObject	            buttonEditGuildDescription;

    public UILabel		            labelGuildName;
    public UILabel		            labelGuildMasterName;
    public UILabel		            labelGuildDetailInfoText;
    public UILabel		            labelGuildDetailInfoValue;
    public UILabel		            labelGuildJoinState;

    public UITable		            tableGulidSkillIcons;

    /// <summary>
    /// Holds the description; its collider is enabled only for the master of the shown guild, and
    /// its value is the text the change request sends.
    /// </summary>
    public UIInput         inputChangeDescription;


    #region Private Fields
    /// <summary>
    /// Created on the first SetGuildMark call under guildMarkRoot and kept, so later calls only
    /// refresh it.
    /// </summary>
    private EodUIGuildMark	        guildMark = null;
    /// <summary>
    /// Replaced on every SetEodUIGuildInfoMark call, null included; every helper and the network
    /// callbacks read it.
    /// </summary>
    private Guild					guildData = null;

    /// <summary>
    /// Grows to the largest skill count seen so far; surplus icons are hidden rather than destroyed
    /// when a guild has fewer skills.
    /// </summary>
    private List<EodUIGuildSkillInvokedIcon>skillIcons		= new List<EodUIGuildSkillInvokedIcon>();
    /// <summary>
    /// Replaced on each send; holds the handler whose callbacks point back at this component.
    /// </summary>
    private ChangeGuildDescriptionEvent   changeGuildDescriptionEvent;
    #endregion Private Fields








    #region Public Others
    //# 길드 정보창 세팅
    //--------------------------------------------------------------------------------
    public void SetEodUIGuildInfoMark(Guild guildData)
    {
        // Stored before the null check, so a null guild clears the record but leaves every label
        // showing the previous guild.
        this.guildData = guildData;

        if(guildData == null) return;

        inputChangeDescription.onReturnKey = UIInput.OnReturnKey.Default;

        SetGuildName();
        SetGuildMasterName();
        SetGuildDetailInfo();
        SetGuildMark();
        SetGuildJoinState();
        SetGuildDescription();
        SetGuildSkills();
    }
    #endregion Public Others









    #region Private Others
    //# 길드 이름 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildName()
    {
        // Example: level 7 and name "Alpha" give "Lv.7 Alpha".
        labelGuildName.text = string.Format("Lv.{0} {1}",guildData.level,guildData.name);
    }


    //# 길드 마스터 이름 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildMasterName()
    {
        // This lookup only decides whether the label is written; the level and nickname shown come
        // from guildData.masterPlayer. With no member holding master membership, the label keeps
        // its previous text.
        PlayerCache master = guildData.members.FirstOrDefault((target) => { return (target.guildMembership == (sbyte)eGuildMembership.eMaster); });
        if(master != null)
        {
            labelGuildMasterName.text = string.Format("Lv.{0} {1}",guildData.masterPlayer.characterLevel,guildData.masterPlayer.nickname);
        }
    }


    //# 길드 마크 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildMark()
    {
        if(guildMark != null)
        {
            guildMark.SetEodUIGuildMark(guildData);
        }
        else
        {
            GameObject uiGuildMark = EodUIManager.Get.CreateSubUI("GuildMark");
            // If the sub-UI cannot be created, guildMark stays null and the next call tries again.
            if(uiGuildMark == null) return;

            GameObject child   = NGUITools.AddChild(guildMarkRoot, uiGuildMark);
            guildMark = child.GetComponent<EodUIGuildMark>();

            guildMark.SetEodUIGuildMark(guildData);	
        }
    }


    //# 길드 상세정보 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildDetailInfo()
    {
        string experience = string.Empty;
        // Rank comes from the local player's guild info in EodDataManager, not from guildData; 0
        // shows "-", and 3 shows "3" followed by the rank suffix.
        string ranking    = EodDataManager.Get.guildInfo.rankByGuildLevel == 0 ? "-" : string.Format("{0}위",EodDataManager.Get.guildInfo.rankByGuildLevel);
        string member     = string.Empty;
        
        GuildLevelExperience exData = EodGameDatascriptManager.Get.GuildLevelExperienceTable.GetData(guildData.level);
        // Without a table row for this level the experience line stays empty, but the three-line
        // layout is kept.
        if(exData != null)
        {
            // The cast truncates: 333 of 1000 experience is 33.3 percent, shown as 33.
            int percentage = (int)((guildData.experience / (float)exData.needExperienceToNextLevel) * 100);
            // Example: 12345 experience at 41 percent shows "12,345(41%)".
            experience = string.Format("{0:#,##0}({1}%)", guildData.experience, percentage);
        }

        // Capacity is fixed here, so 12 members display as "12 / 50".
        int maxMember = 50;
        member   = string.Format("{0} / {1}", guildData.members.Length, maxMember);
        
        // One label carries three lines in the order rank, experience, members.
        labelGuildDetailInfoValue.text = string.Format("{0}\n{1}\n{2}", ranking, experience, member);
    }


    //# 길드 가입 여부 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildJoinState()
    {
        // Only the NONE state chooses between two join texts by needJoinPermission; any other
        // state shows one fixed text. All three are wrapped in double angle brackets.
        eGuildState state = (eGuildState)guildData.state;
        if(state == eGuildState.NONE)
        {
            labelGuildJoinState.text = guildData.needJoinPermission ? string.Format("<<{0}>>",EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72028)) : string.Format("<<{0}>>",EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72029));
        }
        else
        {
            labelGuildJoinState.text = string.Format("<<{0}>>",EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72030));
        }
    }

    private void SetGuildDescription()
    {
        // Edit rights come from the local player's membership, and only for the player's own guild.
        bool isMaster = EodDataManager.Get.m_GuildMembership == eGuildMembership.eMaster && this.guildData.guildId == EodDataManager.Get.m_GuildID;
        // The edit button and the input's collider follow the same flag, so non-masters can
        // neither open the editor nor type into the field.
        buttonEditGuildDescription.SetActive(isMaster);

        BoxCollider collider =  this.inputChangeDescription.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = isMaster;
        }

        // An empty description puts one of two placeholder texts into the input's value, chosen by
        // the same master flag.
        if(string.IsNullOrEmpty(this.guildData.description))
        {
            this.inputChangeDescription.value = isMaster ? "길드 설명을 편집해주세요."  :  "환영합니다.";
        }
        else
        {
            this.inputChangeDescription.value = this.guildData.description;
        }
    }

    
    //# 길드 스킬 세팅
    //--------------------------------------------------------------------------------
    private void	SetGuildSkills()
    {
        // A null skill array returns early and leaves the existing icons as they are.
        if(this.guildData.skills == null) return;

        // Existing icons are reused by index, in the order they were first created. Icons beyond
        // the skill count are hidden, and missing ones are created below.
        for(int i = 0; i < this.skillIcons.Count; i++)
        {
            bool used = i < this.guildData.skills.Length;
            this.skillIcons[i].gameObject.SetActive(used);
            if(used)
            {
                this.skillIcons[i].SetEodUIGuildSkillInvokedIcon(this.guildData.skills[i]);
            }
        }

        // Example: 5 icons and 2 skills hide icons 2 to 4 and only reposition; 3 icons and 5
        // skills update the first 3 and then create 2 more below.
        if(this.skillIcons.Count >= this.guildData.skills.Length)
        {
            this.tableGulidSkillIcons.repositionNow = true;
        }
        else
        {
            GameObject prefab = EodResourceManager.Get.GetResData("GameData/UI/Guild/EodUIGuildSkillInvokedIcon", eResFileType.Prefab, false) as GameObject;
            // Without the prefab the extra skills get no icons and the table is not repositioned.
            if(prefab == null) return;

            // Skip drops the skills already bound above, so new icons continue the same index
            // order as skillIcons.
            Array.ForEach(this.guildData.skills.Skip(this.skillIcons.Count).ToArray(), (skill) =>
            {
                GameObject child = NGUITools.AddChild(this.tableGulidSkillIcons.gameObject,prefab);
                EodUIGuildSkillInvokedIcon icon = child.GetComponent<EodUIGuildSkillInvokedIcon>();

                icon.SetEodUIGuildSkillInvokedIcon(skill);			
                this.skillIcons.Add(icon);
            });

            this.tableGulidSkillIcons.repositionNow = true;
        }
    }

    #endregion Private Others











    #region UI Event Handlers

    //# 길드 공지 수정
    //--------------------------------------------------------------------------------
    public void 	OnSumitGuildDescription()
    {
        // Sends nothing when the text is unchanged; guildData.description itself changes only
        // after a successful response.
        if(this.inputChangeDescription.value == this.guildData.description)
        {
            return;
        }

        SendNetworkEventGetGuild();
    }
    #endregion UI Event Handlers

    #region Network Events

    private void            SendNetworkEventGetGuild() // 길드 설명 변경
    {
        // The waiting UI goes up before the send and is removed first thing in the completion
        // callback.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Both callbacks are attached before Transfer so that this component's handlers receive
        // the request and the result.
        this.changeGuildDescriptionEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeGuildDescriptionEvent>(eProtocolCode.ChangeGuildDescriptionRequest);
        this.changeGuildDescriptionEvent.OnTransfer = new NetworkEvent<ChangeGuildDescriptionRequest, ChangeGuildDescriptionResponse>.CallbackTransfer(this.OnTransferChangeGuildDescription);
        this.changeGuildDescriptionEvent.OnComplete = new NetworkEvent<ChangeGuildDescriptionRequest, ChangeGuildDescriptionResponse>.CallbackComplete(this.OnCompleteChangeGuildDescription);

        this.changeGuildDescriptionEvent.Transfer();
    }

    private void        OnTransferChangeGuildDescription(ChangeGuildDescriptionRequest request)
    {
        // The authentication number is parsed from the auto-login account saved in the registry;
        // if that account cannot be loaded, the request is left unfilled.
        CAutoLoginAccount _Account = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, _Account))
        {
            request.authenticationNumber = ulong.Parse(_Account.strAutoLoginNumber);
            // The character id and the new description are set only when the selected character is
            // found.
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId    = characterInfo.CharacterID;
                request.changeGuildDescription = this.inputChangeDescription.value;
            }
        }
    }
    private void        OnCompleteChangeGuildDescription(int result, ChangeGuildDescriptionResponse response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)Result.Code.SUCCESS:
            {
                if(response != null)
                {
                    // Only the stored record changes; the input still holds the text that was
                    // sent.
                    this.guildData.description = response.guildDescription;
                }
            }
            break;

            // This and the next two failure codes close the waiting UI without any message.
            case (int)Result.Code.ERROR_DB_SAVE:
            break;

            case (int)Result.Code.GUILD_ONLY_MASTER_CAN_CHANGE_DESCRIPTION:
            break;

            case (int)Result.Code.ERROR_FAILED_CHANGE_GUILD_DESCRIPTION:
            break;
                
            case (int)Result.Code.ERROR_INVALID_GUILD_DESCRIPION_LENGTH:
            // Only the length error shows a message: an OK dialog stating the allowed length
            // range.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);

            EodUISystemMessage.Get.SetText(
                EodUISystemMessage.eState.OK,
                "길드 공지는 최소5자에서 100자 사이에 입력가능합니다."
            ,null);

            break;


            default:
            {
                // Other codes get no handling beyond closing the waiting UI.
                if (Result.Common.IsValid(result))
                {
                }
            }
            break;
        }
    }

    #endregion //Network Events
}
