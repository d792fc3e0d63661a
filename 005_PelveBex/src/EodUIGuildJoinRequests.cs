/*
 * Shows the guilds the local player has applied to. SetEodUIGuildJoinRequests hides both the
 * empty-list label and the table, then asks the server for the list. The completion callback
 * caches the list on the join window and passes it to CreateRequestGuilds, which replaces all rows
 * with one EodUIGuildJoinRequestSlot per guild. Each row keeps a reference back here, so a
 * cancelled application rebuilds the list from the server's newer copy.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;
using GetRequestJoinGuildsRequest = PelveBex.EvilOfDarkness.Protocol.Game.GetRequestJoinGuilds.Request;
using GetRequestJoinGuildsResponse = PelveBex.EvilOfDarkness.Protocol.Game.GetRequestJoinGuilds.Response;
using Result = PelveBex.EvilOfDarkness.Result;

public sealed class EodUIGuildJoinRequests : MonoBehaviour
{
    public UILabel	labelNotExistRequestJoinGuilds;
    public UITable	tableRequestSlots;

    #region Private Fields
        private GetRequestJoinGuildsEvent getRequestJoinGuildsEvent;
        /// <summary>
        /// Rows currently under tableRequestSlots; each non-empty rebuild clears and refills it.
        /// </summary>
        private List<EodUIGuildJoinRequestSlot> joinRequestSlots = new List<EodUIGuildJoinRequestSlot>();
    #endregion Private Fields

    #region Private Others

    private void InitailizeText()
    {
        // Text table entry 72015, shown when the list is empty.
        labelNotExistRequestJoinGuilds.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72015);
    }
    #endregion Private Others

    #region Public Others
    //# 길드 신청 창 오픈
    //--------------------------------------------------------------------------------
    public void SetEodUIGuildJoinRequests()
    {
            InitailizeText();
            // Both stay hidden until the reply arrives, so rows from an earlier opening are not
            // shown in the meantime.
            this.labelNotExistRequestJoinGuilds.gameObject.SetActive(false);
            this.tableRequestSlots.gameObject.SetActive(false);
            SendNetworkEventGetRequestJoinGuilds();
    }
    //# 길드 신청 목록 생성
    //--------------------------------------------------------------------------------
    public void CreateRequestGuilds(Guild[] requestGuilds)
    {
        // The prefab is fetched before the empty check, so a missing prefab logs an error and
        // leaves the display unchanged even for an empty list.
        GameObject prefab = EodUIManager.Get.CreateSubUI("GuildJoinRequestSlot");
        if(prefab == null)
        {
                Debug.LogError("EodUIGuildJoinRequestSlot is null.");
            return;
        }

        // On null or empty input the old rows are not destroyed; they stay in joinRequestSlots and
        // are only hidden along with the table.
        if(requestGuilds == null || requestGuilds.Length == 0)
        {
            this.labelNotExistRequestJoinGuilds.gameObject.SetActive(true);
            this.tableRequestSlots.gameObject.SetActive(false);
            return;
        }

        this.labelNotExistRequestJoinGuilds.gameObject.SetActive(false);
        this.tableRequestSlots.gameObject.SetActive(true);

            // DestroyImmediate removes the old rows right away, so they are gone before the new
            // rows are added and laid out.
            foreach (EodUIGuildJoinRequestSlot slot in joinRequestSlots)
            {
                        GameObject.DestroyImmediate(slot.gameObject);
            }
            joinRequestSlots.Clear();

            // Example: three guilds give three rows, in array order, each pointing back to this
            // list.
            foreach(Guild guild in requestGuilds)
            {
                GameObject child = NGUITools.AddChild(this.tableRequestSlots.gameObject,prefab);
                EodUIGuildJoinRequestSlot slot   = child.GetComponent<EodUIGuildJoinRequestSlot>();
                slot.SetEodUIGuildRequestJoinSlot(this,guild);

                        joinRequestSlots.Add(slot);
            }
        this.tableRequestSlots.repositionNow = true;
    }
    #endregion Public Others

    #region UI Event Handlers


    #endregion UI Event Handlers

    #region Network Events
    private void	SendNetworkEventGetRequestJoinGuilds() //길드 신청 목록
    {
        EodUIManager.Get.CreateWaitingUI(true,true,true);

        this.getRequestJoinGuildsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetRequestJoinGuildsEvent>(eProtocolCode.GetRequestJoinGuildsRequest);
        this.getRequestJoinGuildsEvent.OnTransfer = new NetworkEvent<GetRequestJoinGuildsRequest, GetRequestJoinGuildsResponse>.CallbackTransfer(this.OnTransferGetRequestJoinGuilds);
        this.getRequestJoinGuildsEvent.OnComplete = new NetworkEvent<GetRequestJoinGuildsRequest, GetRequestJoinGuildsResponse>.CallbackComplete(this.OnCompleteGetRequestJoinGuilds);

        this.getRequestJoinGuildsEvent.Transfer();
    }

    private void	OnTransferGetRequestJoinGuilds(GetRequestJoinGuildsRequest request)
    {
        CAutoLoginAccount account = new CAutoLoginAccount();
        // The authentication number comes from the saved auto-login account; the character id is
        // set only when the selected character is found.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account))
        {
            request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId    = characterInfo.CharacterID;
            }
        }
    }

    private void	OnCompleteGetRequestJoinGuilds(int result, GetRequestJoinGuildsResponse response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)Result.Code.SUCCESS:
            {
                // With no Guild UI unit, neither the cache nor the rows change, and both the label
                // and the table stay hidden.
                EodUIGuild uiGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                if(uiGuild != null)
                {
                    uiGuild.guildJoinWindow.RequestGuilds = response == null ? null : response.requestGuilds;
                    this.CreateRequestGuilds(response == null ? null : response.requestGuilds);
                }
            }
            break;

            // This and the next failure code only close the waiting UI; the label and the table
            // stay hidden.
            case (int)Result.Code.ERROR_MEMBERSHIP_IS_NOT_GUILD:
            break;

            case (int)Result.Code.ERROR_FAILED_GET_REQUEST_JOIN_GUILDS:
            break;

            default:
            {
                if (Result.Common.IsValid(result))
                {
                }
            }
            break;
        }
    }

    #endregion //Network Events
}
