/*
 * Draws a guild emblem from three codes. The mark, border and effect codes each look up a
 * GuildMark table row, whose icon image goes into textureGuildMark slots 0, 1 and 2. Both public
 * overloads feed SetImage, and the Guild overload does nothing for null.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using UnityEngine;

public sealed class EodUIGuildMark : MonoBehaviour
{
	/// <summary>
	/// Needs at least three entries: index 0 is the mark, 1 the border and 2 the effect.
	/// </summary>
	public UITexture[] textureGuildMark;

	public void SetEodUIGuildMark(Guild guildData)
	{
		if (guildData != null)
		{
			SetImage(guildData.markCode, guildData.markBorderCode, guildData.markEffectCode);
		}
	}

	public void SetEodUIGuildMark(int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode)
	{
		SetImage(guildMarkCode, guildMarkBorderCode, guildMarkEffectCode);
	}

	private void SetImage(int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode)
	{
		global::PelveBex.EvilOfDarkness.GameDatascript.GuildMark data = EodGameDatascriptManager.Get.GuildMarkTable.GetData(guildMarkCode);
		// A code with no table row sets that layer's texture to null, clearing any previous image.
		textureGuildMark[0].mainTexture = ((data != null) ? EodUIBase.GetTexture(data.iconImageCode) : null);
		global::PelveBex.EvilOfDarkness.GameDatascript.GuildMark data2 = EodGameDatascriptManager.Get.GuildMarkTable.GetData(guildMarkBorderCode);
		textureGuildMark[1].mainTexture = ((data2 != null) ? EodUIBase.GetTexture(data2.iconImageCode) : null);
		global::PelveBex.EvilOfDarkness.GameDatascript.GuildMark data3 = EodGameDatascriptManager.Get.GuildMarkTable.GetData(guildMarkEffectCode);
		textureGuildMark[2].mainTexture = ((data3 != null) ? EodUIBase.GetTexture(data3.iconImageCode) : null);
	}
}
