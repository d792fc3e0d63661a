/*
 * Edits five saved chat macro strings, each with its own UIInput, cached string, focus flag and
 * button label. Update checks each input's focus every frame. It copies the value into the cached
 * string while the input is focused, and once more on the frame focus is lost. Outside the editor,
 * losing focus also calls the matching OnClickInputMacroMessage method, which saves a non-empty
 * macro through EodRegistManager. In the editor, save buttons are shown instead and each input's
 * onChange runs a ban-word filter. SetMessageMacroPopup must run first: it resets all state and
 * then loads the stored macros into the inputs.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIMessageMacroPopup : MonoBehaviour
{
    /// <summary>
    /// Either parent may be set; OnClickClose hides the popup through each one that is non-null.
    /// </summary>
    public EodUIChatting m_lobbyMainParent = null;
	public EodUIInGameChatting m_inGameMainParent = null;

    public GameObject m_macroInputButtonRoot;

    public UIInput m_inputMacroMessage1;
	public UIInput m_inputMacroMessage2;
	public UIInput m_inputMacroMessage3;
	public UIInput m_inputMacroMessage4;
	public UIInput m_inputMacroMessage5;

	public UILabel m_labelMacroTitle;
	public UILabel m_labelBtnInputMacroMessage1;
	public UILabel m_labelBtnInputMacroMessage2;
	public UILabel m_labelBtnInputMacroMessage3;
	public UILabel m_labelBtnInputMacroMessage4;
	public UILabel m_labelBtnInputMacroMessage5;

	/// <summary>
	/// Set by a click handler to the macro being saved and passed straight to
	/// SaveRegInputMacroMessage.
	/// </summary>
	public int m_selectMacroNumber =0;

    public string m_strMacroMessage1;
	public string m_strMacroMessage2;
	public string m_strMacroMessage3;
	public string m_strMacroMessage4;
	public string m_strMacroMessage5;

	/// <summary>
	/// Records whether each input was focused on the previous frame, so Update can detect the frame
	/// focus is lost.
	/// </summary>
	public bool m_checkInpuMacroMessage1 = false;
	public bool m_checkInpuMacroMessage2 = false;
	public bool m_checkInpuMacroMessage3 = false;
	public bool m_checkInpuMacroMessage4 = false;
	public bool m_checkInpuMacroMessage5 = false;

	// Use this for initialization
	void Awake()
	{
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// While the input is focused, the cached string follows the typed text every frame. The
		// flag assignment only records focus for the next frame.
		if (m_inputMacroMessage1.isSelected)
		{
			if(m_checkInpuMacroMessage1 == false)
            {
				m_checkInpuMacroMessage1 = true;
			}
			UpdateMacroMessage1();
		}
        else
        {			
			// Focus was lost this frame. The final value is taken and the flag cleared, so this
			// runs once per edit. On a device the macro is saved right away, because the save
			// buttons are hidden there.
			if(m_checkInpuMacroMessage1 == true)
            {
				m_checkInpuMacroMessage1 = false;
				UpdateMacroMessage1();

				if (Application.isEditor == false)
				{
					OnClickInputMacroMessage1();
				}
			}
		}

		// Inputs 2 to 5 repeat the same focus handling with their own fields.
		if (m_inputMacroMessage2.isSelected)
		{
			if (m_checkInpuMacroMessage2 == false)
			{
				m_checkInpuMacroMessage2 = true;
			}
			UpdateMacroMessage2();
		}
		else
		{
			if (m_checkInpuMacroMessage2 == true)
			{
				m_checkInpuMacroMessage2 = false;
				UpdateMacroMessage2();

				if (Application.isEditor == false)
				{
					OnClickInputMacroMessage2();
				}
			}
		}

		if (m_inputMacroMessage3.isSelected)
		{
			if (m_checkInpuMacroMessage3 == false)
			{
				m_checkInpuMacroMessage3 = true;
			}
			UpdateMacroMessage3();
		}
		else
		{
			if (m_checkInpuMacroMessage3 == true)
			{
				m_checkInpuMacroMessage3 = false;
				UpdateMacroMessage3();

				if (Application.isEditor == false)
				{
					OnClickInputMacroMessage3();
				}
			}
		}

		if (m_inputMacroMessage4.isSelected)
		{
			if (m_checkInpuMacroMessage4 == false)
			{
				m_checkInpuMacroMessage4 = true;
			}
			UpdateMacroMessage4();
		}
		else
		{
			if (m_checkInpuMacroMessage4 == true)
			{
				m_checkInpuMacroMessage4 = false;
				UpdateMacroMessage4();

				if (Application.isEditor == false)
				{
					OnClickInputMacroMessage4();
				}
			}
		}

		if (m_inputMacroMessage5.isSelected)
		{
			if (m_checkInpuMacroMessage5 == false)
			{
				m_checkInpuMacroMessage5 = true;
			}
			UpdateMacroMessage5();
		}
		else
		{
			if (m_checkInpuMacroMessage5 == true)
			{
				m_checkInpuMacroMessage5 = false;
				UpdateMacroMessage5();

				if (Application.isEditor == false)
				{
					OnClickInputMacroMessage5();
				}
			}
		}
	}

	//-------- Edit
	private void UpdateMacroMessage1()
	{
		// Copies the field's text into the cache only when the two differ.
		if (m_strMacroMessage1 != m_inputMacroMessage1.value)
		{
			m_strMacroMessage1 = m_inputMacroMessage1.value;
		}
	}

	private void UpdateMacroMessage2()
	{
		if (m_strMacroMessage2 != m_inputMacroMessage2.value)
		{
			m_strMacroMessage2 = m_inputMacroMessage2.value;
		}
	}

	private void UpdateMacroMessage3()
	{
		if (m_strMacroMessage3 != m_inputMacroMessage3.value)
		{
			m_strMacroMessage3 = m_inputMacroMessage3.value;
		}
	}

	private void UpdateMacroMessage4()
	{
		if (m_strMacroMessage4 != m_inputMacroMessage4.value)
		{
			m_strMacroMessage4 = m_inputMacroMessage4.value;
		}
	}

	private void UpdateMacroMessage5()
	{
		if (m_strMacroMessage5 != m_inputMacroMessage5.value)
		{
			m_strMacroMessage5 = m_inputMacroMessage5.value;
		}
	}

    //--------
	public void ActiveMacroInputButtonRoot(bool bCheck)
	{
		// Shows or hides the root of the per-macro save buttons.
		NGUITools.SetActive(m_macroInputButtonRoot, bCheck);
	}
    //---------------------------------------------------------
    public void Initialize()
	{
		//------------------------------
		InitializeText();
		//------------------------------
		if (Application.isEditor)
		{
			// In the editor, the save buttons are visible and each input's onChange runs the
			// ban-word filter. On a device the buttons are hidden and saving happens on focus loss
			// in Update.
			ActiveMacroInputButtonRoot(true);

			EventDelegate.Add(m_inputMacroMessage1.onChange, OnSubmit1);
			EventDelegate.Add(m_inputMacroMessage2.onChange, OnSubmit2);
			EventDelegate.Add(m_inputMacroMessage3.onChange, OnSubmit3);
			EventDelegate.Add(m_inputMacroMessage4.onChange, OnSubmit4);
			EventDelegate.Add(m_inputMacroMessage5.onChange, OnSubmit5);
		}
		else
		{
			ActiveMacroInputButtonRoot(false);
		}

		// Resetting the caches and flags leaves every macro empty until SetRegInputMacroMessage
		// reloads the stored values.
		m_selectMacroNumber = 0;

		m_strMacroMessage1 = string.Empty;
		m_strMacroMessage2 = string.Empty;
		m_strMacroMessage3 = string.Empty;
		m_strMacroMessage4 = string.Empty;
		m_strMacroMessage5 = string.Empty;

		m_checkInpuMacroMessage1 = false;
		m_checkInpuMacroMessage2 = false;
		m_checkInpuMacroMessage3 = false;
		m_checkInpuMacroMessage4 = false;
		m_checkInpuMacroMessage5 = false;
	}

	private void InitializeText()
    {
		m_labelMacroTitle.text = string.Empty;
		m_labelBtnInputMacroMessage1.text = string.Empty;
		m_labelBtnInputMacroMessage2.text = string.Empty;
		m_labelBtnInputMacroMessage3.text = string.Empty;
		m_labelBtnInputMacroMessage4.text = string.Empty;
		m_labelBtnInputMacroMessage5.text = string.Empty;

		// All five button labels use one shared text entry; only the title has its own.
		m_labelMacroTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21397);
		m_labelBtnInputMacroMessage1.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21398);
		m_labelBtnInputMacroMessage2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21398);
		m_labelBtnInputMacroMessage3.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21398);
		m_labelBtnInputMacroMessage4.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21398);
		m_labelBtnInputMacroMessage5.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21398);
	}

	public void SetMessageMacroPopup()
    {
		// Initialize must run first, because it clears the caches that SetRegInputMacroMessage
		// then fills from storage.
		Initialize();

		SetRegInputMacroMessage();
	}

	public void SetRegInputMacroMessage()
    {
		string strTmp1 = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage1);
		string strTmp2 = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage2);
		string strTmp3 = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage3);
		string strTmp4 = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage4);
		string strTmp5 = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eInputMacroMessage5);

		// A stored value that is not empty goes into both the cache and the input. An empty value
		// leaves the cache at the empty string set by Initialize.
		if(strTmp1 != string.Empty || strTmp1 != string.Empty)
        {
			m_strMacroMessage1 = strTmp1;
			m_inputMacroMessage1.value = m_strMacroMessage1;
		}
        else
        {

		}

		if (strTmp2 != string.Empty || strTmp2 != string.Empty)
		{
			m_strMacroMessage2 = strTmp2;
			m_inputMacroMessage2.value = m_strMacroMessage2;
		}
		else
		{

		}

		if (strTmp3 != string.Empty || strTmp3 != string.Empty)
		{
			m_strMacroMessage3 = strTmp3;
			m_inputMacroMessage3.value = strTmp3;
		}
		else
		{

		}

		if (strTmp4 != string.Empty || strTmp4 != string.Empty)
		{
			m_strMacroMessage4 = strTmp4;
			m_inputMacroMessage4.value = m_strMacroMessage4;
		}
		else
		{

		}

		if (strTmp5 != string.Empty || strTmp5 != string.Empty)
		{
			m_strMacroMessage5 = strTmp5;
			m_inputMacroMessage5.value = m_strMacroMessage5;
		}
		else
		{

		}
	}


	public void OnSubmit1()
	{
		// Fetches the popup-type ban words on every call. Each word found in the cached text is
		// replaced with a text-table entry, and the result is written to the input and then read
		// back into the cache. So when two ban words are both present, the second Contains check
		// runs on text where the first is already replaced.
		List<BanFilterText> tmpClist = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType(eTextFilteringType.ePopup);
		foreach (BanFilterText tmp in tmpClist)
		{
			if (m_strMacroMessage1.Contains(tmp.text))
			{
				string tmpS = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21395);
				m_inputMacroMessage1.value = m_strMacroMessage1.Replace(tmp.text, tmpS);
				m_strMacroMessage1 = m_inputMacroMessage1.value;
			}
		}
	}

	/// <summary>
	/// Same filter as OnSubmit1, for macro 2; OnSubmit3 to OnSubmit5 do the same for macros 3 to 5.
	/// </summary>
	public void OnSubmit2()
	{
		List<BanFilterText> tmpClist = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType(eTextFilteringType.ePopup);
		foreach (BanFilterText tmp in tmpClist)
		{
			if (m_strMacroMessage2.Contains(tmp.text))
			{
				string tmpS = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21395);
				m_inputMacroMessage2.value = m_strMacroMessage2.Replace(tmp.text, tmpS);
				m_strMacroMessage2 = m_inputMacroMessage2.value;
			}
		}
	}

	public void OnSubmit3()
	{
		List<BanFilterText> tmpClist = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType(eTextFilteringType.ePopup);
		foreach (BanFilterText tmp in tmpClist)
		{
			if (m_strMacroMessage3.Contains(tmp.text))
			{
				string tmpS = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21395);
				m_inputMacroMessage3.value = m_strMacroMessage3.Replace(tmp.text, tmpS);
				m_strMacroMessage3 = m_inputMacroMessage3.value;
			}
		}
	}

	public void OnSubmit4()
	{
		List<BanFilterText> tmpClist = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType(eTextFilteringType.ePopup);
		foreach (BanFilterText tmp in tmpClist)
		{
			if (m_strMacroMessage4.Contains(tmp.text))
			{
				string tmpS = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21395);
				m_inputMacroMessage4.value = m_strMacroMessage4.Replace(tmp.text, tmpS);
				m_strMacroMessage4 = m_inputMacroMessage4.value;
			}
		}
	}

	public void OnSubmit5()
	{
		List<BanFilterText> tmpClist = EodGameDatascriptManager.Get.BanFilterTextTable.GetDataListByFilterType(eTextFilteringType.ePopup);
		foreach (BanFilterText tmp in tmpClist)
		{
			if (m_strMacroMessage5.Contains(tmp.text))
			{
				string tmpS = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21395);
				m_inputMacroMessage5.value = m_strMacroMessage5.Replace(tmp.text, tmpS);
				m_strMacroMessage5 = m_inputMacroMessage5.value;
			}
		}
	}

	public void SaveRegInputMacroMessage(int nType)
	{

		// Only 1 to 5 match a case; any other number saves nothing. The click handlers pass
		// eChatMsgMacroCheckType values, so those enum members must equal 1 to 5 to reach the
		// right registry entry.
		switch (nType)
		{
			case 1:
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eInputMacroMessage1, m_strMacroMessage1);
				break;
			case 2:
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eInputMacroMessage2, m_strMacroMessage2);
				break;
			case 3:
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eInputMacroMessage3, m_strMacroMessage3);
				break;
			case 4:
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eInputMacroMessage4, m_strMacroMessage4);
				break;
			case 5:
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eInputMacroMessage5, m_strMacroMessage5);
				break;
		}
	}
	//---------------------------------------------------------
	public void OnClickClose()
	{
		// Taps made with more than one finger down are ignored, as in every click handler here.
		if (Input.touchCount > 1)
		{
			return;
		}

		// The two parents are checked separately, so if both are set, each is told to hide the
		// popup.
		if (m_lobbyMainParent != null)
			m_lobbyMainParent.ActiveMessageMacroPopup(false);

		if (m_inGameMainParent != null)
			m_inGameMainParent.ActiveMessageMacroPopup(false);
	}

	public void OnClickInputMacroMessage1()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// An empty macro is never saved, so clearing a field keeps the value already stored.
		if (m_strMacroMessage1.Length > 0)
		{
			m_selectMacroNumber = (int)eChatMsgMacroCheckType.eInputMacroMessage1;

			// In the editor, the ban filter runs before saving, so the stored text is the filtered
			// text. On a device no filter is attached to onChange, so the text is saved as typed.
			if (Application.isEditor)
            {
				OnSubmit1();
			}
			SaveRegInputMacroMessage(m_selectMacroNumber);
		}
        else
        {

		}
	}

	/// <summary>
	/// The handlers for macros 2 to 5 mirror OnClickInputMacroMessage1, each with its own input,
	/// cache and enum value.
	/// </summary>
	public void OnClickInputMacroMessage2()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		if (m_strMacroMessage2.Length > 0)
		{
			m_selectMacroNumber = (int)eChatMsgMacroCheckType.eInputMacroMessage2;

			if (Application.isEditor)
			{
				OnSubmit2();
			}

			SaveRegInputMacroMessage(m_selectMacroNumber);
		}
		else
		{

		}
	}

	public void OnClickInputMacroMessage3()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		if (m_strMacroMessage3.Length > 0)
		{
			m_selectMacroNumber = (int)eChatMsgMacroCheckType.eInputMacroMessage3;

			if (Application.isEditor)
			{
				OnSubmit3();
			}

			SaveRegInputMacroMessage(m_selectMacroNumber);
		}
		else
		{

		}
	}

	public void OnClickInputMacroMessage4()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		if (m_strMacroMessage4.Length > 0)
		{
			m_selectMacroNumber = (int)eChatMsgMacroCheckType.eInputMacroMessage4;

			if (Application.isEditor)
			{
				OnSubmit4();
			}

			SaveRegInputMacroMessage(m_selectMacroNumber);
		}
		else
		{

		}
	}

	public void OnClickInputMacroMessage5()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		if (m_strMacroMessage5.Length > 0)
		{
			m_selectMacroNumber = (int)eChatMsgMacroCheckType.eInputMacroMessage5;

			if (Application.isEditor)
			{
				OnSubmit5();
			}

			// Saves whichever macro number was just selected above.
			SaveRegInputMacroMessage(m_selectMacroNumber);
		}
		else
		{

		}
	}
}
