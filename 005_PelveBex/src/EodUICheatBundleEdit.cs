/*
 * Debug buttons that, only when data comes from downloaded network bundles, clear cached bundles,
 * reload the data tables from built-in resources and restart the game from the intro scene.
 */
using UnityEngine;

using static PelveBex.EvilOfDarkness.TableEnum;

public class EodUICheatBundleEdit : MonoBehaviour 
{
	public void OnClickDatascriptClear()
	{
		if (eDataDownLoadType.NetBundleDown != EodGameManager.Get.DataDownLoadType) 
		{
			return;
		}

		// 스크립트 번들 캐쉬만 지운다.
		EodBundleDownloadManager.Get.CleanDataScript ();

		// 스크립트 변경 후 초기화.
		EodGameDatascriptManager.Get.Clear();
		// Clear runs before Initialize and LoadFromResources so the tables are emptied before they
		// are rebuilt.
		EodGameDatascriptManager.Get.Initialize();
		EodGameDatascriptManager.Get.LoadFromResources();
		
		RebootGame();
	}
	
	public void OnClickBundleAllClear()
	{
		if (eDataDownLoadType.NetBundleDown != EodGameManager.Get.DataDownLoadType) 
		{
			return;
		}

		/// 캐쉬 전체 지운다.
		EodBundleDownloadManager.Get.CleanCache();

		// 스크립트 변경 후 초기화.
		EodGameDatascriptManager.Get.Clear();
		EodGameDatascriptManager.Get.Initialize();
		EodGameDatascriptManager.Get.LoadFromResources();
		
		// 데이타 재로딩.
		EodGameManager.Get.ResourceManager.DestroyRes();
		// Sending "Start" reruns the resource manager's Start after its resources have been
		// destroyed.
		EodGameManager.Get.ResourceManager.SendMessage("Start");
		
		RebootGame();
	}	
	
	public void OnClickStartHackCheck()
	{
		EodGameManager.Get.AntiHack.StartDetect ();		
	}
	
	private void RebootGame()
	{
		// 소켓을 닫는다.
		EodChatServerManager.Get.SetApplicationQuit();
		
		// 인트로부터 다시 시작.
		EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Orginal);
		// Loads the intro with no in-game mode, so startup runs again from the beginning.
		EodSceneManager.Get.LoadScene(Type.Intro, eInGameMode.eNone);
	}
}
