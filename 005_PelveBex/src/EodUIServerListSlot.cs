/*
 * One row of the server list. SetCdnServerListSlot copies a CDN server entry into the row: it
 * shows or hides the whole row, swaps the connect and inspection buttons, sets the localized name
 * and marks the last login server. The popup later feeds state replies into SetConnectedUserState
 * and SetServerOpenStateIcon. OnClickServerConnect refuses a server whose last reported state is
 * Fail; otherwise it points the network layer at the server URL, runs the intro login callback and
 * records the server GTC.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIServerListSlot : MonoBehaviour
{
	public EodUIServerListPopup m_mainParent;

	public GameObject lastLoginServerIcon;
	public GameObject buttonConnect;
	public GameObject buttonInspection;

    public GameObject m_hotIcon;
    public GameObject m_newIcon;

	public GameObject m_spriteSelectIcon;
	public UISprite m_striteBaseBack;

	public UILabel labelServerName;
	public UILabel m_labelConnectedUserState;

	public ServerListData m_serverDataTable = null;
	public CServerListData m_pServerListData = null;

	public string m_strServerName;

	/// <summary>
	/// Awake sets these to 2000 users and the Free state, so a row that has no state reply yet can
	/// connect as Free.
	/// </summary>
	public int m_connectedUsercount;
	public int m_SeverStateCode;

	void Awake()
	{
		m_connectedUsercount = 2000;
		m_SeverStateCode = (int)eServerStateCodeType.eSSCT_Free;
        NGUITools.SetActive(m_hotIcon, false);
        NGUITools.SetActive(m_newIcon, false);
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
	}

	void InitializeText()
	{
		labelServerName.text = string.Empty;
		m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateFree);
	}

	public void SetServerListSlot(EodUIServerListPopup pParent, ServerListData pServerDataTable, bool isLastLoginServer)
	{
		m_mainParent = pParent;
		m_serverDataTable = pServerDataTable;
		
		if (pServerDataTable != null)
		{
			SetServerState();
			SetServerName();
			SetLastLoginServer(isLastLoginServer);
		}
	}

	public void SetCdnServerListSlot(EodUIServerListPopup pParent, CServerListData pServerListData, bool isLastLoginServer)
	{
		m_mainParent = pParent;
		m_pServerListData = pServerListData;

		if (pServerListData != null)
		{
			SetServerState();
			SetServerName();
			SetLastLoginServer(isLastLoginServer);
		}
	}

	void SetBaseBackColor()
	{
		switch (m_pServerListData.ServerType)
		{
			case eDataDownLoadAddressType.Publish_Onestore: m_striteBaseBack.color = new Color(1.0f, 0.62f, 0.22f, 1.0f); break;
			case eDataDownLoadAddressType.Publish_Google: m_striteBaseBack.color = new Color(0.23f, 0.6f, 1.0f, 1.0f); break;
			case eDataDownLoadAddressType.Publish_IOS: m_striteBaseBack.color = new Color(0.329f, 0.286f, 0.247f, 1.0f); break;
			default: m_striteBaseBack.color = new Color(0.329f, 0.286f, 0.247f, 1.0f); break;
		}
	}

	void SetServerState()
	{
		// Hiding a row deactivates its own GameObject, but the row stays in the popup's slot list.
		gameObject.SetActive(m_pServerListData.ServerShow);
		// The connect and inspection buttons exclude each other: exactly one is active.
		buttonConnect.SetActive(!m_pServerListData.Inspection);
		buttonInspection.SetActive(m_pServerListData.Inspection);
	}

	void SetServerName()
	{
		// The popup matches state replies against this localized name.
		m_strServerName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_pServerListData.TextName);
		labelServerName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_pServerListData.TextName);
	}

	void SetLastLoginServer(bool isLastLoginServer)
	{
		lastLoginServerIcon.SetActive(isLastLoginServer);
		m_spriteSelectIcon.SetActive(isLastLoginServer);
	}

	/// <summary>
	/// The user count is stored but not shown; the label depends only on the state code.
	/// </summary>
	public void SetConnectedUserState(int nUserCount, int nStateCode)
	{
		m_connectedUsercount = nUserCount;
		m_SeverStateCode = nStateCode;

		// Check and Fail both show the Check text, and any unknown code shows the Free text; a
		// Fail code therefore displays Check but still blocks connecting.
		switch (m_SeverStateCode)
		{
			case (int)eServerStateCodeType.eSSCT_Free: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateFree); break;
			case (int)eServerStateCodeType.eSSCT_Slow: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateSlow); break;
			case (int)eServerStateCodeType.eSSCT_Busy: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateBusy); break;
			case (int)eServerStateCodeType.eSSCT_Check: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateCheck); break;
			case (int)eServerStateCodeType.eSSCT_Fail: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateCheck); break;
			default: m_labelConnectedUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextRefineryType.ChannelSelect_ChannelStateFree); break;
		}
	}

    public void SetServerOpenStateIcon(string strOpenState)
    {
        // Both icons are cleared first so at most one shows. The match is exact and
        // case-sensitive, and any other value, null included, leaves both hidden.
        NGUITools.SetActive(m_hotIcon, false);
        NGUITools.SetActive(m_newIcon, false);

        if (strOpenState == "HOT")
        {
            NGUITools.SetActive(m_hotIcon, true);
        }
        else if (strOpenState == "NEW")
        {
            NGUITools.SetActive(m_newIcon, true);
        }
    }

    public void OnClickServerConnect()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Only the Fail state blocks the connection; Check, Busy and unknown codes all take the
        // connect path.
        switch (m_SeverStateCode)
        {
            case (int)eServerStateCodeType.eSSCT_Fail:
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(419), null, null, null);
                break;
            default:
                // The address is set before onLogin runs, and the GTC is stored after it returns,
                // so anything onLogin reads synchronously from m_LoginServerGTC still holds the
                // previous choice.
                EodNetworkManager.Get.SetServerAddressAuthentication(m_pServerListData.ServerUrl);

                EodUIIntro pIntro = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;
                if (pIntro != null && pIntro.onLogin != null)
                {
                    pIntro.onLogin();
                }

                // ServerListSelect
                EodDataManager.Get.m_LoginServerGTC = m_pServerListData.ServerGtc;
                break;
        }
    }

	public void OnClickInspection()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}
}
