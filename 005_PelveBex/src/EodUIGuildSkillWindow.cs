using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

/// <summary>
/// Guild skill window: one icon per row of the guild skill table and the detail panel of the
/// selected row.
/// </summary>
public sealed class EodUIGuildSkillWindow : EodUIBase
{
	public UIGrid gridSkillIcons;
	public EodUIGuildSkillInfo guildSkillInfo;

	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData;
	private GuildSkill selectedGuildSkill;
	private List<EodUIGuildSkillIcon> skillIcons = new List<EodUIGuildSkillIcon>();
	private List<GuildSkill> skillDatas = new List<GuildSkill>();

	public void SetEodUIGuildSkillWindow(PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData)
	{
		this.guildData = guildData;

		// Icons are made once; later calls hand the new guild data to the same icons.
		if (skillIcons.Count == 0)
		{
			GameObject prefab = EodResourceManager.Get.GetResData("GameData/UI/Guild/EodUIGuildSkillIcon", eResFileType.Prefab, false) as GameObject;
			if (prefab != null)
			{
				foreach (GuildSkill data in EodGameDatascriptManager.Get.GuildSkillTable.GetDataList())
				{
					EodUIGuildSkillIcon icon = NGUITools.AddChild(gridSkillIcons.gameObject, prefab).GetComponent<EodUIGuildSkillIcon>();
					skillIcons.Add(icon);
					skillDatas.Add(data);
				}
				gridSkillIcons.repositionNow = true;
			}
		}

		for (int i = 0; i < skillIcons.Count; i++)
		{
			skillIcons[i].SetEodUIGuildSkillIcon(this, guildData, skillDatas[i]);
		}

		if (selectedGuildSkill == null && skillDatas.Count > 0)
		{
			selectedGuildSkill = skillDatas[0];
		}
		SetSelectedGuildSkill(selectedGuildSkill);
	}

	public void SetSelectedGuildSkill(GuildSkill guildSkillData)
	{
		selectedGuildSkill = guildSkillData;
		if (guildSkillInfo != null)
		{
			guildSkillInfo.SetEodUIGuildSkillInfo(guildData, guildSkillData);
		}
	}

	// Closing removes the window's unit; EodStateManager pops its state first.
	public void OnClose()
	{
		EodUIManager.Get.RemoveUI("GuildSkillWindow");
	}
}
