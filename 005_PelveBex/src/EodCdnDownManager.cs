/*
 * Downloads three semicolon-separated text tables from the CDN (a config with version and
 * server-check state, an information table and a server list) and parses them into typed rows. It
 * reacts to the config by blocking limited or outdated clients or by showing a maintenance notice
 * whose OK ends the process. Public *DownLoadProcess methods run a first load, and private reload
 * methods rerun the same coroutines, which Update starts every 30 seconds while the matching
 * ReLoad*Start flag is set. Each parse fills and then clears the shared m_Key dictionary within
 * one frame, so parses never overlap.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public sealed class EodCdnDownManager : MonoBehaviour
{
	public static class GameObjectName
	{
		public  const string Owner = "CdnDownManager";
	}

	public static EodCdnDownManager Get
	{
		get { return EodGameManager.Get.CdnDownManager; }
	}

    /// <summary>
    /// Row strings from the current parse, numbered from 0 in file order; null outside a parse.
    /// </summary>
    private Dictionary<int, string> m_Key;
    private int m_ReadIndex = 0;

	[SerializeField]
	private string m_strDownLoadHttp = "http://unity3d.com";
	public string CdnAddress = "http://cdn.game.example";
	/// <summary>
	/// Indexed by the integer value of DataDownLoadAddressType, so it needs an entry for each
	/// value. Each entry is joined directly to the file name, with nothing between them.
	/// </summary>
	public string[] CdnDownLoadPath;

	/// <summary>
	/// The config and server-list names are overwritten for the current address type before each
	/// download; the information name is used as set.
	/// </summary>
	public string m_strConfigFileName = "OneStore_CdnConfigFile.txt";
	public string m_strInfomationFileName = "InfomationData.txt";
	public string m_strServerListFileName = "OneStore_ServerListData.txt";

	private List<CCdnFileLoader>			m_lst_CdnFileData = new List<CCdnFileLoader>( );	
	private List<CInfomationData>			m_lstInfomationData = new List<CInfomationData>( );
	private List<CServerListData>			m_lstServerListData = new List<CServerListData>( );

	private int m_nLastServerIndex = 0;
	/// <summary>
	/// When true, Update reloads only the information table, and every loaded server row is forced
	/// visible and not under inspection.
	/// </summary>
	public bool m_bCdnCheckIgnore = false;

	[HideInInspector]
	public List<string>  m_lstLimitVer = new List<string>();
	[HideInInspector]
	public string m_strNowVersion = string.Empty;

	/// <summary>
	/// These flags choose between first-load handling and reload handling when each coroutine
	/// finishes.
	/// </summary>
	private bool 	m_bFirstLoad = true;
	private bool	m_bCdnConfigDownLoaded = false;
	private bool	m_bInfomationDownLoaded = false;
	private bool	m_bServerListDownLoaded = false;

	private bool	m_bInfomationFirstLoad = true;
	private bool	m_bServerListFirstLoad = true;

	private bool	m_bCndDownLoadStart = false;
	private bool	m_bInfomationDownLoadStart = false;
	private bool	m_bServerListDownLoadStart = false;

	/// <summary>
	/// Failed first-load counts; the fifth failure shows the fatal error dialog.
	/// </summary>
	private int		m_nDcnDownCount = 0;
	private int		m_nInfomationDownCount = 0;
	private int		m_nServerListDownCount = 0;

	/// <summary>
	/// Refresh is in flight / refresh was requested less than m_fServerListRefreshCheckTime seconds
	/// ago.
	/// </summary>
	private bool	m_bServerListRefreshUse = false;
	private bool	m_bServerListRefreshTimeCheck = false;
	private float	m_fServerListRefreshTick = 0.0f;
	private float	m_fServerListRefreshCheckTime;

	/// <summary>
	/// Per-table reload timers compared against m_fReLoadCheckTime (30 s).
	/// </summary>
	private float 	m_fLoadCheckTick = 0.0f;
	private float	m_fInfomationLoadCheckTick = 0.0f;
	private float	m_fServerListLoadCheckTick = 0.0f;
	private float	m_fReLoadCheckTime = 30.0f;

	private bool	m_bReLoadCdnStart = false;
	private bool	m_bReLoadInfoamtionStart = false;
	private bool	m_bReLoadServerListStart = false;



	public bool CdnCheckIgnore
	{
		get {return m_bCdnCheckIgnore;}
		set {m_bCdnCheckIgnore = value;}
	}

	public bool CdnConfigDownLoaded
	{
		get {return m_bCdnConfigDownLoaded;}
		set {m_bCdnConfigDownLoaded = value;}
	}

	public bool InfomationDownLoaded
	{
		get {return m_bInfomationDownLoaded;}
		set {m_bInfomationDownLoaded = value;}
	}
	
	public bool ServerListDownLoaded
	{
		get {return m_bServerListDownLoaded;}
		set {m_bServerListDownLoaded = value;}
	}

	public bool CndDownLoadStart
	{
		get {return m_bCndDownLoadStart;}
		set {m_bCndDownLoadStart = value;}
	}

	public bool InfomationDownLoadStart
	{
		get {return m_bInfomationDownLoadStart;}
		set {m_bInfomationDownLoadStart = value;}
	}

	public bool ServerListDownLoadStart
	{
		get {return m_bServerListDownLoadStart;}
		set {m_bServerListDownLoadStart = value;}
	}

	public bool ReLoadCdnStart
	{
		get {return m_bReLoadCdnStart;}
		set {m_bReLoadCdnStart = value;}
	}

	public bool ReLoadInfomationStart
	{
		get {return m_bReLoadInfoamtionStart;}
		set {m_bReLoadInfoamtionStart = value;}
	}
	
	public bool ReLoadServerListStart
	{
		get {return m_bReLoadServerListStart;}
		set {m_bReLoadServerListStart = value;}
	}
	
	public int LastServerIndex
	{
		get {return m_nLastServerIndex;}
		set {m_nLastServerIndex = value;}
	}


	public void Initialize()
	{

	}


	#region Mono

	private void Awake()
	{

	}

	private void Start()
	{

	}

	/// <summary>
	/// Ignored while a refresh is pending or within 3 seconds of the previous request. The result
	/// is reported to the Intro server-list popup when StartLoadCDNServerList finishes.
	/// </summary>
	public void SetServerListRefresh()
	{
		if(m_bServerListRefreshUse || m_bServerListRefreshTimeCheck){
			return;
		}

		EodUIManager.Get.CreateWaitingUI(true,true,true);
        
        m_bServerListRefreshUse = true;
		m_bServerListRefreshTimeCheck = true;
		m_fServerListRefreshTick = 0.0f;
		m_fServerListRefreshCheckTime = 3.0f;
		CDN_ReLoadServerListProcess();
	}


	/// <summary>
	/// First-load entry points; the coroutine results set the *DownLoaded flags or the failure
	/// handling.
	/// </summary>
	public void CDN_FileConfigDownLoadProcess()
	{
		m_bFirstLoad = true;
		StartCoroutine(StartLoadCDNConfigFile());
	}

	public void CDN_FileInfomationDownLoadProcess()
	{
		m_bInfomationFirstLoad = true;
		StartCoroutine(StartLoadCDNInfomation());
	}

	public void CDN_FileServerListDownLoadProcess()
	{
		m_bServerListFirstLoad = true;
		StartCoroutine(StartLoadCDNServerList());
	}


	/// <summary>
	/// Reload variants, started from Update, which make the coroutines use the in-play checks.
	/// </summary>
	private void CDN_ReLoadProcess()
	{
		m_bFirstLoad = false;
		StartCoroutine(StartLoadCDNConfigFile());
	}

	private void CDN_ReLoadInfomationProcess()
	{
		m_bInfomationFirstLoad = false;
		StartCoroutine(StartLoadCDNInfomation());
	}


	public void CDN_ReLoadServerListProcess()
	{
		m_bServerListFirstLoad = false;
		StartCoroutine(StartLoadCDNServerList());
	}

	#endregion

	/// <summary>
	/// Address types not listed keep the previous file name.
	/// </summary>
	private void GetCdnDowFileName()
	{
		switch(EodGameManager.Get.DataDownLoadAddressType)
		{
		case eDataDownLoadAddressType.Development :
			m_strConfigFileName = "DEV_CdnConfigFile.txt";
			break;
		case eDataDownLoadAddressType.QA :
			m_strConfigFileName = "QA_CdnConfigFile.txt";
			break;
		case eDataDownLoadAddressType.Publish_Onestore :
			m_strConfigFileName = "OneStore_CdnConfigFile.txt";
			break;
		case eDataDownLoadAddressType.Publish_Google :
			m_strConfigFileName = "GoogleStore_CdnConfigFile.txt";
			break;
		case eDataDownLoadAddressType.Publish_IOS :
			m_strConfigFileName = "AppStore_CdnConfigFile.txt";		
			break;
		}
	}

	private void GetServerListDowFileName()
	{
		switch(EodGameManager.Get.DataDownLoadAddressType)
		{
		case eDataDownLoadAddressType.Development :
			m_strServerListFileName = "DEV_ServerListData.txt";
			break;
		case eDataDownLoadAddressType.QA :
			m_strServerListFileName = "QA_ServerListData.txt";
			break;
		case eDataDownLoadAddressType.Publish_Onestore :
			m_strServerListFileName = "OneStore_ServerListData.txt";
			break;
		case eDataDownLoadAddressType.Publish_Google :
			m_strServerListFileName = "GoogleStore_ServerListData.txt";
			break;
		case eDataDownLoadAddressType.Publish_IOS :
			m_strServerListFileName = "AppStore_ServerListData.txt";		
			break;
		}
	}
	
	#region Core

	/// <summary>
	/// Polls the request once per frame and retries it once on error. On success it parses the
	/// table, refreshes the limit-version list, runs the first-load or in-play checks on row 0,
	/// then empties the table.
	/// </summary>
	private IEnumerator StartLoadCDNConfigFile()
	{
		GetCdnDowFileName();

		string strUrlDownFilePath = CdnAddress + "/" + CdnDownLoadPath[(int)EodGameManager.Get.DataDownLoadAddressType] + m_strConfigFileName;
		WWW www = new WWW(strUrlDownFilePath);

		while (!www.isDone)
		{
			yield return 0;
		}
		if(www.error != null){
			www.Dispose();
			www = null;

			www = new WWW(strUrlDownFilePath);
			while (!www.isDone)
			{
				yield return 0;
			}
		}

		if(www.error == null){

			// Load_CdnData appends without clearing, so the InitCdnFileTable call after the checks
			// keeps row 0 equal to the newest download.
			Load_CdnData(www.bytes);
			
			www.Dispose();
			www = null;

			if(m_bFirstLoad)
			{
				m_bFirstLoad = false;
				
				CCdnFileLoader pCdnData = Get_CdnFileTable(0);
				CheckLimitVersion(pCdnData);
				CheckCdnState(pCdnData);

				InitCdnFileTable();
			}
			else
			{
				CCdnFileLoader pCdnData = Get_CdnFileTable(0);
				CheckLimitVersion(pCdnData);
				CheckReLoadCdnState(pCdnData);

				InitCdnFileTable();
			}

		}
		else
		{
			if(m_bFirstLoad)
			{
				m_nDcnDownCount++;
				// Clearing the start flag lets the caller start another attempt; on the fifth
				// failure the error dialog's OK ends the process.
				if(m_nDcnDownCount < 5){
					CndDownLoadStart = false;
				}else{
					string strMessage02 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76002);
					EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, strMessage02, OnMsgCdnError);
				}
			}
			else
			{
				// Preloads the timer so the next reload comes sooner: 30 - 20 = 10 seconds later
				// instead of 30.
				m_fLoadCheckTick = 20.0f;
			}
		}
	}

	/// <summary>
	/// Same download, retry and failure handling as the config coroutine, but the file name is not
	/// switched by address type and the data is only stored.
	/// </summary>
	private IEnumerator StartLoadCDNInfomation()
	{
		string strUrlDownFilePath = CdnAddress + "/" + CdnDownLoadPath[(int)EodGameManager.Get.DataDownLoadAddressType] + m_strInfomationFileName;

		WWW www = new WWW(strUrlDownFilePath);

		while (!www.isDone)
		{
			yield return 0;
		}
		if(www.error != null){
			www.Dispose();
			www = null;

			www = new WWW(strUrlDownFilePath);
			while (!www.isDone)
			{
				yield return 0;
			}
		}

		if(www.error == null){

			Load_InfomationData(www.bytes);
			
			www.Dispose();
			www = null;

			if(m_bInfomationFirstLoad)
			{
				m_bInfomationFirstLoad = false;
				InfomationDownLoaded = true;
				
				CInfomationData pInfomationData = Get_InfomationDataTable(0);

			}
			else
			{
				CInfomationData pInfomationData = Get_InfomationDataTable(0);
			}

		}
		else
		{
			if(m_bInfomationFirstLoad)
			{
				m_nInfomationDownCount++;
				if(m_nInfomationDownCount < 5){
					InfomationDownLoadStart = false;
				}else{
					string strMessage02 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76002);
					EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, strMessage02, OnMsgCdnError);
				}
			}
			else
			{
				m_fInfomationLoadCheckTick = 20.0f;
			}
		}
		
	}

	/// <summary>
	/// Like the other coroutines, and on a reload it also reports success or failure of a pending
	/// manual refresh to the Intro popup.
	/// </summary>
	private IEnumerator StartLoadCDNServerList()
	{
		GetServerListDowFileName();

		string strUrlDownFilePath = CdnAddress + "/" + CdnDownLoadPath[(int)EodGameManager.Get.DataDownLoadAddressType] + m_strServerListFileName;
		WWW www = new WWW(strUrlDownFilePath);		

		while (!www.isDone)
		{
			yield return 0;
		}
		if(www.error != null){
			www.Dispose();
			www = null;
			
			www = new WWW(strUrlDownFilePath);
			while (!www.isDone)
			{
				yield return 0;
			}
		}
		
		if(www.error == null){
			
			Load_ServerListData(www.bytes);
			
			www.Dispose();
			www = null;
			
			if(m_bServerListFirstLoad)
			{
				m_bServerListFirstLoad = false;
				ServerListDownLoaded = true;

				
				List<CServerListData> lstServerListData = Get_ServerListDataTable();

			}
			else
			{
				// Only a refresh started by SetServerListRefresh is reported; timer-driven reloads
				// update the table silently.
				if(m_bServerListRefreshUse){
					m_bServerListRefreshUse = false;

					EodUIIntro pUiIntro = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;
					if(pUiIntro != null && pUiIntro.GetServerListPopup() != null)
					{
						pUiIntro.GetServerListPopup().SetServerListRefresh(true);
					}
				}

			}

		}
		else
		{
			if(m_bServerListFirstLoad)
			{
				m_bServerListFirstLoad = false;

				m_nServerListDownCount++;
				if(m_nServerListDownCount < 5){
					ServerListDownLoadStart = false;
				}else{
					string strMessage02 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76002);
					EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, strMessage02, OnMsgCdnError);
				}
			}
			else
			{
				m_fServerListLoadCheckTick = 20.0f;
				if(m_bServerListRefreshUse){
					m_bServerListRefreshUse = false;
					
					EodUIIntro pUiIntro = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;					
					if(pUiIntro != null && pUiIntro.GetServerListPopup() != null)
					{
						pUiIntro.GetServerListPopup().SetServerListRefresh(false);
					}
				}
			}
		}
		
	}

	#endregion

	/// <summary>
	/// Splits on commas and newlines and drops empty pieces, e.g. "1.20.600,1.20.610\n" gives two
	/// entries. An empty value leaves the list empty.
	/// </summary>
	private void CheckLimitVersion(CCdnFileLoader pCdnData)
	{	

		m_lstLimitVer.Clear();

		string strValue = pCdnData.LimitVerList;
		if(strValue.Length <= 0){
			return;
		}

		string[] strLimitVer = strValue.Split(new char[]{',' , '\n'});
		if(strLimitVer.Length > 0)
		{
			foreach(string strUnit in strLimitVer)
			{
				if(strUnit.Length > 0)
				{
					m_lstLimitVer.Add(strUnit);
				}
			}
		}
	}

	/// <summary>
	/// Exact string match against the hard-coded client version.
	/// </summary>
	private bool IsLimitVersion(string strNowVersion)
	{
		bool bResult = false;

		foreach(string strVersion in m_lstLimitVer)
		{
			if(strNowVersion == strVersion)
			{
				bResult = true;
				break;
			}
		}

		return bResult;
	}

	private void GetNewClientDownHttp(CCdnFileLoader pCdnData)
	{
		m_strDownLoadHttp = pCdnData.StoreAddress;
	}

	/// <summary>
	/// A listed version shows a dialog that ends the process. Otherwise the config version is
	/// compared with 1.20.664: 2.0.0 or 1.21.0 open the new-client prompt and stop, while 1.20.700
	/// or 1.19.0 fall through to the server state. Complete marks the config downloaded;
	/// Maintenance and Approve show a notice; other states set nothing.
	/// </summary>
	private void CheckCdnState(CCdnFileLoader pCdnData)
	{
		
		m_strNowVersion = 1.ToString() + "." + 20.ToString() + "." + 664.ToString();
		if(IsLimitVersion(m_strNowVersion) == true)
		{
			string strMsgConvert = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76009);
			EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK,strMsgConvert,OnLimitClientOk);
		}
		else
		{
			if(pCdnData.VerMain == 1
			   && pCdnData.VerMid == 20
			   && pCdnData.VerLow == 664 )
			{
			}
			else
			{
				bool bError = false;
				if(pCdnData.VerMain > 1)
				{
					bError = true;
				}
				
				if(pCdnData.VerMain == 1 && pCdnData.VerMid > 20)
				{
					bError = true;
				}
				
				if(bError == true)
				{
					GetNewClientDownHttp(pCdnData);
					SetMaketClientDown();
					return;
				}
			}


			switch((ServerCheckState)pCdnData.ServerCheckState)
			{
			case ServerCheckState.Complete :
				CdnConfigDownLoaded = true;
				break;
			case ServerCheckState.Maintenance :
				{
					string strCheck01 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76005);
					string strCheckTime = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76007),pCdnData.CheckTimeStarttHour,pCdnData.CheckTimeStartMinitue,pCdnData.CheckTimeEndHour,pCdnData.CheckTimeEndMinitue);
					string strOutputMsg = strCheck01 + "\n\n" + strCheckTime;
					// A message from the CDN replaces the default heading. The literal text '/n',
					// quotes included, becomes a real line break.
					if(pCdnData.Msg != string.Empty)
					{
						string strCheckMsg = pCdnData.Msg;
						strCheckMsg = strCheckMsg.Replace("'/n'", "\n");
						strOutputMsg = strCheckMsg + "\n\n" + strCheckTime;
					}
					SetServerTesting(strOutputMsg);
				}
				break;
			case ServerCheckState.Approve :
				{
					string strCheck02 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76006);
					string strCheckTime = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76007),pCdnData.CheckTimeStarttHour,pCdnData.CheckTimeStartMinitue,pCdnData.CheckTimeEndHour,pCdnData.CheckTimeEndMinitue);
					string strOutputMsg = strCheck02 + "\n\n" + strCheckTime;
					if(pCdnData.Msg != string.Empty)
					{
						string strCheckMsg = pCdnData.Msg;
						strCheckMsg = strCheckMsg.Replace("'/n'", "\n");
						strOutputMsg = strCheckMsg + "\n\n" + strCheckTime;
					}
					SetServerTesting(strOutputMsg);
				}
				break;
			}
		}
	
	}

	/// <summary>
	/// In-play check: only the limit list and server state matter here, not newer versions.
	/// Maintenance or Approve stop the config and information reload timers and freeze game time
	/// before the notice whose OK ends the process.
	/// </summary>
	private void CheckReLoadCdnState(CCdnFileLoader pCdnData)
	{
		string strVersion = 1.ToString() + "." + 20.ToString() + "." + 664.ToString();
		if(IsLimitVersion(strVersion) == true)
		{
			string strMsgConvert = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76009);
			EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK,strMsgConvert,OnLimitClientOk);
			return;
		}

		switch((ServerCheckState)pCdnData.ServerCheckState)
		{
		case ServerCheckState.Complete :
			break;
		case ServerCheckState.Maintenance :
			{
				ReLoadCdnStart = false;
                ReLoadInfomationStart = false;


				string strCheck01 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76005);
				string strCheckTime = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76007),pCdnData.CheckTimeStarttHour,pCdnData.CheckTimeStartMinitue,pCdnData.CheckTimeEndHour,pCdnData.CheckTimeEndMinitue);
				string strOutputMsg = strCheck01 + "\n\n" + strCheckTime;
				if(pCdnData.Msg != string.Empty)
				{
					string strCheckMsg = pCdnData.Msg;
					strCheckMsg = strCheckMsg.Replace("'/n'", "\n");
					strOutputMsg = strCheckMsg + "\n\n" + strCheckTime;
				}

				SetServerTesting(strOutputMsg);
				UnityEngine.Time.timeScale = 0.0f;
			}
			break;
		case ServerCheckState.Approve :
			{
                ReLoadCdnStart = false;
                ReLoadInfomationStart = false;

				string strCheck02 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76006);
				string strCheckTime = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76007),pCdnData.CheckTimeStarttHour,pCdnData.CheckTimeStartMinitue,pCdnData.CheckTimeEndHour,pCdnData.CheckTimeEndMinitue);
				string strOutputMsg = strCheck02 + "\n\n" + strCheckTime;
				if(pCdnData.Msg != string.Empty)
				{
					string strCheckMsg = pCdnData.Msg;
					strCheckMsg = strCheckMsg.Replace("'/n'", "\n");
					strOutputMsg = strCheckMsg + "\n\n" + strCheckTime;
				}
				
				SetServerTesting(strOutputMsg);
				UnityEngine.Time.timeScale = 0.0f;
			}
			break;
		}
		
	}

	/// <summary>
	/// OK opens the store address taken from the config; Cancel ends the process.
	/// </summary>
	private void SetMaketClientDown()
	{
		string strMessageDown = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(76008);
		EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OKCancel, strMessageDown, OnMsgNewVersionDownOk, OnMsgNewVersionDownCancel);
	}

	private void SetServerTesting(string strMessage)
	{
		EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, strMessage, OnMsgServerTestingOk);
	}

	/// <summary>
	/// Each dialog callback here that ends the game kills the current process rather than quitting
	/// through the engine.
	/// </summary>
	private void OnLimitClientOk()
	{

		Process pThis = Process.GetCurrentProcess();
		pThis.Kill();
	}

	private void KillInvoke()
	{
		Process pThis = Process.GetCurrentProcess();
		pThis.Kill();
	}

	/// <summary>
	/// Hides the system message unit if it exists.
	/// </summary>
	private void CloseMessage()
	{
		EodUISystemMessage pUISypstemMsg = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
		if(pUISypstemMsg != null)
		{
			pUISypstemMsg.OnHide();
		}
	}

	private void OnMsgCdnError()
	{
		CloseMessage();
		
		Process pThis = Process.GetCurrentProcess();
		pThis.Kill();
	}

	private void OnMsgNewVersionDownOk()
	{
		CloseMessage();
		Application.OpenURL(m_strDownLoadHttp); 
		
	}

	private void OnMsgNewVersionDownCancel()
	{
		CloseMessage();
		
		Process pThis = Process.GetCurrentProcess();
		pThis.Kill();

	}

	private void OnMsgServerTestingOk()
	{
		CloseMessage();

		Process pThis = Process.GetCurrentProcess();
		pThis.Kill();
	}
	
	public void Load_CdnData(byte[] byCdnFile)
	{
		Read_ListTable<CCdnFileLoader>( byCdnFile, m_lst_CdnFileData);
	}
	

	public void Load_InfomationData(byte[] byCdnFile)
	{
		m_lstInfomationData.Clear();

		Read_ListTable<CInfomationData>( byCdnFile, m_lstInfomationData,false);    
	}


	/// <summary>
	/// Unlike the config, this table is replaced on each load and parsed without a header line.
	/// </summary>
	public void Load_ServerListData(byte[] byCdnFile)
	{
		m_lstServerListData.Clear();
		
		Read_ListTable<CServerListData>( byCdnFile, m_lstServerListData,false);    

		foreach(CServerListData server in m_lstServerListData)
		{
			if(CdnCheckIgnore == true)
			{
				server.ServerShow = true;
				server.Inspection = false;
			}
		}
	}

	private void OnDestroy( ) 
	{
		DestroyKey();
		DestroyTable();
	}

	/// <summary>
	/// Resets parse state so the next TextAssetDataLoad starts from an empty key table.
	/// </summary>
	private void DestroyKey( ) 
	{
		m_ReadIndex = 0;
		if( m_Key != null )
		{
			m_Key.Clear( );
			m_Key = null;
		}
	}

	private void DestroyTable( ) 
	{
		if( m_lst_CdnFileData != null)
		{
			m_lst_CdnFileData.Clear( );
			m_lst_CdnFileData = null;
		}

		if( m_lstInfomationData != null)
		{
			m_lstInfomationData.Clear( );
			m_lstInfomationData = null;
		}

		if( m_lstServerListData != null)
		{
			m_lstServerListData.Clear( );
			m_lstServerListData = null;
		}
	}



	#region -Update

	/// <summary>
	/// First counts down the refresh debounce, then advances each enabled reload timer. The config
	/// and server-list timers are skipped entirely while CDN checks are ignored.
	/// </summary>
	void Update ()
	{

		if(m_bServerListRefreshTimeCheck)
		{
			m_fServerListRefreshTick += Time.deltaTime;
			if(m_fServerListRefreshTick >= m_fServerListRefreshCheckTime)
			{
				m_bServerListRefreshTimeCheck = false;
				m_fServerListRefreshTick = 0.0f;
			}
		}



		if(CdnCheckIgnore == true)
		{
			if(ReLoadInfomationStart)
			{
				m_fInfomationLoadCheckTick += Time.deltaTime;
				if(m_fInfomationLoadCheckTick >= m_fReLoadCheckTime){
					m_fInfomationLoadCheckTick = 0.0f;
					CDN_ReLoadInfomationProcess();
				}
			}
	
			return;
		}

		if(ReLoadCdnStart)
		{
			m_fLoadCheckTick += Time.deltaTime;
			if(m_fLoadCheckTick >= m_fReLoadCheckTime){
				m_fLoadCheckTick = 0.0f;
				CDN_ReLoadProcess();
			}
		}

		if(ReLoadInfomationStart)
		{
			m_fInfomationLoadCheckTick += Time.deltaTime;
			if(m_fInfomationLoadCheckTick >= m_fReLoadCheckTime){
				m_fInfomationLoadCheckTick = 0.0f;
				CDN_ReLoadInfomationProcess();
			}
		}

		if(ReLoadServerListStart)
		{
			m_fServerListLoadCheckTick += Time.deltaTime;
			if(m_fServerListLoadCheckTick >= m_fReLoadCheckTime){
				m_fServerListLoadCheckTick = 0.0f;
				CDN_ReLoadServerListProcess();
			}
		}
		
	}

	#endregion

	
	
	#region -Get_Table contents

	/// <summary>
	/// Returns null when nKey is at or past the row count, e.g. any key after InitCdnFileTable has
	/// emptied the list.
	/// </summary>
	public CCdnFileLoader Get_CdnFileTable(int nKey)
	{	

		if(m_lst_CdnFileData.Count <= nKey)
		{
			return null;
		}

		CCdnFileLoader pTable = m_lst_CdnFileData[nKey];
		return pTable;
	}
	

	public CInfomationData Get_InfomationDataTable(int nKey)
	{	

		if(m_lstInfomationData.Count <= nKey)
		{
			return null;
		}
		
		CInfomationData pTable = m_lstInfomationData[nKey];
		return pTable;
	}

	/// <summary>
	/// Returns the live list, which the next server-list load clears and refills.
	/// </summary>
	public List<CServerListData> Get_ServerListDataTable()
	{
		return m_lstServerListData;
	}
	
	#endregion
    
	private void InitCdnFileTable()
	{
		if(m_lst_CdnFileData != null){
			m_lst_CdnFileData.Clear();
		}
	}


	/// <summary>
	/// Builds one T per stored row string, then drops the key table. With no usable rows dicData is
	/// left unchanged.
	/// </summary>
	private void Read_ListTable<T>(byte[] byData, List<T> dicData, bool bHeaderAlive = true) where T : CParse, new ()
	{
        TextAssetDataLoad(byData, bHeaderAlive);

        foreach (string strKeyValue in m_Key.Values)
        {
            T parseData = new T();
            parseData.LoadValue(strKeyValue);
            parseData.SetKey(strKeyValue);
            dicData.Add(parseData);
        }

        DestroyKey();
	}

	private void TextAssetDataLoad(byte[] byCdnFile, bool bHeaderAlive = true)
    {
        DestroyKey();
        m_Key = new Dictionary<int, string>();

        MemoryStream pStream = new MemoryStream( byCdnFile );
        TextReader pReader = new StreamReader( pStream );
        string strStreamValue = pReader.ReadToEnd( );
		
		int nHeaderAlive = 2;
		if(bHeaderAlive == true){
			nHeaderAlive = 2;
		}else{
			nHeaderAlive = 1;
		}

		int nIndexKey = nHeaderAlive-1;

		string[] strParseKeyResult = strStreamValue.Split(new char[]{'\n'});
		// Too few lines leaves an empty key table, so no rows are produced.
		if(strParseKeyResult.Length < nHeaderAlive)
		{
			return;
		}

		string[] strValues = strParseKeyResult[nIndexKey].Split(new char[]{';' , '\n'});


		if(strValues.Length < 1)
		{
			return;
		}

		int nReadKeyIndex = 0;
		for( int i = nHeaderAlive-1; i < strParseKeyResult.Length; i++ )
		{
			string[] strParseResult = strParseKeyResult[i].Split(new char[]{';'});

			string 	 strKeyValue = string.Empty;
			// Rows whose field count differs from the defining line are skipped; a trailing blank
			// line has one field and is skipped whenever the template has more.
			if(strValues.Length == strParseResult.Length)
			{
				for( int j = 0; j < strParseResult.Length; j++ )
				{
					// Removes carriage returns so files with CRLF line endings give the same row
					// strings.
					strKeyValue += strParseResult[j].Replace("\r",string.Empty);

					if(j + 1 < strParseResult.Length)
					{
						strKeyValue += ";";
					}
					else
					{
						// Row keys count only accepted rows, so they stay consecutive from 0.
						int nKeyLoad = nReadKeyIndex++;
						m_Key[nKeyLoad] = strKeyValue;
					}
				}
			}

		}


        pReader.Close();
        pStream.Close();
    }
    
}
