/*
 * Runs a three-step bundle download flow from UI buttons, then loads saved bundles and places
 * their prefab under the main camera. Each button hides itself and starts a coroutine on the
 * download manager, passing OnBIResult or OnBFResult as the callback. On Complete or Pass, those
 * callbacks turn on the next step's button; on failure they show a retry popup. The popup's OK
 * handler re-shows the failed step's button or restarts the file download. The order is update
 * info, then list info, then files, and it is kept only by which button is active at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine.Experimental.Networking;

using UnityEngine.SceneManagement;

public class MainControl : MonoBehaviour
{
	public GameObject			CameraMain;

	public EditorSystemPopUpMain			m_SystemPopUp;
	public EodBundleDownloadManager			BundleDownloadManager;

	public GameObject			m_BundleUpdateInfoBtn;
	public GameObject			m_BundleListInfoBtn;
	public GameObject			m_BundleFilesBtn;

	/// <summary>
	/// When set in the Inspector, Awake clears both Unity's cache and the download manager's cache
	/// before any button can start a download.
	/// </summary>
	public bool					m_bCleanCache = false;

	private Vector3 m_Vec3Data = Vector3.zero;





	/// <summary>
	/// Base URL prefix; LoadWebRequest appends the bundle name and ".mobile" to it.
	/// </summary>
	string strNetAddress = "http://203.0.113.10:8000/Download/bundledata/";


	string strBundlePath;      // 다운 받을 파일의 풀경로
	string strSaveFolder = "basedata";
	string strSaveFolderPath;
	string strSvaeAllName;      // 로컬에 저장한 경로

	
	void Awake()
	{
		if ( true == m_bCleanCache )
		{
			UnityEngine.Caching.CleanCache ();
			BundleDownloadManager.CleanCache();
			
		}
	}


	public void Click_BundleUpdateInfoLoad()
	{
		// Hiding the button first stops a second click from starting a parallel coroutine. It
		// comes back only through a result callback or the retry popup.
		m_BundleUpdateInfoBtn.SetActive (false);

		StartCoroutine(BundleDownloadManager.Bundle_UpdateInfoLoad(OnBIResult));
	}

	public void Click_BundleListInfoLoad()
	{
		m_BundleListInfoBtn.SetActive (false);
		
		StartCoroutine(BundleDownloadManager.Bundle_ListInfoLoad(OnBIResult));
	}

	public void Click_BundleFilesLoad()
	{
		m_BundleFilesBtn.SetActive (false);

		StartCoroutine(BundleDownloadManager.Bundle_FilesLoad(OnBFResult));

	}


	/// <summary>
	/// Handles results for both info files, told apart by m_eBundleInfoFileType. Progress is
	/// ignored, Complete or Pass unlocks the next step's button, and Error, Fail or TimeOut offers
	/// a retry that re-shows the failed step's own button.
	/// </summary>
	void OnBIResult( BundleInfoResult result )
	{
		if ( result.m_eBundleInfoFileType == eBundleInfoFileType.BundleUpdateInfo )
		{
			switch ( result.m_eResultState )
			{
			case eBundleDownResultState.Progress:
				break;
			case eBundleDownResultState.Complete:				
				m_BundleListInfoBtn.SetActive(true);
				break;
			case eBundleDownResultState.Pass:
				m_BundleListInfoBtn.SetActive(true);
				break;
			case eBundleDownResultState.Error:
			case eBundleDownResultState.Fail:
			case eBundleDownResultState.TimeOut:
				m_SystemPopUp.ShowSystemPopUp( "Download again?", OnOk_DownloadAgainBundleUpdateInfo );
				break;
			}
		}
		else if ( result.m_eBundleInfoFileType == eBundleInfoFileType.BundleListInfo )
		{
			switch ( result.m_eResultState )
			{
			case eBundleDownResultState.Progress:
				break;
			case eBundleDownResultState.Complete:	
				// 알고 있는 용량보다 사용가능한 용량을 체크 한다.

				long checkSpace = 0;
				// checkSpace is filled by the manager and shown in the popup when space runs
				// short. The registry check and the files button happen only when there is enough
				// space.
				if (BundleDownloadManager.IsCacheSaveSpace(out checkSpace))	// 알고 있는 필요한 용량이 있는지
				{
					BundleDownloadManager.Check_BundleListInfoFromResistry();
					m_BundleFilesBtn.SetActive (true);
				}
				else
				{
					m_SystemPopUp.ShowSystemPopUp( "No Storage, Exit Game? " + checkSpace, OnOk_ExitGame );

				}


				break;
			// Pass goes straight to enabling the file download, skipping both the space check and
			// the registry check.
			case eBundleDownResultState.Pass:
				m_BundleFilesBtn.SetActive(true);			

				break;
			case eBundleDownResultState.Error:
			case eBundleDownResultState.Fail:
			case eBundleDownResultState.TimeOut:
				m_SystemPopUp.ShowSystemPopUp( "Download again?", OnOk_DownloadAgainBundleListInfo );
				break;
			}



		}

	}

	/// <summary>
	/// Called once per bundle file, and curCount == maxCount marks the report for the last file. A
	/// retry popup appears only if the manager's success count falls short of maxCount, e.g. 10
	/// files with 9 successes. A failure on an earlier file shows nothing until the last report
	/// arrives.
	/// </summary>
	void OnBFResult( BundleDownDataResult result )
	{
		switch ( result.bundleDownState )
		{
		case eBundleDownResultState.Progress:
			break;
		case eBundleDownResultState.Complete:				
			// The file is reported to the manager before the comparison below reads
			// BundleDownSuccessCount.
			BundleDownloadManager.SingleBundleListFileDownloadComplete ( result.bundleListInfo  );
			
			if ( result.curCount == result.maxCount )
			{
				if ( result.maxCount == BundleDownloadManager.BundleDownSuccessCount )
				{
					BundleDownloadManager.SetBundleListFilesDownloadAllSuccess ();
				}
				else
				{
					m_SystemPopUp.ShowSystemPopUp( "Download again?", OnOk_DownloadAgain );
				}
			}		
			break;
		case eBundleDownResultState.Pass:
			break;
		case eBundleDownResultState.Error:
		case eBundleDownResultState.Fail:
		case eBundleDownResultState.TimeOut:
			
			if ( result.curCount == result.maxCount )
			{
				if ( result.maxCount != BundleDownloadManager.BundleDownSuccessCount )
				{
					m_SystemPopUp.ShowSystemPopUp( "Download again?", OnOk_DownloadAgain );
				}
			}
			
			break;
		}

	}

	

	void OnOk_DownloadAgainBundleUpdateInfo()
	{
		m_BundleUpdateInfoBtn.SetActive (true);
	}

	void OnOk_DownloadAgainBundleListInfo()
	{
		m_BundleListInfoBtn.SetActive (true);
	}

	void OnOk_ExitGame()
	{
	}

	/// <summary>
	/// Restarts the whole file download pass with the same callback, while the files button stays
	/// hidden.
	/// </summary>
	void OnOk_DownloadAgain()
	{
		StartCoroutine(BundleDownloadManager.Bundle_FilesLoad(OnBFResult));

	}




	/// <summary>
	/// Fetches one bundle and saves it to persistentDataPath/basedata on Android or
	/// temporaryCachePath/basedata elsewhere. For example, the name "background" saves to
	/// .../basedata/background.mobile. The URL and paths are stored in the strBundlePath,
	/// strSaveFolderPath and strSvaeAllName fields, not in locals.
	/// </summary>
	IEnumerator LoadWebRequest( string strBundleName ) 
	{
		strBundlePath = string.Format("{0}{1}.mobile", strNetAddress, strBundleName); 


		if (Application.platform == RuntimePlatform.Android )
		{		
			strSaveFolderPath = string.Format("{0}/{1}", Application.persistentDataPath, strSaveFolder);
		}
		else
		{
			strSaveFolderPath = string.Format("{0}/{1}", Application.temporaryCachePath, strSaveFolder);
		}

		strSvaeAllName = string.Format("{0}/{1}.mobile", strSaveFolderPath, strBundleName);


		UnityWebRequest www = UnityWebRequest.Get( strBundlePath );
		yield return www.Send();       // 다운로드가 다 받아질 때가지 여기서 정지 합니다.
		
		while (!www.isDone)  // 다운로드 대기;
			yield return false;
		
		if (www.isError)    // 에러
		{
			
		}
		else
		{
			DownloadHandlerBuffer downBufferHandler = www.downloadHandler as DownloadHandlerBuffer;
			
			// Only a buffer handler holding data is written, so an error leaves nothing on disk.
			if ( downBufferHandler != null && downBufferHandler.data != null )
			{
				if ( ! Directory.Exists ( strSaveFolderPath ))
				{
					Directory.CreateDirectory( strSaveFolderPath );
				}
				
				
				// FileMode.Create overwrites any existing file with the same name.
				FileStream _fs = new FileStream( strSvaeAllName, FileMode.Create);      // 로컬에 파일 저장
				_fs.Write ( downBufferHandler.data, 0, downBufferHandler.data.Length);
				_fs.Close ();
				_fs.Dispose ();
				
			}		

		}	
	}

	/// <summary>
	/// Loads the bundle synchronously and instantiates the asset whose name equals BundleName. It
	/// then resets the instance's local transform under CameraMain, giving zero offset, unit scale
	/// and no rotation relative to the camera.
	/// </summary>
	void LoadBundle ( string strSaveFullPath, EodBundleListInfo bundleInfo )
	{
		AssetBundle bundle = AssetBundle.LoadFromFile( strSaveFullPath );

		if (bundle != null) 
		{
			GameObject objPrefab = bundle.LoadAsset<GameObject> ( bundleInfo.BundleName );
			
			if (objPrefab != null)
			{
				
				GameObject objData = GameObject.Instantiate (objPrefab);
				
				if (objData != null)
				{
					objData.transform.parent = CameraMain.transform;
					objData.transform.localScale = Vector3.one;
					objData.transform.localPosition = Vector3.zero;;
					objData.transform.localRotation = Quaternion.identity;					
				}
				
			}
			
		}


		if (bundle != null)
		{
			// Unload(false) releases the bundle itself but keeps the instantiated object and its
			// loaded assets alive.
			bundle.Unload (false);
		}
	}

	public void ClickLoad_Background( )
	{						
		
		string bundleLocalFullPath = null;
		string filePersistPath = null;

		// Builds a minimal list entry holding only the path and name. The path built with true is
		// the one that is loaded.
		EodBundleListInfo bundleInfo = new EodBundleListInfo ();
		bundleInfo.BundlePath = "prefab";
		bundleInfo.BundleName = "background";
		
		bundleLocalFullPath = BundleDownloadManager.GetBundleFileSavePath ( bundleInfo, false );
		filePersistPath = BundleDownloadManager.GetBundleFileSavePath ( bundleInfo, true );
		
		LoadBundle ( filePersistPath, bundleInfo);
		
	}

	public void ClickLoad_TestData()
	{
		string bundleLocalFullPath = null;
		string filePersistPath = null;
		
		EodBundleListInfo bundleInfo = new EodBundleListInfo ();
		bundleInfo.BundlePath = "prefab";
		bundleInfo.BundleName = "testdata";
		
		bundleLocalFullPath = BundleDownloadManager.GetBundleFileSavePath ( bundleInfo, false );
		filePersistPath = BundleDownloadManager.GetBundleFileSavePath ( bundleInfo, true );
		
		LoadBundle ( filePersistPath, bundleInfo);

	}

}

public class TestData
{
	public int index;
	public string data = "test";
}
