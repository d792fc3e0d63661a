/*
 * Builds the server selection list on the intro screen from the CDN server list, with one slot per
 * entry, and marks the server saved as the last login. After building, it sends the slot names to
 * the chat server as a state query. Each ServerState in the reply is matched to a slot by name to
 * update that slot's load label and open-state icon. OnClickRefresh asks the CDN manager to reload
 * the list, and SetServerListRefresh either rebuilds the slots or shows an error dialog, then
 * removes the waiting UI in both cases.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIServerListPopup : MonoBehaviour 
{
	public EodUIIntro			m_mainParent;				

	public UITable				m_serverListUITable;
	public UILabel				m_labelMainTitle;
	public UILabel				m_labelServerSelectDesc;

	public List<ServerListData> m_serverListDataTable;
	public List<CServerListData> m_pCdnServerListData;

	public List<EodUIServerListSlot> m_serverList = new List<EodUIServerListSlot>();

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetServerListRefresh(bool bSuccess = true)
	{
		if (bSuccess)
		{
			CreateSetServerListSlot();
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(411), null, null, null);
		}

		EodUIManager.Get.RemoveWaitingUI();
	}

	public void Initialize()
	{
		InitializeText();

		// Both tables are reloaded on every call, but the slots are built only from the CDN list.
		m_serverListDataTable = EodGameDatascriptManager.Get.ServerListDataTable.List;
		m_pCdnServerListData = EodCdnDownManager.Get.Get_ServerListDataTable();
	}

	void InitializeText()
	{
		m_labelMainTitle.text = string.Empty;
		m_labelServerSelectDesc.text = string.Empty;

		m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21455);
		m_labelServerSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(405);
	}

	public void SetServerListPopup(EodUIIntro pParent)
	{
		Initialize();

		m_mainParent = pParent;

		// Slots built earlier are kept as they are; only a refresh rebuilds them.
		if (m_serverList.Count > 0)
		{
			return;
		}

		CreateSetServerListSlot();
	}

	public void SetServerConcurrentConnectedUserCount(WelraRel.RP_SC_SERVER_STATE pRp)
	{
		foreach (WelraRel.ServerState data in pRp.mList)
		{
			SetConcurrentConnectedUserCount(data);
		}
	}

	public void SetConcurrentConnectedUserCount(WelraRel.ServerState pServerData)
	{
		foreach (var slot in m_serverList)
		{
			// Only the first slot with a matching name is updated, and a reply whose name matches
			// no slot is ignored.
			if (pServerData.m_server_name == slot.m_strServerName)
			{
				slot.SetConnectedUserState(pServerData.m_user_num, pServerData.m_TagNStateType);
				slot.SetServerOpenStateIcon(pServerData.m_server_open);
				break;
			}
		}
	}

	public void CreateSetServerListSlot()
	{
		foreach (var slot in m_serverList)
		{
			// DestroyImmediate removes the old rows at once, so they are no longer table children
			// when the new rows are added and repositioned.
			Object.DestroyImmediate(slot.gameObject);
		}

		m_serverList.Clear();

		GameObject mCreateSlot1 = EodUIManager.Get.CreateSubUI("ServerListSlot");
		if (mCreateSlot1 == null)
			return;

		int lastLoginServer = EodRegistManager.Get.LoadReg_Int(EodRegistManager.ERegID.eLastLoginServer);
		// Find returns null when no entry has the saved GTC, and then no slot is marked as last
		// login.
		CServerListData mLastLoginServer = m_pCdnServerListData.Find(target => target.ServerGtc == lastLoginServer);

		for (int i = 0; i < m_pCdnServerListData.Count; i++)
		{
			GameObject newSlot;

			newSlot = NGUITools.AddChild(m_serverListUITable.gameObject, mCreateSlot1);
			EodUIServerListSlot serverListSlot = newSlot.GetComponent<EodUIServerListSlot>();
			serverListSlot.SetCdnServerListSlot(this, m_pCdnServerListData[i], mLastLoginServer == m_pCdnServerListData[i]);
			serverListSlot.transform.localPosition = Vector3.zero;
			serverListSlot.transform.localRotation = Quaternion.identity;
			serverListSlot.transform.localScale = Vector3.one;

			m_serverList.Add(serverListSlot);

			ServerListData mServerData = EodGameDatascriptManager.Get.ServerListDataTable.GetData(m_pCdnServerListData[i].ServerGtc);
			if (mServerData != null)
			{
				// Names take the form serverNumber.prefabName, so the Alphabetic sort below orders
				// rows by server number as text; for example "10." sorts before "2.". Rows with no
				// table data keep their default name.
				serverListSlot.gameObject.name = string.Format("{0}.{1}", mServerData.serverNumber, mCreateSlot1.name);
			}
		}

		m_serverListUITable.sorting = UITable.Sorting.Alphabetic;
		m_serverListUITable.repositionNow = true;
		// The state query is sent only when at least one slot exists.
		if (m_serverList.Count > 0)
		{
			List<string> serverName = new List<string>();
			foreach (var slot in m_serverList)
			{
				serverName.Add(slot.m_strServerName);
			}

			EodChatServerManager.Get.CmdServerState(serverName);
		}
	}

	public void OnClickClose()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
	}

	public void OnClickRefresh()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		EodCdnDownManager.Get.SetServerListRefresh();
	}
}
