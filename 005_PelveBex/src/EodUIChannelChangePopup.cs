/*
 * Handles changing the chat channel from a popup. While the input field is selected, Update copies
 * its text into strEnterChannelNumber. OnClickChannelChangeOk checks that text in order: allowed
 * characters, not empty, not the current channel, inside the server's channel range, and shows a
 * system message at the first failure. On success it stores the new channel on
 * EodChatServerManager, raises its join flag, sends a leave command and starts
 * StartCroutineChannelLeave. That coroutine clears bubbles and lobby entities, then waits for the
 * manager to drop the flag. During that wait, Update re-sends SetCompleteSelectPlayerCharacter
 * every m_maxChannelChangeStartTime seconds.
 */
using System.Linq;
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public class EodUIChannelChangePopup : MonoBehaviour
{
	public EodUIChatting m_mainParent;

	public UIInput inputChannelNumber;

	public UILabel m_labelMainTitle;

	public UILabel m_labelChangeChannelDesc;

	public UILabel m_labelChannelNumberDesc;

	public UILabel m_labelBtnChangeChannelCancel;

	public UILabel m_labelBtnChangeChannelOk;

	public bool checkChannelNumberAsciiCode = true;

	public TextAsset textNumberAsset;

	public string strEnterChannelNumber = string.Empty;

	/// <summary>
	/// True only while StartCroutineChannelLeave is waiting for the join to finish; it drives the
	/// retry timer in Update.
	/// </summary>
	public bool m_checkChannelChangeStart;

	public float m_nowChannelChangeStartTime;

	public float m_maxChannelChangeStartTime = 3f;

	public int m_selectChannelNumber;

	/// <summary>
	/// Number of retries sent by Update during the current change; reset to 0 when the join
	/// completes.
	/// </summary>
	public int m_nowChannelChangeStartCount;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (inputChannelNumber.isSelected)
		{
			UpdataChannelNumber();
		}
		if (m_checkChannelChangeStart)
		{
			// With the default 3 seconds, the frame on which accumulated time reaches 3.0 resets
			// it to 0, adds one to the count and sends again, so retries repeat every 3 seconds
			// until the flag is cleared.
			m_nowChannelChangeStartTime += Time.deltaTime;
			if (m_nowChannelChangeStartTime >= m_maxChannelChangeStartTime)
			{
				m_nowChannelChangeStartTime = 0f;
				m_nowChannelChangeStartCount++;
				EodChatServerManager.Get.SetCompleteSelectPlayerCharacter();
			}
		}
	}

	private void UpdataChannelNumber()
	{
		checkChannelNumberAsciiCode = true;
		if (strEnterChannelNumber != inputChannelNumber.value)
		{
			strEnterChannelNumber = inputChannelNumber.value;
		}
	}

	public void Initialize()
	{
		InitializeText();
		checkChannelNumberAsciiCode = true;
		m_checkChannelChangeStart = false;
		m_nowChannelChangeStartTime = 0f;
		m_maxChannelChangeStartTime = 3f;
		m_nowChannelChangeStartCount = 0;
		// -1 means no channel chosen yet; OnClickChannelChangeOk sets the real number before any
		// join is sent.
		m_selectChannelNumber = -1;
		inputChannelNumber.value = string.Empty;
	}

	private void InitializeText()
	{
		m_labelMainTitle.text = string.Empty;
		m_labelChangeChannelDesc.text = string.Empty;
		m_labelChannelNumberDesc.text = string.Empty;
		m_labelBtnChangeChannelCancel.text = string.Empty;
		m_labelBtnChangeChannelOk.text = string.Empty;
		// Labels are blanked first, then filled from the text table in the current language; the
		// two description labels are filled later by their own setters.
		m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21205);
		m_labelBtnChangeChannelCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
		m_labelBtnChangeChannelOk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21206);
	}

	public bool CheckChannelNumberInputString(string str)
	{
		if (textNumberAsset == null)
		{
			string path = "CheckData/NumberCheckText";
			// The asset is loaded on first use and cached in the field for later checks.
			textNumberAsset = Resources.Load(path) as TextAsset;
		}
		// Each character of the input must appear somewhere in the loaded text. The loop runs zero
		// times for an empty string and returns true, which is why OnClickChannelChangeOk checks
		// for empty separately.
		string text = textNumberAsset.text;
		foreach (char value in str.ToCharArray())
		{
			if (!text.Contains(value))
			{
				return false;
			}
		}
		return true;
	}

	public void SetEodUIChannelChangePopup()
	{
		// Resets fields and labels first, so reopening the popup clears any earlier input and
		// retry state.
		Initialize();
		SetChattingServerChannelInfo();
		SetSetChattingServerNumberDescription();
	}

	public void SetChattingServerChannelInfo()
	{
		// Calling PlayForward and then ResetToBeginning restarts the scale tween from its start
		// value each time the info is refreshed.
		m_labelChangeChannelDesc.gameObject.GetComponent<TweenScale>().PlayForward();
		m_labelChangeChannelDesc.gameObject.GetComponent<TweenScale>().ResetToBeginning();
		m_labelChangeChannelDesc.text = string.Empty;
		m_labelChangeChannelDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(188), EodChatServerManager.Get.m_nowConnecktingChannel);
	}

	public void SetSetChattingServerNumberDescription()
	{
		m_labelChannelNumberDesc.text = string.Empty;
		int chatServerChannelStartNumber = EodChatServerManager.Get.GetChatServerChannelStartNumber();
		int chatServerChannelEndNumber = EodChatServerManager.Get.GetChatServerChannelEndNumber();
		// The server's first and last channel numbers fill the two placeholders of the text entry.
		m_labelChannelNumberDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(189), chatServerChannelStartNumber, chatServerChannelEndNumber);
	}

	public void SetChannelChangeSelectPlayerCharacter()
	{
		// If no info exists for the selected character ID, nothing is built and no join command is
		// sent.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			CharacterItemData characterItemData = new CharacterItemData();
			characterItemData.CharacterGeneralTypeCode = characterInfo.GeneralTypeCode;
			characterItemData.m_nLevel = (int)characterInfo.Level;
			characterItemData.m_nGuardianLevel = (int)characterInfo.GuardianLevel;
			foreach (ItemInfo item in characterInfo.ItemRack)
			{
				// Only equipped items go into the payload; avatars below get the same filter.
				if (!item.IsEquipCheck)
				{
					continue;
				}
				CharacterDataInfo characterDataInfo = new CharacterDataInfo();
				characterDataInfo.GeneralTypeCode = (int)item.GeneralTypeCode;
				characterDataInfo.EquipType = item.EquipType;
				characterDataInfo.ItemGrade = item.ItemGrade;
				characterDataInfo.IsEquipCheck = item.IsEquipCheck;
				characterItemData.ItemRack.Add(characterDataInfo);
			}
			foreach (AvatarInfo avatarInfo in characterInfo.AvatarRack)
			{
				if (avatarInfo.IsEquipCheck)
				{
					CharacterDataInfo characterDataInfo2 = new CharacterDataInfo();
					characterDataInfo2.GeneralTypeCode = avatarInfo.GeneralTypeCode;
					characterDataInfo2.EquipType = avatarInfo.EquipType;
					// Avatars carry no grade of their own here, so every avatar entry is sent as
					// Normal.
					characterDataInfo2.ItemGrade = Item.eGrade.Normal;
					characterDataInfo2.IsEquipCheck = avatarInfo.IsEquipCheck;
					characterItemData.AvatarRack.Add(characterDataInfo2);
				}
			}
			byte[] messageBody = EodNetworkManager.Get.Serialize(characterItemData);
			EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
			// Coordinates are sent as ints scaled by 100 and truncated toward zero, e.g. x 12.345
			// becomes 1234 and -0.019 becomes -1.
			int num = (int)(myEntity.Position.x * 100f);
			int positionY = (int)(myEntity.Position.y * 100f);
			int positionZ = (int)(myEntity.Position.z * 100f);
			// Joins m_selectChannelNumber, so this must run after OnClickChannelChangeOk has set
			// it; before that it is still -1.
			EodChatServerManager.Get.CmdUJoinChannel(m_selectChannelNumber, EodDataManager.Get.Nickname, messageBody, num, positionY, positionZ, EodDataManager.Get.m_GuildName);
		}
	}

	public bool CheckNowChannelState()
	{
		bool result = false;
		// int.Parse throws on text it cannot read, such as a number too large for int;
		// OnClickChannelChangeOk only reaches this after the character and empty checks.
		int num = int.Parse(strEnterChannelNumber);
		if (EodChatServerManager.Get.m_nowConnecktingChannel == num)
		{
			result = true;
		}
		return result;
	}

	public bool CheckOverChannelRange()
	{
		bool result = false;
		int num = int.Parse(strEnterChannelNumber);
		int chatServerChannelStartNumber = EodChatServerManager.Get.GetChatServerChannelStartNumber();
		int chatServerChannelEndNumber = EodChatServerManager.Get.GetChatServerChannelEndNumber();
		// The range is inclusive and the method returns true when the number is inside it: with
		// start 1 and end 10, both 1 and 10 pass and 11 fails.
		if (num >= chatServerChannelStartNumber && num <= chatServerChannelEndNumber)
		{
			result = true;
		}
		return result;
	}

	private IEnumerator StartCroutineChannelLeave()
	{
		// The half-second delay comes before entities are removed and the first join attempt is
		// sent.
		yield return new WaitForSeconds(0.5f);
		EodSpeechBubbleManager.Get.RemoveAllSpeechBubble();
		EodSceneManager.Get.CurrentScene.ChannelChangeRemoveLobbyEntitys();
		m_checkChannelChangeStart = true;
		EodChatServerManager.Get.SetCompleteSelectPlayerCharacter();
		// Yields once per frame until EodChatServerManager clears m_checkChannelChangeJoin; Update
		// keeps re-sending in the meantime.
		while (EodChatServerManager.Get.m_checkChannelChangeJoin)
		{
			yield return false;
		}
		// The retry state is cleared before the labels are refreshed, so Update stops re-sending
		// from this frame on.
		m_checkChannelChangeStart = false;
		m_nowChannelChangeStartCount = 0;
		m_mainParent.SetNowEntranceChannelDescription();
		SetChattingServerChannelInfo();
		yield return true;
	}

	public void OnClose()
	{
	}

	public void OnClickChannelChangeOk()
	{
		// Taps made with more than one finger on the screen are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
		checkChannelNumberAsciiCode = CheckChannelNumberInputString(strEnterChannelNumber);
		if (checkChannelNumberAsciiCode)
		{
			// An empty field passes the character check, so it needs its own message here.
			if (strEnterChannelNumber == string.Empty)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(183));
				return;
			}
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(184));
			return;
		}
		if (checkChannelNumberAsciiCode)
		{
			if (CheckNowChannelState())
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(185));
			}
			else if (!CheckOverChannelRange())
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(186));
			}
			else
			{
				// The manager's channel and join flag are set before the leave command and the
				// coroutine start. The coroutine's wait loop relies on that flag already being
				// true.
				inputChannelNumber.value = string.Empty;
				EodUIManager.Get.CreateWaitingUI(true, true, true);
				m_selectChannelNumber = int.Parse(strEnterChannelNumber);
				EodChatServerManager.Get.m_nowConnecktingChannel = m_selectChannelNumber;
				EodChatServerManager.Get.m_checkChannelChangeJoin = true;
				EodChatServerManager.Get.CmdULeaveChannel();
				// The coroutine is started by its name string, so renaming
				// StartCroutineChannelLeave without updating this string stops the change
				// sequence.
				StartCoroutine("StartCroutineChannelLeave");
				EodChatServerManager.Get.m_checkChannelLeave = false;
			}
		}
	}

	public void OnClickChannelChangeCancel()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		// Cancel only asks the parent to hide the popup; fields stay as they are until the next
		// SetEodUIChannelChangePopup.
		m_mainParent.ActiveChannelChagePopup(false);
	}
}
