using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common;

public sealed class EodUIJewelBox : EodUIBase
{
	public UITable m_UItable;

	public GameObject 	m_MainObject;

	public UILabel		m_MainTitle;
	public UIToggle 	m_RuneTab;
	public UIToggle 	m_RuneAbsorbTab;
	public UIToggle 	m_GuardianStoneTab;
	public UILabel		m_LabelRuneTab;
	public UILabel		m_LabelRuneAbsorbTab;
	public UILabel		m_LabelGuardianStoneTab;

	public eJewelBoxType	m_JewelBoxType;

	// Use this for initialization
	void Awake()
	{

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 초기 세팅
	public void Initialize()
	{
		InitializeText();
		m_JewelBoxType = eJewelBoxType.eRune;
	}

	private void InitializeText()
	{
	}

	/// <summary>
	/// Every time the box becomes visible it is reset to the rune tab.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if(visible == true)
		{
			// 초기 세팅
			Initialize();
		}
	}
	/// <summary>
	/// Closing only hides the box; it is not destroyed.
	/// </summary>
	public void OnClose()
	{
		SetVisible(false);
	}
}
