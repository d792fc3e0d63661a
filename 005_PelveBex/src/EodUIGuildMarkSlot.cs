/*
 * Displays one guild-mark table row as a selectable slot. It offsets its toggle group by the mark
 * type so each type acts as a separate single-choice group, and it asks its parent popup to update
 * the preview when selected.
 */
using UnityEngine;

public sealed class EodUIGuildMarkSlot : MonoBehaviour 
{
	public UITexture textureGuildMarkIcon;
	public GameObject EmptyObject;

	PelveBex.EvilOfDarkness.GameDatascript.GuildMark guildMarkData;
	public PelveBex.EvilOfDarkness.GameDatascript.GuildMark GuildMarkData
	{
		get{ return guildMarkData; }
	}

	public UIToggle toggle;
	EodUIBase parent;

	public void SetEodUIGuildMarkSlot(PelveBex.EvilOfDarkness.GameDatascript.GuildMark guildMarkData, EodUIBase parent)
	{
		this.guildMarkData = guildMarkData;
		this.parent = parent;
		
		if(guildMarkData != null)
		{
			SetIconImage();
		}
		
		// Group offset by type: a slot whose prefab group is 5 and whose type value is 2 joins
		// group 7.
		if(guildMarkData != null)
			toggle.group += (int)guildMarkData.guildMarkType; //NOTICE: 토글 리스트는 테이블 타입별로 만든다.
	}

	//! 아이콘 이미지.
	void SetIconImage()
	{
		textureGuildMarkIcon.mainTexture	= EodUIBase.GetTexture( guildMarkData.iconImageCode );

		if(guildMarkData.guildMarkType == eGuildMarkType.Effect)
		{
			textureGuildMarkIcon.shader = Shader.Find("Unlit/Transparent Colored Additive");
		}	
		
		// A zero icon code shows the empty placeholder.
		EmptyObject.SetActive(guildMarkData.iconImageCode == 0);
	}

	/// <summary>
	/// SendMessage requires the parent to have a MakeGuildMark method taking the row.
	/// </summary>
	public void OnToggleSelectGuildMark()
	{
		if(toggle.value)
			parent.SendMessage("MakeGuildMark", guildMarkData);
	}
}
