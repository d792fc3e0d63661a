/*
 * Drives the side panel of the guild screen that shows details for a selected guild or for the
 * current guild mode. SetEodUIGuildSelectedInfoWindow passes guild data to the mark and
 * join-requirement panels. SetChangeUIType picks which single sub-panel is visible and sets the
 * title text for the chosen mode.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildSelectedInfoWindow : MonoBehaviour
{
	public EodUIGuildInfoMark guildInfoMark;
	public EodUIGuildNeedToJoinPlayers guildNeedToJoinPlayers;
	public EodUIGuildJoinRequests guildJoinRequests;
	public EodUIGuildSkillInfo guildSkillInfo;

	public UILabel labelTitleName;

	private EodUIGuild parent;

	#region 길드 선택시 해당 길드의 마크와 레벨 등
	/// <summary>
	/// 랭킹에서 마크와 레벨 등의 정보 살펴보는 윈도
	/// </summary>
	/// <param name="parent">부모 클래스</param>
	/// <param name="responseGuildData">Response guild data.</param>
	public void SetEodUIGuildSelectedInfoWindow(EodUIGuild parent, PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild responseGuildData)
	{
		this.parent = parent;

		// With null guild data only the parent is stored, and the sub-panels keep their old
		// contents.
		if (responseGuildData != null)
		{
			guildInfoMark.SetEodUIGuildInfoMark(responseGuildData);
			guildNeedToJoinPlayers.SetEodUIGuildNeedToJoinPlayers(responseGuildData);
		}
	}
	#endregion

	#region SetChangeUIType
	public void SetChangeUIType(EodUIGuild.eGuildUIType guildUIType)
	{
		// The window is activated and all four sub-panels are hidden first, so each case turns on
		// only what it needs and no panel from a previous mode stays visible.
		gameObject.SetActive(true);
		guildJoinRequests.gameObject.SetActive(false);
		guildNeedToJoinPlayers.gameObject.SetActive(false);
		guildInfoMark.gameObject.SetActive(false);
		guildSkillInfo.gameObject.SetActive(false);

		switch (guildUIType)
		{
			case EodUIGuild.eGuildUIType.GuildJoin:
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72014);
				guildJoinRequests.gameObject.SetActive(true);
				guildJoinRequests.SetEodUIGuildJoinRequests();
				break;
			// Ranking mode shows no sub-panel and leaves the title text as it was.
			case EodUIGuild.eGuildUIType.GuildRanking:

				break;
			case EodUIGuild.eGuildUIType.GuildMembership:
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72011);
				guildInfoMark.gameObject.SetActive(true);
				break;
			case EodUIGuild.eGuildUIType.GuildSkill:
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72012);
				guildSkillInfo.gameObject.SetActive(true);
				break;
			case EodUIGuild.eGuildUIType.GuildManagement:
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72013);
				guildNeedToJoinPlayers.gameObject.SetActive(true);
				break;
			case EodUIGuild.eGuildUIType.GuildCreate:
				// Create mode hides the whole window, undoing the activation above.
				gameObject.SetActive(false);
				break;
		}
	}
	#endregion
}
