/*
 * Lets the player enter a character title, choose its color and submit it to the server. Update
 * copies the input into m_strCharacterTitle while the field is focused. OnClickTitleRegistrationOk
 * checks the stored text in a fixed order: allowed characters, non-empty, ban list, then length.
 * The first failure shows a message and stops. A pass sends ChangeCharacterTitle, and on success
 * the selected character's title and color are updated locally and the title ticket count is
 * adjusted.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Protocol = PelveBex.EvilOfDarkness.Protocol;
using Data = PelveBex.EvilOfDarkness.Data;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUITitleRegistration : EodUIBase
{
	#region Field
	public UILabel             m_labelMainTitle;
	public UILabel             m_labelInputTitle;
	public UILabel             m_labelTitleLengthDesc;
	public UILabel             m_labelTitleColorDesc;
	public UILabel             m_labelRecautionsDesc;
	public UILabel             m_labelBtnTitleRegistrationOk;
	public UILabel             m_labelBtnTitleRegistrationCancel;
	public UIInput             m_InputCharacterTitle;

	/// <summary>
	/// Holds the text that every check and the request use. It is only updated while the input is
	/// selected, so the stored value follows the last focused frame.
	/// </summary>
	public string              m_strCharacterTitle         = string.Empty;
	public bool                m_CheckCharacterTitleAsciiCode = true;
	public int                 m_minTitleLength            = 2;
	public int                 m_maxTitleLength            = 8;
	/// <summary>
	/// Its integer value is sent as the color key and also compared with the number parsed from a
	/// color button's name.
	/// </summary>
	public eTextColorKey       m_selectTextColorType;

	/// <summary>
	/// Expected to hold the color highlight objects in the index order used by
	/// SetSelectTextColorType, so at least 8 entries are needed.
	/// </summary>
	public List<GameObject>    m_selectColorList           = new List<GameObject>();
	/// <summary>
	/// Loaded lazily on the first character check. An inspector-assigned asset is used as is.
	/// </summary>
	public TextAsset           m_TextIDAsset;
	
	ChangeCharacterTitleEvent changeCharacterTitleEvent;
	#endregion

	#region UnityMethod
	void Awake () 
	{

	}

	void Start ()
	{

	}
	
	void Update ()
	{
		// Polling runs only while the input has focus, so text changed by other means is not
		// copied until it is focused again.
		if(m_InputCharacterTitle.isSelected == true)
        {
	        UpdateCharacterName();
		}
	}

	/// <summary>
	/// 닉네임 체크.
	/// </summary>
	void UpdateCharacterName()
	{
		m_CheckCharacterTitleAsciiCode = true;
		
		// 변경된 내용 저장
		if (m_strCharacterTitle != m_InputCharacterTitle.value)
		{
			m_strCharacterTitle = m_InputCharacterTitle.value;
		}
	}
	#endregion

	#region Method
	/// <summary>
	/// 해당 UI 활성화
	/// </summary>
	/// <param name="bCheck">bCheck.</param>
	public void ActiveSelectColorObject(bool bCheck)
	{
		foreach(GameObject data in m_selectColorList)
		{
		    NGUITools.SetActive(data, bCheck);
		}
	}

	/// <summary>
	/// 해당 UI 초기화
	/// </summary>
	public void Initialize()
	{
		InitializeText();

		m_CheckCharacterTitleAsciiCode   = true;
		m_strCharacterTitle              = string.Empty;
		m_minTitleLength                 = 2;
		m_maxTitleLength                 = 8;
		m_selectTextColorType            = eTextColorKey.Gray;

		ActiveSelectColorObject(false);
	}

	/// <summary>
	/// 해당 UI의 텍스트들을 초기화 합니다.
	/// </summary>
	private void InitializeText()
	{
	}

	public override void SetVisible(bool visible)
    {
		base.SetVisible(visible);
		if(visible)
		{
		    // Initialize resets the stored title, limits and color before Gray is selected, so
		    // each opening starts from a blank title with Gray highlighted.
		    Initialize();

			SetTitleRegistration();
		}
	}

	/// <summary>
	/// 칭호등록 창을 세팅합니다.
	/// </summary>
	public void SetTitleRegistration()
	{
		SetSelectTextColorType(eTextColorKey.Gray);
    }

	public void SetSelectTextColorType(eTextColorKey eTextColorType)
	{
		// All highlights are turned off first, so exactly one is active afterward.
		ActiveSelectColorObject(false);

		m_selectTextColorType = eTextColorType;
		switch(m_selectTextColorType)
		{
			case eTextColorKey.Gray   : NGUITools.SetActive(m_selectColorList[0], true); break;
			case eTextColorKey.Blue   : NGUITools.SetActive(m_selectColorList[1], true); break;
			case eTextColorKey.Red    : NGUITools.SetActive(m_selectColorList[2], true); break;
			case eTextColorKey.Yellow : NGUITools.SetActive(m_selectColorList[3], true); break;
            case eTextColorKey.Purple : NGUITools.SetActive(m_selectColorList[4], true); break;
			case eTextColorKey.Green  : NGUITools.SetActive(m_selectColorList[5], true); break;
			case eTextColorKey.Gold   : NGUITools.SetActive(m_selectColorList[6], true); break;
			case eTextColorKey.White  : NGUITools.SetActive(m_selectColorList[7], true); break;
			// Any other enum value falls back to the Gray highlight, while m_selectTextColorType
			// keeps the value passed in.
			default                   : NGUITools.SetActive(m_selectColorList[0], true); break;
		}
	}

    /// <summary>
    /// ID TextFile(IDCheckTextFile)에 담겨있는 char와 입력한 문자열 하나하나를 for문을 사용하여 모두 비교하여 하나라도 일치하는 문자가 없을 경우에는 false리턴,
    /// 해당 TextAsset이 null일 경우에는 TextAsset load.
    /// </summary>
    /// <returns><c>true</c>, if unable character input string was checked, <c>false</c> otherwise.</returns>
    /// <param name="str">String.</param>
    public bool CheckCharacterTitleInputString(string str)
    {
		if(m_TextIDAsset == null)
		{
			string path = "CheckData/IDCheckTitleText";
			m_TextIDAsset = Resources.Load(path) as TextAsset;
		}
		
		string strCombine = m_TextIDAsset.text;

		// Each character must occur somewhere in the asset's text. An empty string passes, so the
		// empty case is caught separately by the caller.
		for(int i = 0; i < str.Length; i++)
		{
			char ch = str[i];

			if(!strCombine.Contains(ch))
			{
				return false;
			}
		}

		return true;
	}

	public bool CheckBanFilter() 
	{
		bool bCheck = false;

        List<GameDatascript.BanFilterText> BanFilterList = EodGameDatascriptManager.Get.BanFilterTextTable.BanFilterList;
		foreach(GameDatascript.BanFilterText data in BanFilterList)
		{
		    // A title that contains any ban-list entry as a substring matches, and the loop stops
		    // at the first hit.
		    if(m_strCharacterTitle.Contains(data.text))
            {
                bCheck = true;
		    	return bCheck;
		    }
		}
		return bCheck;
	}

	public bool CheckTitleLength()
	{
		bool bCheck = false;

		// Both bounds are inclusive: with 2 and 8, lengths 2 through 8 pass, and 1 or 9 fail.
		if(m_strCharacterTitle.Length >= m_minTitleLength && m_strCharacterTitle.Length <= m_maxTitleLength)
		{
		    bCheck = true;
		}

		return bCheck;
	}

	public void OnClickTitleRegistrationCancel()
	{
		EodStateManager.Get.OutState();
	}

	public void OnClickClose()
	{
		if(Input.touchCount > 1) return;

		EodUIManager.Get.RemoveUI("TitleRegistration");
	}

	public void OnClickTitleRegistrationOk()
	{
		if(Input.touchCount > 1) return;

		// Character check first: a disallowed character shows text key 396. An allowed but empty
		// title shows 395.
		m_CheckCharacterTitleAsciiCode = CheckCharacterTitleInputString(m_strCharacterTitle);
		if(m_CheckCharacterTitleAsciiCode == true)
	    {
		    if(m_strCharacterTitle == string.Empty)
		    {
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(395), null, null, null);
			    return;
		    }
	    }
	    else
	    {
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(396), null, null, null);
			return;
	    }

		// Ban-list failure shows 397, and only after that is the length checked, failing with 392.
		if(CheckBanFilter())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(397), null, null, null);
			return;
		}

		if(!CheckTitleLength())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(392), null, null, null);
			return;
		}

		// Every earlier failure returns, so the flag is always true here and the request is sent.
		if(m_CheckCharacterTitleAsciiCode == true)
	    {
		    SendNetworkChangeCharacterTitle();
		}
    }
	
	public void OnClickSelectColor(GameObject target)
	{
		if(Input.touchCount > 1) return;

		// The color value comes from the button object's name after the first '_'. For example,
		// "Color_3" yields 3, and any later segments are ignored.
		string[] arrSplit = target.name.Split('_');
		if(arrSplit.Length > 1)
		{
			int textColorType = int.Parse(arrSplit[1]);

			// Tapping the already selected color does nothing.
			if(textColorType != (int)m_selectTextColorType)
			{
				SetSelectTextColorType((eTextColorKey)textColorType);
			}
		}
	}

	private void SendNetworkChangeCharacterTitle()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		changeCharacterTitleEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeCharacterTitleEvent>(Protocol.Common.Define.eProtocolCode.ChangeCharacterTitle);
		changeCharacterTitleEvent.OnTransfer = OnTransferChangeCharacterTitle;
		changeCharacterTitleEvent.OnComplete = OnCompleteChangeCharacterTitle;
		changeCharacterTitleEvent.Transfer();
	}

	private void OnTransferChangeCharacterTitle(Protocol.Game.ChangeCharacterTitle.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
		// The title, color and character id are all filled only when the saved auto-login account
		// loads. Otherwise the request goes out without them.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
		    request.authenticationNumber = System.UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
			request.title                = m_strCharacterTitle;
			request.colorKey             = (sbyte)m_selectTextColorType;

			Data.CharacterInfo infoCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(infoCharacter != null)
			{
				request.characterId = infoCharacter.CharacterID;
			}
		}
	}

	private void OnCompleteChangeCharacterTitle(int result, Protocol.Game.ChangeCharacterTitle.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
 
		switch (result)
		{
		    // Success
			case 0:
			{
				if(response != null)
				{
					Data.CharacterInfo infoCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
					if(infoCharacter != null)
					{
						// The local character is updated from the title and color held on this
						// screen, not from the response.
						infoCharacter.Title         = m_strCharacterTitle;
						infoCharacter.TitleColorType= m_selectTextColorType;

						EodUserNameManager.Get.SetUserTitleRefresh(infoCharacter.Name, infoCharacter.Title, infoCharacter.TitleColorType);

						// Only when the response carries a title ticket is the ticket count
						// changed, the inventory redrawn and the screen left through OutState.
						// Without a ticket the screen stays open.
						if(response.characterTitleTicket != null)
						{
							infoCharacter.AddWorthesItemCount(response.characterTitleTicket.worthCode, response.characterTitleTicket.amount, true);

							EodUIItemInventory ui = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
							if (ui != null)
							{
								ui.InventorySlotRefresh();
								ui.m_InvenCharacterInfo.SetCharacterInformation();
							}
							OnClickTitleRegistrationCancel();
						}

					}
				}
			}
			break;

			// Code 2104 shows text key 324. Other nonzero codes only remove the waiting UI.
			case 2104:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(324), null, null, null);
			}
			break;
		}
	}
	#endregion
}
