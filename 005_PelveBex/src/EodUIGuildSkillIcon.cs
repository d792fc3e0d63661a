/*
 * Shows one guild skill table entry as a toggleable icon with its level and a lock overlay, and
 * reports selection to the owning EodUIGuildSkillWindow. RefreshIcon repeats the setup steps after
 * the guild data changes.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildSkillIcon : MonoBehaviour
{
	public GameObject lockIcon;
	public UITexture textureSkillIcon;
	public UILabel labelSkillLevel;
	public UIToggle toggle;

	private EodUIGuildSkillWindow parent;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData;
	private PelveBex.EvilOfDarkness.GameDatascript.GuildSkill guildSkillData;

	public void SetEodUIGuildSkillIcon(EodUIGuildSkillWindow parent, PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData, PelveBex.EvilOfDarkness.GameDatascript.GuildSkill guildSkillData)
	{
		this.parent = parent;
		this.guildData = guildData;
		this.guildSkillData = guildSkillData;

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
		if (guildSkillData != null)
		{
			textureSkillIcon.mainTexture = EodUIBase.GetTexture(guildSkillData.iconImageCode);

			// With no learned skills, the lock overlay keeps its current state.
			if (guildData.skills != null)
			{
				PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill guildSkill = System.Array.Find(guildData.skills, delegate (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuildSkill target)
				{
					// The entry is unlocked only when the guild has learned this skill to at least
					// the entry's level; for example, an entry with skillEnchant 3 stays locked
					// while the guild's skill is at level 2.
					return target.skill.skillCode == guildSkillData.optionCode && target.skill.level >= guildSkillData.skillEnchant;
				});

				lockIcon.SetActive(guildSkill == null ? true : false);
			}
		}
	}

	void SetSkillLevel()
	{
		if (guildSkillData != null)
		{
			labelSkillLevel.text = string.Format("Lv.{0}", guildSkillData.skillEnchant);
		}
	}

	public void OnToggleSkill()
	{
		// Only switching the toggle on selects the skill; switching it off does nothing.
		if (toggle.value)
		{
			parent.SetSelectedGuildSkill(guildSkillData);
		}
	}
}
