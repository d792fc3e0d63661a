using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Experimental.Networking;

public sealed class EodBundleDownloadManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "BundleDownloadManager";
    }

    public delegate void BIResult<T>(T Result);
    public static EodBundleDownloadManager Get { get { return EodGameManager.Get.BundleDownloadManager; } }
    public string BundleCDNAdress;
    public string[] BundleDownLoadAccessName;
    public string BundleDataFolderName;
    public string[] BundleInfoFileName;
    public string BundleInfoSaveStatekey;
    public int m_MultiDownCount = 5;
    [HideInInspector] public int BundleDownSuccessCount;
    [HideInInspector] public EodBundleUpdateInfo BundleUpdateInfo;
    private float m_fOutTimer = 180.0f;
    private float m_fCheckTime = 0.02f;
    private string[] strResTok = new string[] { "GameData/", "/" };
    private BundleInfoResult BundleInfoResult = new BundleInfoResult();
    private Dictionary<string, List<EodBundleListInfo>> DicRegistryBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
    private Dictionary<string, List<EodBundleListInfo>> DicBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
    private Dictionary<string, List<EodBundleListInfo>> DicDownloadBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
    private Dictionary<string, List<EodBundleListInfo>> DicFailDownloadBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
    [HideInInspector] public int m_NowMultiDownCount;
    public int DownLoadBundleFileCount
    {
        get
        {
            int iCount = 0;
            IDictionaryEnumerator iDicE = GetDownloadBundleListInfoEnumerator();
            while (iDicE.MoveNext())
            {
                object ValueObj = iDicE.Value;
                List<EodBundleListInfo> listBundleListInfo = (List<EodBundleListInfo>)ValueObj;
                iCount += listBundleListInfo.Count;
            }
            return iCount;
        }
    }


    private void Awake()
    {
    }

    public void AppQuit()
    {
        Process.GetCurrentProcess().Kill();
    }

    public void AddRegistryBundleInfo(EodBundleListInfo bundleListData)
    {
        if (DicRegistryBundleListInfo.ContainsKey(bundleListData.BundlePath))
        {
            DicRegistryBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
        else
        {
            DicRegistryBundleListInfo[bundleListData.BundlePath] = new List<EodBundleListInfo>();
            DicRegistryBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
    }
    public void Add_BundleListInfo(EodBundleListInfo bundleListData)
    {
        if (DicBundleListInfo.ContainsKey(bundleListData.BundlePath))
        {
            DicBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
        else
        {
            DicBundleListInfo[bundleListData.BundlePath] = new List<EodBundleListInfo>();
            DicBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
    }
    public void Add_DownloadBundleListInfo(EodBundleListInfo bundleListData)
    {
        if (DicDownloadBundleListInfo.ContainsKey(bundleListData.BundlePath))
        {
            DicDownloadBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
        else
        {
            DicDownloadBundleListInfo[bundleListData.BundlePath] = new List<EodBundleListInfo>();
            DicDownloadBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
    }
    public void Add_FailDownloadBundleListInfo(EodBundleListInfo bundleListData)
    {
        if (DicFailDownloadBundleListInfo.ContainsKey(bundleListData.BundlePath))
        {
            DicFailDownloadBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
        else
        {
            DicFailDownloadBundleListInfo[bundleListData.BundlePath] = new List<EodBundleListInfo>();
            DicFailDownloadBundleListInfo[bundleListData.BundlePath].Add(bundleListData);
        }
    }

    public void Check_BundleListInfoFromResistry()
    {
        ClearFailDownloadBundleListInfo();
        ClearDownloadBundleListInfo();

        //레지스트리 정보를 로드한다.
        Load_RegistryBundleListFile();
        //로컬일때는 순환을 하지 않고 리턴한다.
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            return;
        }
        IDictionaryEnumerator iDicE = GetBundleListInfoEnumerator();
        while (iDicE.MoveNext())
        {
            object KeyObj = iDicE.Key;
            object ValueObj = iDicE.Value;
            string strPathKey = KeyObj.ToString();
            List<EodBundleListInfo> listBundleListInfo = (List<EodBundleListInfo>)ValueObj;
            //로컬과 레지스트 리스트 정보 체크한다.
            for (int n = 0; n < listBundleListInfo.Count; n++)
            {
                EodBundleListInfo localbundleListInfo = listBundleListInfo[n];
                EodBundleListInfo registrybundleListInfo = Find_RegistryBundleListInfo(localbundleListInfo.BundlePath, localbundleListInfo.BundleName);
                if (registrybundleListInfo == null)                                           //infobundle과 registry비교 insertbundle이 없을때
                {
                    localbundleListInfo.UpdateState = eBundleUpdateState.New;
                }
                else
                {
                    //레지스트리에 다시 체크
                    string strFileLocalPath = GetBundleFileSavePath(localbundleListInfo, true);
                    if (!File.Exists(strFileLocalPath))
                    {
                        localbundleListInfo.UpdateState = eBundleUpdateState.New;
                    }
                    else
                    {
                        if (localbundleListInfo.Version > registrybundleListInfo.Version)         //addition
                        {
                            localbundleListInfo.UpdateState = eBundleUpdateState.Addition;
                        }
                        else if (registrybundleListInfo.Version > localbundleListInfo.Version)    //restore
                        {
                            localbundleListInfo.UpdateState = eBundleUpdateState.Restore;
                        }
                        else
                        {
                            localbundleListInfo.UpdateState = eBundleUpdateState.None;
                        }
                    }
                }

                if (localbundleListInfo.UpdateState != eBundleUpdateState.None)
                {
                    Add_DownloadBundleListInfo(localbundleListInfo);
                }
            }
        }
    }

    public void Check_FailDownLoadBundleListInfo()
    {
        ClearDownloadBundleListInfo();
        IDictionaryEnumerator iDicE = GetFailDownloadBundleListInfoEnumerator();
        while (iDicE.MoveNext())
        {
            object ValueObj = iDicE.Value;
            List<EodBundleListInfo> listBundleListInfo = (List<EodBundleListInfo>)ValueObj;
            for (int n = 0; n < listBundleListInfo.Count; n++)
            {
                EodBundleListInfo bundleListInfo = listBundleListInfo[n];
                Add_DownloadBundleListInfo(bundleListInfo);
            }
        }
        ClearFailDownloadBundleListInfo();
    }

    public void CleanCache()
    {
        PlayerPrefs.DeleteKey(BundleInfoSaveStatekey);
        string strSavePath = null;
        strSavePath = GetRegistryBundleInfoSavePath();
        if (Directory.Exists(strSavePath))
        {
            Directory.Delete(strSavePath, true);
        }
    }

    public void CleanDataScript()
    {
        string strSavePath = null;
        strSavePath = GetRegistryBundleInfoSavePath() + "/gamedata/gamedatascript";
        if (Directory.Exists(strSavePath))
        {
            Directory.Delete(strSavePath, true);
        }
    }

    public void ClearRegistryBundleListFileInfo()
    {
        DicRegistryBundleListInfo.Clear();
    }

    public void ClearBundleListInfo()
    {
        DicBundleListInfo.Clear();
    }

    public void ClearDownloadBundleListInfo()
    {
        DicDownloadBundleListInfo.Clear();
    }
    public void ClearFailDownloadBundleListInfo()
    {
        DicFailDownloadBundleListInfo.Clear();
    }

    public EodBundleListInfo Find_RegistryBundleListInfo(string strBundlePath, string strBundleName)
    {
        if (DicRegistryBundleListInfo.ContainsKey(strBundlePath))
        {
            List<EodBundleListInfo> listBundleListInfo = DicRegistryBundleListInfo[strBundlePath];
            for (int n = 0; n < listBundleListInfo.Count; n++)
            {
                EodBundleListInfo bundleListInfo = listBundleListInfo[n];
                if (string.Compare(bundleListInfo.BundleName, strBundleName) == 0)   //0이면 두문자열이 동일
                {
                    return bundleListInfo;
                }
            }
        }
        return null;
    }

    public EodBundleListInfo Find_BundleListInfo(string strBundlePath, string strBundleName)
    {
        if (DicBundleListInfo.ContainsKey(strBundlePath))
        {
            List<EodBundleListInfo> listBundleListInfo = DicBundleListInfo[strBundlePath];
            for (int n = 0; n < listBundleListInfo.Count; n++)
            {
                EodBundleListInfo bundleListInfo = listBundleListInfo[n];
                if (string.Compare(bundleListInfo.BundleName, strBundleName) == 0)
                {
                    return bundleListInfo;
                }
            }
        }
        return null;
    }

    public EodBundleListInfo Find_DownloadBundleListInfo(string strBundlePath, string strBundleName)
    {
        if (DicDownloadBundleListInfo.ContainsKey(strBundlePath))
        {
            List<EodBundleListInfo> listBundleListInfo = DicDownloadBundleListInfo[strBundlePath];
            for (int n = 0; n < listBundleListInfo.Count; n++)
            {
                EodBundleListInfo bundleListInfo = listBundleListInfo[n];
                if (string.Compare(bundleListInfo.BundleName, strBundleName) == 0)
                {
                    return bundleListInfo;
                }
            }
        }
        return null;
    }

    public IDictionaryEnumerator GetBundleListInfoEnumerator()
    {
        return DicBundleListInfo.GetEnumerator();
    }
    public IDictionaryEnumerator GetDownloadBundleListInfoEnumerator()
    {
        return DicDownloadBundleListInfo.GetEnumerator();
    }
    public IDictionaryEnumerator GetFailDownloadBundleListInfoEnumerator()
    {
        return DicFailDownloadBundleListInfo.GetEnumerator();
    }

    public bool IsCacheSaveSpace(out long needSpace)
    {
        needSpace = 0;
        eBundleInfoSaveState eBundleSaveStateValue = (eBundleInfoSaveState)PlayerPrefs.GetInt(BundleInfoSaveStatekey);
        switch (eBundleSaveStateValue)
        {
            case eBundleInfoSaveState.None:
                needSpace = BundleUpdateInfo.NeedCacheSpace * 1024 * 1024;
                AnalyticsManager.Instance.LogResourceDownloaded();
                break;
            case eBundleInfoSaveState.Save:
                needSpace = BundleUpdateInfo.AdditionCacheSpace * 1024 * 1024;
                AnalyticsManager.Instance.LogResourceUpdate();
                break;
        }
        if (Caching.spaceFree >= needSpace) return true;
        return false;
    }

    public IEnumerator Bundle_UpdateInfoLoad(BIResult<BundleInfoResult> resultFunc)
    {
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            BundleInfoResult.m_eBundleInfoFileType = eBundleInfoFileType.BundleUpdateInfo;
            BundleInfoResult.m_eResultState = eBundleDownResultState.Pass;
            resultFunc(BundleInfoResult);
            yield return true;
        }
        else
        {
        string strFullPath = null;
        strFullPath = GetBundleInfoLoadFullPath(eBundleInfoFileType.BundleUpdateInfo);
        yield return StartCoroutine(Load_WebRequestBundleInfo(strFullPath, eBundleInfoFileType.BundleUpdateInfo, resultFunc));
        }
        yield return true;
    }

    public IEnumerator Bundle_ListInfoLoad(BIResult<BundleInfoResult> resultFunc)
    {
        ClearBundleListInfo();
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            BundleInfoResult.m_eBundleInfoFileType = eBundleInfoFileType.BundleListInfo;
            BundleInfoResult.m_eResultState = eBundleDownResultState.Pass;
            resultFunc(BundleInfoResult);
            yield return true;
        }
        else
        {
        string strFullPath = null;
        strFullPath = GetBundleInfoLoadFullPath(eBundleInfoFileType.BundleListInfo, BundleUpdateInfo.AccessVersion);
        yield return StartCoroutine(Load_WebRequestBundleInfo(strFullPath, eBundleInfoFileType.BundleListInfo, resultFunc));
        }
        yield return true;
    }

    public IEnumerator Bundle_FilesLoad(BIResult<BundleDownDataResult> resultFunc)
    {
        BundleDownSuccessCount = 0;
        BundleDownDataResult result = default(BundleDownDataResult);
        result.curCount = 0;
        result.maxCount = 0;
        result.progress = 0f;
        result.bundleDownState = eBundleDownResultState.Start;
        //총사이즈 기준이 아니라 파일count로 한다.
        int iMaxCount = DownLoadBundleFileCount;
        if (iMaxCount <= 0)
        {
            result.progress = 1.0f;
            result.bundleDownState = eBundleDownResultState.Pass;
            resultFunc(result);
            yield break;
        }
        result.maxCount = iMaxCount;
        int iCurCount = 0;

        EodBundleListInfo bundleListInfo = null;


        m_NowMultiDownCount = 0;

        IDictionaryEnumerator iDicE = GetDownloadBundleListInfoEnumerator();
        while (iDicE.MoveNext())
        {
            object ValueObj = iDicE.Value;
            List<EodBundleListInfo> listBundleListInfo = (List<EodBundleListInfo>)ValueObj;
            int iCnt = 0;
            
            while (iCnt < listBundleListInfo.Count)
            {
                if(m_NowMultiDownCount < m_MultiDownCount && iCnt < listBundleListInfo.Count)
                {
                    m_NowMultiDownCount++;
                    bundleListInfo = listBundleListInfo[iCnt++];
                    result.bundleListInfo = bundleListInfo;
                    result.curCount = iCnt;
                    result.strPath = GetBundleFileLoadFullPath(bundleListInfo);
                    StartCoroutine(Bundle_SingleFileLoad(result, resultFunc));
                }
                yield return null;
            }
        }
        yield return true;
    }


    public IEnumerator Bundle_SingleFileLoad(BundleDownDataResult result, BIResult<BundleDownDataResult> resultFunc)
    {
        result.bundleDownState = eBundleDownResultState.Start;
        UnityWebRequest www = UnityWebRequest.Get(result.strPath);
        result.bundleDownState = eBundleDownResultState.Progress;
        yield return www.Send();
        result.progress = 1.0f;
        if (www.isError)
        {
            result.bundleDownState = eBundleDownResultState.Error;
            resultFunc(result);
            www.Dispose();
            yield break;
        }
        DownloadHandlerBuffer downBufferHandler = (DownloadHandlerBuffer)www.downloadHandler;
        if (downBufferHandler != null && downBufferHandler.data != null && string.IsNullOrEmpty(downBufferHandler.text))
        {
            string strSavePath = GetBundleFileSavePath(result.bundleListInfo);
            string strSaveFullPath = GetBundleFileSavePath(result.bundleListInfo, true);
            if (!IsInsideBundleDataFolder(strSavePath) || !IsInsideBundleDataFolder(strSaveFullPath))
            {
                result.bundleDownState = eBundleDownResultState.Fail;
                resultFunc(result);
                www.Dispose();
                yield break;
            }
            //리소스 파일경로에 디렉토리가 없을수 있다.
            if (!Directory.Exists(strSavePath))
            {
                Directory.CreateDirectory(strSavePath);
            }
            //리소스파일 생성.
            FileStream _fs = new FileStream(strSaveFullPath, FileMode.Create);
            if (_fs != null)
            {
                _fs.Write(downBufferHandler.data, 0, downBufferHandler.data.Length);
                _fs.Close();
                _fs.Dispose();
                result.bundleDownState = eBundleDownResultState.Complete;
                resultFunc(result);
                www.Dispose();
                yield return true;
            }
            else
            {
                result.bundleDownState = eBundleDownResultState.Fail;
                resultFunc(result);
                www.Dispose();
                yield break;
            }
        }
        else
        {
            result.bundleDownState = eBundleDownResultState.Fail;
            resultFunc(result);
            www.Dispose();
            yield break;
        }
        yield return true;
    }

    private bool IsInsideBundleDataFolder(string strPath)
    {
        if (string.IsNullOrEmpty(strPath))
        {
            return false;
        }
        try
        {
            char[] seps = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string strBase = Path.GetFullPath(GetRegistryBundleInfoSavePath() + "/gamedata").TrimEnd(seps) + Path.DirectorySeparatorChar;
            string strFull = Path.GetFullPath(strPath).TrimEnd(seps) + Path.DirectorySeparatorChar;
            return strFull.StartsWith(strBase, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool Load_RegistryBundleListFile()
    {
        ClearRegistryBundleListFileInfo();

        string strFolderSavePath = GetRegistryBundleListFileSavePath(true);
        string strFileSavePath = GetRegistryBundleListFileSavePath(false);

        //폴더가 없는경우 다운받지 않은 상태로 정상리턴한다.(폴더는 동시 다운로드할때 폴더가 먼저 생성되어 폴더가 생성되어 있는데 다운로드한 리소스가없다면 파일 경로없음 오류 남,수정함 201405)
        if (!Directory.Exists(strFolderSavePath))
        {
            return false;
        }
        //폴더는 있고 파일은 없는 경우 파일을 만들지 않은 상태로 정상으로 리턴한다.
        if (!File.Exists(strFileSavePath))
        {
            return true;
        }

        StreamReader sr = new StreamReader(strFileSavePath, Encoding.ASCII);
        if (sr == null)
        {
            return false;
        }
        string strLineRead = null;
        string strBundlePath = null;
        string strBundleName = null;
        string strVersion = null;
        string[] strLine = null;
        int iVersion = 1;
        while (!sr.EndOfStream)
        {
            strLineRead = sr.ReadLine();
            strLine = strLineRead.Split('\t');
            if (strLine.Length > 2)
            {
                strBundlePath = strLine[0];
                strBundleName = strLine[1];
                strVersion = strLine[2];
                if (!int.TryParse(strVersion, out iVersion))
                {
                    iVersion = 0;
                }

                EodBundleListInfo registryBundleListInfo = new EodBundleListInfo();
                registryBundleListInfo.BundlePath = strBundlePath;
                registryBundleListInfo.BundleName = strBundleName;
                registryBundleListInfo.Version = iVersion;
                AddRegistryBundleInfo(registryBundleListInfo);
            }
        }
        sr.Close();
        return true;
    }

    private IEnumerator Load_WebRequestBundleInfo(string strFullPath, eBundleInfoFileType eBundleInfoFileType, BIResult<BundleInfoResult> resultFunc)
    {
        BundleInfoResult.m_eBundleInfoFileType = eBundleInfoFileType;
        BundleInfoResult.m_strFullPath = strFullPath;
        BundleInfoResult.m_eResultState = eBundleDownResultState.Start;

        UnityWebRequest www = UnityWebRequest.Get(strFullPath);

        BundleInfoResult.m_eResultState = eBundleDownResultState.Progress;

        yield return www.Send();

        float stop = Time.realtimeSinceStartup + m_fOutTimer;
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup >= stop)
            {
                BundleInfoResult.m_eResultState = eBundleDownResultState.TimeOut;
                resultFunc(BundleInfoResult);
                www.Dispose();
                yield break;
            }
            yield return new WaitForSeconds(m_fCheckTime);
        }
        if (www.isError)
        {
            BundleInfoResult.m_eResultState = eBundleDownResultState.Error;
            resultFunc(BundleInfoResult);
            www.Dispose();
            yield break;
        }
        if (!string.IsNullOrEmpty(www.downloadHandler.text))
        {
            if (!SetParsingBundleInfo(eBundleInfoFileType, www.downloadHandler.text))
            {
                BundleInfoResult.m_eResultState = eBundleDownResultState.Error;
                resultFunc(BundleInfoResult);
                www.Dispose();
                yield break;
            }
            BundleInfoResult.m_eResultState = eBundleDownResultState.Complete;
            resultFunc(BundleInfoResult);
            www.Dispose();
            yield return true;
        }
        else
        {
            BundleInfoResult.m_eResultState = eBundleDownResultState.Fail;
            resultFunc(BundleInfoResult);
            www.Dispose();
            yield break;
        }

        yield return true;
    }

    public UnityEngine.Object Load_ResourceFromCacheFile(string path)
    {
        UnityEngine.Object EmptyResData = null;
        AssetBundle bundle = null;
        string strSavePath = null;
        string strUnityBundleName = null;
        string strSubPathKey = null;
        string strLoadAsstName = null;
        //리소스 파일(번들 로드와 키 추출은 Resource매니저에서)
        EodResourceManager.Get.GetKeyValueFromDataPath(path, out strSubPathKey, out strLoadAsstName);
        //클라에 다운로드한 리소스 잇는지 체크
        strSavePath = GetBundleFileSavePath(path);
        if (File.Exists(strSavePath))
        {
            bundle = Load_AssetBundle(strSavePath);
        }
        else
        {
            //버전1 경로 변경된것 있는지 체크(도감리소스)
            strUnityBundleName = GetUnityBundleName(path);
            strSavePath = GetBundleFileSavePath(strSubPathKey, strUnityBundleName);
            if (File.Exists(strSavePath))
            {
                bundle = Load_AssetBundle(strSavePath);
            }
        }
        if (bundle != null)
        {
            EmptyResData = bundle.LoadAsset(strLoadAsstName);
            bundle.Unload(false);
        }
        return EmptyResData;
    }
    public AssetBundle Load_AssetBundle(string strFullPath)
    {
        AssetBundle bundle = null;
        // Create AssetBundle  
        bundle = AssetBundle.LoadFromFile(strFullPath);
        return bundle;
    }

    private bool SetParsingBundleInfo(eBundleInfoFileType eBundleInfoFileType, string strBundleInfo)
    {
        if (eBundleInfoFileType == eBundleInfoFileType.BundleUpdateInfo)
        {
            string[] strTok = strBundleInfo.Split('\"');
            if (string.Compare(strTok[1], "AccessVersion") != 0)
            {
                return false;
            }
            BundleUpdateInfo = new EodBundleUpdateInfo();
            BundleUpdateInfo = JsonUtility.FromJson<EodBundleUpdateInfo>(strBundleInfo);
            return true;
        }
        else if (eBundleInfoFileType == eBundleInfoFileType.BundleListInfo)
        {
            string[] strDataDefFiles = strBundleInfo.Split('\n');

            foreach (string strLineRead in strDataDefFiles)
            {
                if (string.IsNullOrEmpty(strLineRead)) continue;
                string[] strLine = strLineRead.Split('\t');
                if (strLine.Length > 2)
                {
                    EodBundleListInfo bundleListInfo = new EodBundleListInfo();
                    bundleListInfo.BundlePath = strLine[0];
                    bundleListInfo.BundleName = strLine[1];
                    if (!int.TryParse(strLine[2], out bundleListInfo.Version))
                    {
                        bundleListInfo.Version = 0;
                    }
                    bundleListInfo.UpdateState = eBundleUpdateState.None;
                    Add_BundleListInfo(bundleListInfo);
                }
            }
        }

        if (DicBundleListInfo.Count <= 0)
        {
            return false;
        }

        return true;
    }

    public string GetPlatform()
    {
        string strbundlePlatform = "pc";
#if UNITY_IPHONE || UNITY_ANDROID   //모바일 이면 모바일로
        strbundlePlatform = "android";
#endif
        return strbundlePlatform;
    }

    public string GetRegistryBundleInfoSavePath()
    {
        string strFullPath = null;
        string strPlatform = GetPlatform();
        if (Application.platform == RuntimePlatform.Android)
        {
            strFullPath = string.Format("{0}/{1}", Application.persistentDataPath, strPlatform);
        }
        else
        {
            strFullPath = string.Format("{0}/{1}", Application.temporaryCachePath, strPlatform);
        }
        return strFullPath;
    }

    public string GetRegistryBundleListFileSavePath(bool IsFolderPath)
    {
        if(EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            return null;
        }
        string strFullPath = null;
        string strPlatform = GetPlatform();
        if (IsFolderPath)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                strFullPath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, strPlatform, BundleDataFolderName);
            }
            else
            {
                strFullPath = string.Format("{0}/{1}/{2}", Application.temporaryCachePath, strPlatform, BundleDataFolderName);
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.persistentDataPath, strPlatform, BundleDataFolderName, BundleInfoFileName[2]);
            }
            else
            {
                strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.temporaryCachePath, strPlatform, BundleDataFolderName, BundleInfoFileName[2]);
            }
        }

        return strFullPath;
    }

    public string GetBundleInfoLoadFullPath(eBundleInfoFileType eBundleInfoFileType, int iVersion = 0)
    {
        string strFullPath = null;
        string strFileName = null;
        string strPlatform = GetPlatform();
        strFileName = BundleInfoFileName[(int)eBundleInfoFileType];

        switch (EodGameManager.Get.DataDownLoadType)
        {
            case eDataDownLoadType.LocalBundleDown:
                {
                    if (eBundleInfoFileType == eBundleInfoFileType.BundleUpdateInfo)
                    {
                        strFullPath = string.Format("File://{0}/bundledata/{1}/bundleupdateinfo/{2}", Application.dataPath, strPlatform, strFileName);
                    }
                    else if (eBundleInfoFileType == eBundleInfoFileType.BundleListInfo)
                    {
                        strFullPath = string.Format("File://{0}/bundledata/{1}/basedata/bundlelistinfo/{2}", Application.dataPath, strPlatform, strFileName);
                    }
                    else if (eBundleInfoFileType == eBundleInfoFileType.RegistryBundleListInfo)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.persistentDataPath, strPlatform, BundleDataFolderName, strFileName);
                        }
                        else
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.temporaryCachePath, strPlatform, BundleDataFolderName, strFileName);
                        }
                    }
                    break;
                }
            case eDataDownLoadType.NetBundleDown:
                {
                    if (eBundleInfoFileType == eBundleInfoFileType.BundleUpdateInfo)
                    {
                        strFullPath = string.Format("{0}/{1}/{2}/{3}/bundleupdateinfo/{4}", BundleCDNAdress, BundleDownLoadAccessName[(int)EodGameManager.Get.DataDownLoadAddressType], BundleDataFolderName, strPlatform, strFileName);
                    }
                    else if (eBundleInfoFileType == eBundleInfoFileType.BundleListInfo)
                    {
                        if (iVersion == 0)
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}/basedata/bundlelistinfo/{4}", BundleCDNAdress, BundleDownLoadAccessName[(int)EodGameManager.Get.DataDownLoadAddressType], BundleDataFolderName, strPlatform, strFileName);
                        }
                        else
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}/versiondata/{4}/bundlelistinfo/{5}", BundleCDNAdress, BundleDownLoadAccessName[(int)EodGameManager.Get.DataDownLoadAddressType], BundleDataFolderName, strPlatform, iVersion, strFileName);
                        }
                    }
                    else if (eBundleInfoFileType == eBundleInfoFileType.RegistryBundleListInfo)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.persistentDataPath, strPlatform, BundleDataFolderName, strFileName);
                        }
                        else
                        {
                            strFullPath = string.Format("{0}/{1}/{2}/{3}", Application.temporaryCachePath, strPlatform, BundleDataFolderName, strFileName);
                        }
                    }
                    break;
                }
        }
        return strFullPath;
    }

    public string GetBundleFileLoadFullPath(EodBundleListInfo bundleListInfo)
    {
        if (EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            return null;
        }
        string strFullPath = null;
        string strPlatform = GetPlatform();
        switch (EodGameManager.Get.DataDownLoadType)
        {
            case eDataDownLoadType.LocalBundleDown:
                {
                    strFullPath = string.Format("File://{0}/bundledata/{1}/basedata/gamedata/{2}/{3}.mobile", Application.dataPath, strPlatform, bundleListInfo.BundlePath, bundleListInfo.BundleName);
                    break;
                }
            case eDataDownLoadType.NetBundleDown:
                {
                    //새로 받는 리소스인경우는 basedata, 아닌 경우는 version경로 사용
                    if (bundleListInfo.UpdateState == eBundleUpdateState.New)
                    {
                        strFullPath = string.Format("{0}/{1}/{2}/{3}/basedata/gamedata/{4}/{5}.mobile", BundleCDNAdress, BundleDownLoadAccessName[(int)EodGameManager.Get.DataDownLoadAddressType], BundleDataFolderName, strPlatform, bundleListInfo.BundlePath, bundleListInfo.BundleName);
                    }
                    else
                    {
                        strFullPath = string.Format("{0}/{1}/{2}/{3}/versiondata/{4}/gamedata/{5}/{6}.mobile", BundleCDNAdress, BundleDownLoadAccessName[(int)EodGameManager.Get.DataDownLoadAddressType], BundleDataFolderName, strPlatform, bundleListInfo.Version, bundleListInfo.BundlePath, bundleListInfo.BundleName);
                    }
                    break;
                }
        }
        return strFullPath;
    }

    public string GetBundleFileSavePath(string strPathKey, string strFileName)
    {
        string strSavePath = null;
        string strLocalPath = null;
        strLocalPath = string.Format("gamedata/{0}/{1}", strPathKey, strFileName);

        strSavePath = GetBundleFileSavePath(strLocalPath);
        return strSavePath;
    }
    public string GetBundleFileSavePath(string strResPath)
    {
        if (EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            return null;
        }
        string strSavePath = null;
        string strPlatform = GetPlatform();
        switch (EodGameManager.Get.DataDownLoadType)
        {
            case eDataDownLoadType.LocalBundleDown:
            case eDataDownLoadType.NetBundleDown:
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        strSavePath = string.Format("{0}/{1}/{2}.mobile", Application.persistentDataPath, strPlatform, strResPath);
                    }
                    else
                    {
                        strSavePath = string.Format("{0}/{1}/{2}.mobile", Application.temporaryCachePath, strPlatform, strResPath);
                    }
                }
                break;
        }
        return strSavePath;
    }
    public string GetBundleFileSavePath(EodBundleListInfo bundleInfo, bool bFullPath = false)
    {
        if (EodGameManager.Get.DataDownLoadType == eDataDownLoadType.LocalBundleDown)
        {
            return null;
        }
        string strSavePath = null;
        string strPlatform = GetPlatform();
        switch (EodGameManager.Get.DataDownLoadType)
        {
            case eDataDownLoadType.LocalBundleDown:
            case eDataDownLoadType.NetBundleDown:
                {
                    if (bFullPath)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            strSavePath = string.Format("{0}/{1}/gamedata/{2}/{3}.mobile", Application.persistentDataPath, strPlatform, bundleInfo.BundlePath, bundleInfo.BundleName);
                        }
                        else
                        {
                            strSavePath = string.Format("{0}/{1}/gamedata/{2}/{3}.mobile", Application.temporaryCachePath, strPlatform, bundleInfo.BundlePath, bundleInfo.BundleName);
                        }
                    }
                    else
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            strSavePath = string.Format("{0}/{1}/gamedata/{2}", Application.persistentDataPath, strPlatform, bundleInfo.BundlePath);
                        }
                        else
                        {
                            strSavePath = string.Format("{0}/{1}/gamedata/{2}", Application.temporaryCachePath, strPlatform, bundleInfo.BundlePath);
                        }
                    }
                }
                break;
        }
        return strSavePath;
    }

    public void SetBundleListFilesDownloadAllSuccess()
    {
        eBundleInfoSaveState eBundleSaveStateValue = (eBundleInfoSaveState)PlayerPrefs.GetInt(BundleInfoSaveStatekey);
        switch (eBundleSaveStateValue)
        {
            case eBundleInfoSaveState.None:
                {
                    PlayerPrefs.SetInt(BundleInfoSaveStatekey, (int)eBundleInfoSaveState.Save);
                    break;
                }
        }
        string strFolderSavePath = GetRegistryBundleListFileSavePath(true);
        string strFileSavePath = GetRegistryBundleListFileSavePath(false);

        if (!Directory.Exists(strFolderSavePath))
        {
            Directory.CreateDirectory(strFolderSavePath);
        }
        Save_RegistryBundleListDataToFile(strFolderSavePath, strFileSavePath);
    }
    public void Save_RegistryBundleListDataToFile(string strWriterFolderPath, string strWriterFileAllName)
    {
        if (DicBundleListInfo.Count <= 0)
        {
            return;
        }
        if (!Directory.Exists(strWriterFolderPath))
        {
            Directory.CreateDirectory(strWriterFolderPath);
        }
        StreamWriter sw = new StreamWriter(strWriterFileAllName, false, Encoding.ASCII);
        IDictionaryEnumerator iDicE = GetBundleListInfoEnumerator();
        while (iDicE.MoveNext())
        {
            object ValueObj = iDicE.Value;
            List<EodBundleListInfo> listBundleListInfo = (List<EodBundleListInfo>)ValueObj;
            for (int iCnt = listBundleListInfo.Count, n = 0; n < iCnt; n++)
            {
                EodBundleListInfo bundleListInfo = listBundleListInfo[n];
                string strWriteLine = string.Format("{0}\t{1}\t{2}", bundleListInfo.BundlePath, bundleListInfo.BundleName, bundleListInfo.Version);
                sw.WriteLine(strWriteLine);
            }
        }
        sw.Close();
    }

    public void Save_RegistryBundleListDataToSingleFile(string strWriterFolderPath, string strWriterFileAllName, EodBundleListInfo bundleListInfo)
    {
        StreamWriter sw = null;
        if (File.Exists(strWriterFileAllName))
        {
            sw = new StreamWriter(strWriterFileAllName, true, Encoding.ASCII);
        }
        else
        {
            sw = new StreamWriter(strWriterFileAllName, false, Encoding.ASCII);
        }
        string strWriteLine = string.Format("{0}\t{1}\t{2}", bundleListInfo.BundlePath, bundleListInfo.BundleName, bundleListInfo.Version);
        sw.WriteLine(strWriteLine);
        sw.Close();
    }

    public void SingleBundleListFileDownloadComplete(EodBundleListInfo bundleListInfo)
    {
        BundleDownSuccessCount += 1;
        string strFolderSavePath = GetRegistryBundleListFileSavePath(true);
        string strFileSavePath = GetRegistryBundleListFileSavePath(false);

        if (!Directory.Exists(strFolderSavePath))
        {
            Directory.CreateDirectory(strFolderSavePath);
        }
        Save_RegistryBundleListDataToSingleFile(strFolderSavePath, strFileSavePath, bundleListInfo);
    }

    public string GetUnityBundleName(string path)
    {
        int iCount = 0;
        string strUnityBundleName = null;
        string[] tok_path = path.Split(strResTok, StringSplitOptions.None);
        StringBuilder sb = new StringBuilder();
        iCount = tok_path.Length - 1;
        if (tok_path.Length >= 2)    //최소한 토큰 배열길이가 2가 되어야 한다.
        {
            for (int n = 1; n < iCount; n++)
            {
                sb.Append(tok_path[n]);
                if (n < iCount - 1)
                {
                    sb.Append("_");
                }
            }
        }
        strUnityBundleName = string.Format("{0}_bundledata", sb.ToString().ToLower());
        return strUnityBundleName;
    }
}
