/*
 * Shows one row of the guild ranking list: SetGuildRankingSlot stores the parent and rank data,
 * writes the guild's name, level, rank, member count, master nickname and optional war points,
 * then creates or updates a guild mark child under guildMarkRoot.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIGuildRankingSlot : MonoBehaviour
{
	public GameObject guildMarkRoot;

	public EodUIGuildRanking m_mainParent;

	public UILabel labelGuildName;
	public UILabel labelGuildRanking;
	public UILabel labelGuildMemberCount;
	public UILabel labelGuildMasterPlayer;
	public UILabel labelGuildLevel;
	public UILabel labelGuildPoint;

	EodUIGuildMark guildMark = null;
	GuildRank rankData = null;

	public void SetGuildRankingSlot(EodUIGuildRanking parent, GuildRank rankData, bool showGuildwarPoint = false)
	{
		m_mainParent = parent;
		this.rankData = rankData;

		if (rankData != null)
		{
			SetInformation(showGuildwarPoint);
			SetGuildMark();
		}
	}

	private void SetInformation(bool showGuildwarPoint)
	{
		labelGuildName.text = string.Format("{0}  길드", rankData.guild.name);
		labelGuildLevel.text = string.Format("Lv.{0}", rankData.guild.level);
		labelGuildRanking.text = string.Format("{0}위", rankData.rank);
		// The member count is shown against a fixed 50, so 12 members reads "12 / 50".
		labelGuildMemberCount.text = string.Format("{0} / {1}", rankData.guild.memberCount, 50);
		labelGuildMasterPlayer.text = rankData.guild.masterPlayer.nickname;
		//길드 포인트(길드전 포인트 현재 길드가 가지고 있는 포인트)
		if (showGuildwarPoint && rankData.guild.guildWarRecord != null)
			labelGuildPoint.text = string.Format("{0}점", rankData.guild.guildWarRecord.warPoint);
		else
			labelGuildPoint.text = string.Empty;
	}

	private void SetGuildMark()
	{
		// The mark object is created once per slot and only refreshed on later calls.
		if (guildMark != null)
		{
			guildMark.SetEodUIGuildMark(rankData.guild);
		}
		else
		{
			GameObject prefab = EodUIManager.Get.CreateSubUI("GuildMark");
			if (prefab == null)
				return;

			GameObject go = NGUITools.AddChild(guildMarkRoot, prefab);
			guildMark = go.GetComponent<EodUIGuildMark>();
			guildMark.SetEodUIGuildMark(rankData.guild);
		}
	}
}
