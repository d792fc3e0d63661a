/*
 * Displays one learned guild skill's icon and level. The icon comes from the guild skill table row
 * for the skill's code and current level, so it changes only when that row exists. The level label
 * comes straight from the stored server data.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildSkillInvokedIcon : MonoBehaviour
{
	public UITexture textureSkillIcon;
	public UILabel labelSkillLevel;

	private PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill guildSkill;

	public void SetEodUIGuildSkillInvokedIcon(PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill guildSkill)
	{
		this.guildSkill = guildSkill;

		SetImage();
		SetSkillLevel();
	}

	public void RefreshIcon()
	{
		SetImage();
		SetSkillLevel();
	}

	void SetImage()
	{
		PelveBex.EvilOfDarkness.GameDatascript.GuildSkill guildSkillData = EodGameDatascriptManager.Get.GuildSkillTable.GetData(guildSkill.skill.skillCode, guildSkill.skill.level);
		if (guildSkillData != null)
		{
			textureSkillIcon.mainTexture = EodUIBase.GetTexture(guildSkillData.iconImageCode);
		}
	}

	void SetSkillLevel()
	{
		labelSkillLevel.text = string.Format("Lv.{0}", guildSkill.skill.level);
	}
}
