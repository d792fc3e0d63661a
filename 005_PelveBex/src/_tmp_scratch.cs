// TEMPORARY scratch (never committed): minimal EodGameManager/EodResourceManager to check GameDatascript bodies and tests.
public class EodGameManager : UnityEngine.MonoBehaviour {
  private static EodGameManager singleton;
  public static EodGameManager Get { get { return singleton; } }
  public eDataDownLoadType DataDownLoadType; public int Language; public eMarketType MarketType;
  private EodResourceManager resourceManager;
  public EodResourceManager ResourceManager { get { return resourceManager; } }
  public EodGameDatascriptManager GameDatascriptManager;
  public void HackingQuitApplication(string message = "") {}
}
public class EodResourceManager : UnityEngine.MonoBehaviour {
  public UnityEngine.Object LoadCacheResData(string path, bool a = false, bool b = false) { return null; }
  public UnityEngine.Object GetResData(string path, eResFileType t = eResFileType.Prefab, bool b = false) { return LoadLocalResData(path, t); }
  public UnityEngine.Object LoadLocalResData(string path, eResFileType t = eResFileType.Prefab, bool a = false, bool b = false) { return UnityEngine.Resources.Load(path); }
}
public class EodUILoading : UnityEngine.MonoBehaviour { public void SetVisible(bool b){} public void SetProgress(float f){} public void SetBackground(bool b){} public void SetMasterDataloadProgress(float f){} }
