/*
 * Builds and reads the bundle update-info, list-info and hash files under
 * Application.dataPath/bundledata/android, showing their contents through popups. Awake hides the
 * action buttons, clears the shared EditorResDepthData store and composes every folder and file
 * path that later calls rely on. Confirming the list popup loads the hash list, then update info,
 * then list info, and only then enables the other two buttons. Confirming the update popup creates
 * the update file if it is missing, loads it and shows it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class UpdateToolMain : MonoBehaviour
{
	public EditorSystemPopUpMain			m_SystemPopUp;
	public EditorBundleInfoPopUpMain		m_BundleInfoInfoPopUp;
	public EditorBundleFolderMain			m_BundleFolderMain;

	public GameObject						m_ShowBundleUpdateInfoBtn;
	public GameObject						m_BundleFolderChangeBtn;

	// Path
	[HideInInspector]
	public string			m_strWriterBundleUpdateFolderPath;
	[HideInInspector]
	public string			m_strWriterBundleUpdateFileAllName;
	[HideInInspector]
	public string			m_strWriterBundleListFolderPath;
	[HideInInspector]
	public string			m_strWriterBundleListFileAllName;
	[HideInInspector]
	public string			m_strWriterNewVersionDataFolderPath;
	[HideInInspector]
	public string			m_strWriterBundleFlatformPath;
	[HideInInspector]
	public string			m_strWriterBundleHashFullPath;

	string					m_strMainPath;	// 메인 프리팹 계층


	public string			m_strBundleUpdateFolderName = "bundleupdateinfo";
	public string			m_strWriterBundleUpdateTextName = "BundleUpdateInfo.txt";

	public string			m_strBundleListFolderName = "bundlelistinfo";
	public string			m_strWriterBundleListTextName = "BuldleListInfo.txt";

	public string			m_strWriterBundleFileHash = "BundleHashList.txt";




	/// <summary>
	/// Shared store that the Load_ calls fill and that the info popup reads in LoadBundleListInfo.
	/// </summary>
	EditorResDepthData							m_ResDepthData = new EditorResDepthData ();
	Dictionary<string, object>					m_DicUpdateInfo = new Dictionary<string, object>(); 


	void Awake()
	{
		// 바로 자동으로 불러오지 말으라고 했으니 다 막고 
		m_ShowBundleUpdateInfoBtn.SetActive (false);
		m_BundleFolderChangeBtn.SetActive (false);


		m_ResDepthData.ClearData ();

		TestData tt = new TestData ();
		tt.index = 1;
		tt.data = "testdata";

		string strTT = JsonUtility.ToJson ( tt );

		TestData tt1 = new TestData();
		tt1 = JsonUtility.FromJson<TestData>( strTT );

		TestData tt2 = JsonUtility.FromJson( strTT, typeof(TestData) ) as TestData;



		// Paths are fixed to the android subfolder whatever the running platform is. For example,
		// the list file resolves to
		// dataPath/bundledata/android/basedata/bundlelistinfo/BuldleListInfo.txt.
		m_strWriterBundleFlatformPath = string.Format("{0}/{1}", Application.dataPath, "bundledata/android");
		m_strWriterBundleUpdateFolderPath = string.Format("{0}/{1}/{2}", Application.dataPath, "bundledata/android", m_strBundleUpdateFolderName);
		m_strWriterBundleListFolderPath = string.Format("{0}/{1}/{2}", Application.dataPath, "bundledata/android/basedata", m_strBundleListFolderName);
		m_strWriterNewVersionDataFolderPath = string.Format("{0}/{1}", Application.dataPath, "bundledata/android/versiondata");

		// 메인 경로가 기본이 돼 
		m_strMainPath = string.Format("{0}/{1}", Application.dataPath, "bundledata/android/basedata/gamedata");




		// File names come from public fields, so Inspector values apply, but only as they stand at
		// Awake.
		m_strWriterBundleHashFullPath = string.Format("{0}/{1}/{2}", Application.dataPath, "bundledata/android", m_strWriterBundleFileHash);
		m_strWriterBundleUpdateFileAllName = string.Format("{0}/{1}", m_strWriterBundleUpdateFolderPath, 	m_strWriterBundleUpdateTextName );
		m_strWriterBundleListFileAllName = string.Format("{0}/{1}", m_strWriterBundleListFolderPath, m_strWriterBundleListTextName );

	}
	

	public string GetMainPath()
	{
		return m_strMainPath;
	}





	public void Click_ShowBundleListInfo()
	{
		m_SystemPopUp.ShowSystemPopUp( OnShowBundleListInfoOk );
	}


	public void Click_ShowBundleUpdateInfo()
	{
		m_SystemPopUp.ShowSystemPopUp ( OnShowBundleUpdateInfoOk );
	}


	public void Click_BundleFolderMain()
	{
		m_BundleFolderMain.ShowBundleFolderMain ();
	}

	// = 리스트 정보 보여주기
	void OnShowBundleListInfoOk()
	{
		LoadBundleHashInfoList ();

		// Update info is created and loaded in this path too, so list info is never loaded without
		// it.
		Start_BundleUpdateInfo ();
		Start_BundleListInfo ();	// 리스트 정보 보여주기
	}

	void OnShowBundleUpdateInfoOk()
	{
		CreateBundleUpdateInfo ();		// 업데이트 정보 보여주기
		LoadBundleUpdateInfo ();

		m_BundleInfoInfoPopUp.ResetBundleAccessVersion ();
		m_BundleInfoInfoPopUp.ShowBundleUpdateInfo ();	// 업데이트 정보 도식으로 보여 주기
	}

	void Start_BundleUpdateInfo()
	{
		CreateBundleUpdateInfo ();
		LoadBundleUpdateInfo ();
	}

	void Start_BundleListInfo()
	{
		ClearBundleListInfo ();			// 로딩 전에 메모리 나 로컬 정보들을 비우기		
		CreateBundleListInfo ();		// 리스트 생성
		LoadBundleListInfo ();			// 리스트 불러오기

		// These two buttons become usable only after a list load.
		m_ShowBundleUpdateInfoBtn.SetActive (true);
		m_BundleFolderChangeBtn.SetActive (true);
	}
	
	// -= 업데이트 정보 만들기
	void CreateBundleUpdateInfo()
	{
		// The first-time file is written when either the folder or the file is missing; an
		// existing file is left untouched.
		if ( ( !m_ResDepthData.IsFolderCheck (m_strWriterBundleUpdateFolderPath))
		    || ( !m_ResDepthData.IsFileCheck ( m_strWriterBundleUpdateFileAllName ) )
		    )
		{
			m_ResDepthData.Make_FirstBundleUpdateInfoFile ( m_strWriterBundleUpdateFolderPath, m_strWriterBundleUpdateFileAllName );
		}
	}


	// 초기화		
	void ClearBundleListInfo()
	{
		// Clears both the saved and the current list data plus the popup's list, so a reload
		// starts empty.
		m_ResDepthData.ClearSaveBundleListInfo ();
		m_ResDepthData.ClearNowBundleListInfo ();
		m_BundleInfoInfoPopUp.ClearListInfo ();
	}
	

	void CreateBundleListInfo()
	{
		if ( ( !m_ResDepthData.IsFolderCheck (m_strWriterBundleListFolderPath)) 
		    || ( !m_ResDepthData.IsFileCheck ( m_strWriterBundleListFileAllName ) ) 
		    )
		{
			m_ResDepthData.Make_FirstBundleListInfoFile ( m_strWriterBundleListFolderPath, m_strWriterBundleListFileAllName, m_strMainPath, null );
		}
	}

	public void LoadBundleUpdateInfo()
	{
		m_ResDepthData.Load_SaveBundleUpdateInfoFile (m_strWriterBundleUpdateFolderPath, m_strWriterBundleUpdateFileAllName);
	}


	// -= 리스트 정보 만들기 & 불러 오기
	public void LoadBundleListInfo()
	{
		m_ResDepthData.Load_SaveBundleListInfoFile (m_strWriterBundleListFolderPath, m_strWriterBundleListFileAllName);
		// Reads the saved list, then scans the current folder starting from m_strMainPath, and
		// passes the filled store to the popup to build its list.
		m_ResDepthData.Load_NowFolderBundleListInfo ( m_strWriterBundleListFolderPath, m_strMainPath, null );
		m_BundleInfoInfoPopUp.CreateBunldeListInfo ( m_ResDepthData );
	}

	// -= 해시 파일 정보 불러오기 & 저장하기
	public void LoadBundleHashInfoList()
	{
		m_ResDepthData.Load_BundleHashListToFile (m_strWriterBundleHashFullPath);
	}

	public void SaveBundleHashInfoList()
	{
		// Uses the gamedata main path as the source and the hash file path set in Awake as the
		// target.
		m_ResDepthData.Save_BundleHashInfoListToFile ( m_strMainPath, m_strWriterBundleHashFullPath );
	}
}
