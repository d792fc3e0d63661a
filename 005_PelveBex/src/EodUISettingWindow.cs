/*
 * Settings window that fills two description labels from the text table and loads sound settings
 * into its system option tab each time it is shown. Its close button leaves the current state.
 */
using System;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUISettingWindow : EodUIBase
{
	#region Public Attribute~

	public EodUISettingSystemOptionTab	m_settingSystemOptionTab;

	public UILabel						m_labelPartyInviteDesc;
	public UILabel						m_labelRankUserNoticeDesc;

	#endregion~Public Attribute

	#region Public Functions~

	/// <summary> 
	///  Visible 시에 세팅 셋팅. 
	/// </summary>
	public override void SetVisible (bool visible)
	{		
		base.SetVisible (visible);

		// Initialises only when the window is shown, so texts and sound toggles are refreshed on
		// every open.
		if (visible == true)
		{
			Initialize();
		}	
	}

	private void Initialize()
	{
		InitText();

		// The option tab may be unset; in that case only the texts are filled.
		if(m_settingSystemOptionTab != null)
		{
			m_settingSystemOptionTab.LoadSoundRegistry();
		}
	}
	
	private void InitText()
	{
		m_labelPartyInviteDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21400);
		m_labelRankUserNoticeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21421);
	}

	/// <summary> 
	///  Close 버튼 이벤트 
	/// </summary>
	public void OnClickClose ()
	{

		#region 멀티 터치 방지 코드
		if(Input.touchCount > 1)
		{
			return;
		}
		#endregion 멀티 터치 방지 코드
		
		EodStateManager.Get.OutState();
	}

	#endregion~Public Functions 
}
