/*
 * Holds serialized references for a rune stone registration result popup: its parent popup, result
 * and button objects, labels and socket slots. It also holds the rune stone's code, value and
 * selected slot index. Its lifecycle methods are empty, so nothing in this class reads or writes
 * these fields.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIRegistrationResultPopup : MonoBehaviour
{
	////* 게임오브젝트.
	public EodUIRuneStoneRegistrationPopup m_Parent;

	public GameObject m_RegistrationResultInfo;

	public GameObject m_ButtonMng;
	public GameObject m_BtnRegistrationSelectCancel;
	public GameObject m_RuneStoneSelectResultLine;

	////* 텍스트.
	/**< 타이틀.*/
	public UILabel m_LabelMainTitle;
	public UILabel m_LabelResultTitle;

	public UILabel m_LabelRuneStoneResultOptionName;
	public UILabel m_LabelRuneStoneResultOptionValue;
	
	/**< 버튼.*/
	public UILabel m_LabelBtnResultRegistrationOK;
	public UILabel m_LabelBtnResultRegistrationCancel;
	public UILabel m_LabelBtnRegistrationSelectCancel;

	// 룬스톤
	public int m_RuneStoneGeneralCode;

	public int m_RuneStoneValue;

	////* 소켓 리스트.
	public List<EodUIRuneStoneRegistrationSocketSlot> m_SocketList = new List<EodUIRuneStoneRegistrationSocketSlot>();

	/// <summary>
	/// Starts at -1, which lies outside any valid list index.
	/// </summary>
	public int m_SelectRuneStoneSlotIndex = -1;

	//***********************************************************************
	// Unity
	//***********************************************************************
	#region Unity
	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
	#endregion
}
