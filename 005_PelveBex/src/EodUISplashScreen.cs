using System.Collections;
using UnityEngine;

public sealed class EodUISplashScreen : MonoBehaviour
{
	#region Field
	public MarketSources appStoreSources;
	public MarketSources googleSources;
	public MarketSources oneStoreSources;
	public MarketSources corporateSources;

	public UITexture texture;
	#endregion

	#region UnityMethod
	void Awake ()
	{

	}

	void Start ()
	{

	}

	#endregion

	#region Method
	public static EodUISplashScreen LoadAsset()
	{
		GameObject eodUISplashScreenData = Resources.Load("GameData/UI/Common/EodUISplashScreen") as GameObject;
		GameObject eodUISplashScreenObject = NGUITools.AddChild(EodUIManager.Get.mainUIs, eodUISplashScreenData);
		return eodUISplashScreenObject.GetComponent<EodUISplashScreen>();
	}

	public void LoadMarketImage()
	{
		switch(EodGameManager.Get.MarketType)
		{
			case eMarketType.Google   : { texture.mainTexture = googleSources.texture; }		    break;
			case eMarketType.OneStore : { texture.mainTexture = oneStoreSources.texture; }	          break;
		    case eMarketType.AppStore : { texture.mainTexture = appStoreSources.texture; }          break;
		}
	}

	public IEnumerator LoadMarketVideo()
	{
		string videoPath = string.Empty;

		switch(EodGameManager.Get.MarketType)
		{
		    case eMarketType.Google   : { videoPath = googleSources.videoPath; }		break;
		    case eMarketType.OneStore : { videoPath = oneStoreSources.videoPath; }        break;
			case eMarketType.AppStore : { videoPath = appStoreSources.videoPath; }        break;
		}

		if(string.IsNullOrEmpty(videoPath) == true)
		{
			yield return new WaitForSeconds(1.0f);
		}
		else
		{
		   #if UNITY_EDITOR	  
			yield return new WaitForSeconds(1.0f);
		   #else
			Handheld.PlayFullScreenMovie(videoPath, Color.white, FullScreenMovieControlMode.Hidden);
		   #endif
		}

		LoadCorporateIdentityImage();
		yield return new WaitForSeconds(1.0f);
		EodUIManager.Get.uiCamera.Render();
	}

	public void LoadCorporateIdentityImage()
	{
		texture.mainTexture = corporateSources.texture;
	}

	public void Clear()
	{
		texture.mainTexture = null;
	}

	public void Delete()
	{
		DestroyImmediate(gameObject);
	}
	#endregion

	#region local class
	[System.Serializable]
	public sealed class MarketSources
	{
		public Texture texture;
		public string  videoPath;
	}
	#endregion
}
