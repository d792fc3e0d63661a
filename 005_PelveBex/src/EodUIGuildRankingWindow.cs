/*
 * Requests guild ranking data from the server when the guild ranking window opens, and returns to
 * another guild screen when it closes. SetEodUIGuildRankingWindow keeps the owning EodUIGuild and
 * sends the request at once. The network event calls the OnTransfer callback to fill the request
 * and the OnComplete callback with the result. A waiting UI is shown before sending and removed
 * when the reply arrives, whatever the result.
 */
using UnityEngine;
using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildLevel;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIGuildRankingWindow : MonoBehaviour
{
    private GetGuildRankByGuildLevelEvent getGuildRankByGuildLevelEvent;

	private EodUIGuild parent;
	/// <summary>
	/// Sent as the request's rank page; it starts at 0.
	/// </summary>
	private int guildRankPage;
	
	public void SetEodUIGuildRankingWindow(EodUIGuild parent)
	{
		this.parent = parent;
		SendNetworkEventGetGuildRankByGuildLevel();
	}

	#region 닫기
	public void OnClose()
	{
		gameObject.SetActive(false);
		// Membership values greater than Withdrawal count as being in a guild, so closing returns
		// to the membership screen; any other value returns to the guild join screen.
		if (EodDataManager.Get.m_GuildMembership > eGuildMembership.Withdrawal)
		{
			parent.guildMembershipInfoWindow.gameObject.SetActive(true);
			parent.SetChangeUIType(EodUIGuild.eGuildUIType.GuildMembership);
		}
		else
		{
			parent.SetChangeUIType(EodUIGuild.eGuildUIType.GuildJoin);
		}
	}
	#endregion

    #region SendNetworkEventGetGuildRankByGuildLevel
    /// <summary>
    /// 서버로 길드 랭킹 요청 이벤트 메시지 전송
    /// </summary>
    private void SendNetworkEventGetGuildRankByGuildLevel()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The callbacks are attached before Transfer so that this instance fills the request and
        // handles the reply.
        getGuildRankByGuildLevelEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildRankByGuildLevelEvent>(eProtocolCode.GetGuildRankByGuildLevelRequest);
        getGuildRankByGuildLevelEvent.OnTransfer = new GetGuildRankByGuildLevelEvent.CallbackTransfer(OnTransferGetGuildRankByGuildLevel);
        getGuildRankByGuildLevelEvent.OnComplete = new GetGuildRankByGuildLevelEvent.CallbackComplete(OnCompleteGetGuildRankByGuildLevel);
        getGuildRankByGuildLevelEvent.Transfer();
    }

    /// <summary>
    /// 서버에 이벤트 메시지를 전송하기 전에 호출
    /// </summary>
    /// <param name="request"> 서버에 보낼 네트워크 송신 메시지</param>
    private void OnTransferGetGuildRankByGuildLevel(PelveBex.EvilOfDarkness.Protocol.Game.GetGuildRankByGuildLevel.Request request)
    {
        CAutoLoginAccount obj = new CAutoLoginAccount();
        // The request is filled only when the saved auto-login account loads; its stored number is
        // parsed to ulong as the authentication number.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, obj))
        {
            request.authenticationNumber = ulong.Parse(obj.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo pinfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            // characterId and rankPage are set only when the selected character's info exists.
            if (pinfo != null)
            {
                request.characterId = pinfo.CharacterID;
				request.rankPage = guildRankPage;
            }
        }
    }

    /// <summary>
    /// 서버에 이벤트 메시지를 전송후, 응답이 오면 결과정보와 함께 호출.
    /// </summary>
    /// <param name="result"> 결과(Result.cs 참조)</param>
    /// <param name="response"> 서버에서 받은 네트워크 메시지</param>
    private void OnCompleteGetGuildRankByGuildLevel(int result, Response response)
    {
        // The waiting UI is removed before the result is checked, so it is cleared on failure as
        // well as on success.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:
                if (response != null)
                {
                    StringBuilder sb = new StringBuilder();
					
					foreach (GuildRank gr in response.rankDatas)
					{
						sb.AppendLine("guild.guildId : " + gr.guild.guildId);
                    }
                }
                break;
            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {
                }
                break;
        }
    }
    #endregion SendNetworkEventGetGuildRankByGuildLevel
}
