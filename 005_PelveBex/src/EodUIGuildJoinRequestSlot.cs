/*
 * Shows one row in the list of guilds the player has applied to: the guild's mark, its level and
 * name, and its master, with a button that withdraws the application. The owning
 * EodUIGuildJoinRequests calls SetEodUIGuildRequestJoinSlot with one Guild. The cancel button asks
 * for confirmation and then sends a cancel request carrying that guild's id. On success the
 * server's updated list goes back to the owner, which rebuilds every row.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Data;
using GuildMark = PelveBex.EvilOfDarkness.GameDatascript.GuildMark;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;
using CancelRequestJoinGuildRequest = PelveBex.EvilOfDarkness.Protocol.Game.CancelRequestJoinGuild.Request;
using CancelRequestJoinGuildResponse = PelveBex.EvilOfDarkness.Protocol.Game.CancelRequestJoinGuild.Response;
using Result = PelveBex.EvilOfDarkness.Result;

public sealed class EodUIGuildJoinRequestSlot : MonoBehaviour
{
        public UITexture    textureGuildMark;
        public UILabel	    labelGuildName;
        public UILabel	    labelGuildMasterName;
        public UILabel	    labelBtnJoinCancel;

        #region Private Fields
        /// <summary>
        /// The application this row stands for; its guildId is what the cancel request sends.
        /// </summary>
        private Guild				    guildData;
        /// <summary>
        /// The owning list, which rebuilds all rows after a successful cancel.
        /// </summary>
        private EodUIGuildJoinRequests  parent;
        private CancelRequestJoinGuildEvent cancelRequestJoinGuildEvent;
        #endregion Private Fields


        #region Private Others
        private void InitializeText()
        {
        }
        #endregion



        #region Public Others
        //# 길드 신청 정보 세팅
        //--------------------------------------------------------------------------------
        public void SetEodUIGuildRequestJoinSlot(EodUIGuildJoinRequests parent, Guild guildData)
        {
                this.parent = parent;
                this.guildData = guildData;

                // A null guild is still stored, but every widget is left unset.
                if(this.guildData != null)
                {
                        SetGuildMarkImage();
                        SetGuildName();
                        SetGuildMasterName();
                }
        }
        #endregion Public Others

        #region Private Monos
        //# 길드 마크 이미지 세팅
        //--------------------------------------------------------------------------------
        private void SetGuildMarkImage()
        {
                // markCode is looked up in the guild mark table; an unknown code leaves the
                // texture as it was.
                GuildMark data = EodGameDatascriptManager.Get.GuildMarkTable.GetData(this.guildData.markCode);
                if (data != null)
                {
                        this.textureGuildMark.mainTexture = EodUIBase.GetTexture(data.iconImageCode);
                }
        }

        //# 길드 이름 세팅
        //--------------------------------------------------------------------------------
        private void	SetGuildName()
        {
                // Uses the same "Lv.{level} {name}" layout as the guild info panel.
                this.labelGuildName.text = string.Format("Lv.{0} {1}",this.guildData.level,this.guildData.name);
        }

        //# 길드 마스터 이름 세팅
        //--------------------------------------------------------------------------------
        private void	SetGuildMasterName()
        {
                // Reads masterPlayer directly; with no master player, the label keeps its previous
                // text.
                PlayerCache master = this.guildData.masterPlayer;
                if(master != null)
                {
                        this.labelGuildMasterName.text = string.Format("Lv.{0} {1}",master.characterLevel,master.nickname);
                }
        }
        #endregion Private Monos

        #region UI Event Handlers
        //# 신청 취소 버튼
        //--------------------------------------------------------------------------------
        public void OnClickCancel()
        {
                if(Input.touchCount > 1) // 터치가 한번에 두개 이상이 안들어오게 방어코드.
                {
                        return;
                }

                // The state is entered before the dialog opens; confirming starts the network
                // request, and no cancel handler is passed.
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, "길드 신청을 취소하시겠습니까?",
                    SendNetworkEventCancelRequestJoinGuild, null);
        }
        #endregion UI Event Handlers

        #region Network Events

        private void            SendNetworkEventCancelRequestJoinGuild() // 길드 신청 목록 취소 
        {
                // The waiting UI stays up until OnCompleteCancelRequestJoinGuild removes it.
                EodUIManager.Get.CreateWaitingUI(true, true, true);

                // Callbacks are attached before Transfer so that this row's handlers receive the
                // request and the result.
                this.cancelRequestJoinGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<CancelRequestJoinGuildEvent>(eProtocolCode.CancelRequestJoinGuildRequest);
                this.cancelRequestJoinGuildEvent.OnTransfer = new NetworkEvent<CancelRequestJoinGuildRequest, CancelRequestJoinGuildResponse>.CallbackTransfer(this.OnTransferCancelRequestJoinGuild);
                this.cancelRequestJoinGuildEvent.OnComplete = new NetworkEvent<CancelRequestJoinGuildRequest, CancelRequestJoinGuildResponse>.CallbackComplete(this.OnCompleteCancelRequestJoinGuild);

                this.cancelRequestJoinGuildEvent.Transfer();
        }

        private void        OnTransferCancelRequestJoinGuild(CancelRequestJoinGuildRequest request)
        {
                CAutoLoginAccount account = new CAutoLoginAccount();
                // The authentication number comes from the saved auto-login account; the character
                // and guild ids are set only when the selected character is found.
                if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account))
                {
                        request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
                        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {
                                request.characterId    = characterInfo.CharacterID;
                                request.guildId = this.guildData.guildId;
                        }
                }
        }

        private void        OnCompleteCancelRequestJoinGuild(int result, CancelRequestJoinGuildResponse response)
        {
                EodUIManager.Get.RemoveWaitingUI();

                switch (result)
                {
                        case (int)Result.Code.SUCCESS:
                        {
                                // The new list goes both into the join window's RequestGuilds
                                // cache and into the owner's rows; with no Guild UI unit, neither
                                // is updated.
                                EodUIGuild uiGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                        if(uiGuild != null)
                        {
                                    uiGuild.guildJoinWindow.RequestGuilds = response == null ? null : response.requestGuilds;
                                    // CreateRequestGuilds destroys every existing row, this one
                                    // included, so nothing on this row should run after this call.
                                    // A null response shows the empty-list label instead.
                                    this.parent.CreateRequestGuilds(response == null ? null : response.requestGuilds);
                        }
                        break;
                        }

                        default:
                        {
                                // Failure codes only close the waiting UI, with no message.
                                if (Result.Common.IsValid(result))
                                {
                                }
                        }
                        break;
                }
        }
        #endregion //Network Events
}
