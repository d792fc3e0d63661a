/*
 * Keeps the editor-side bookkeeping for versioned asset bundles and the UI panel that edits it.
 * EditorResDepthData holds several data sets: a JSON update-info record, a saved bundle list read
 * from a tab-separated file, an MD5 hash list, and a "now" list built by walking a folder tree of
 * ".mobile" files. The folder walk checks each file against the saved list and hash list. Files it
 * cannot find there become New, and files whose hash changed become Addition, both stamped with
 * the current AccessVersion. So the update info, saved list and hash list have to be loaded before
 * the walk. EditorUpdateInfoBoxMain edits AccessVersion and the cache-space values through inputs,
 * checks them into messages, and saves or copies a version's bundles after EditorSystemPopUpMain
 * asks for confirmation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds all bundle state for one tool session; the *Now* collections are only meaningful after
/// Load_NowFolderBundleListInfo has run against already-loaded saved, hash and update data.
/// </summary>
public class EditorResDepthData
{
	#region public 변수
	/// <summary>
	/// Overwritten on every recursive step of both folder walks, so after a walk it holds the last
	/// directory visited, not the root.
	/// </summary>
	public string DirPath;
	/// <summary>
	/// Scratch value for the relative path of the subfolder being entered; like DirPath it ends up
	/// holding the last one visited.
	/// </summary>
	public string FolderName;
	/// <summary>
	/// Holds the last line or JSON text written by any of the save methods.
	/// </summary>
	public string WriteLine;
	#endregion

	#region private 변수
    /// <summary>
    /// Replaced by a new object on each successful load; GetBundleUpdateInfo hands out this
    /// reference, so edits made through it are what Save_NowBundleUpdateDataToFile writes, while
    /// references taken before a reload no longer point at the held object.
    /// </summary>
    private EodBundleUpdateInfo m_BundleUpdateInfo = new EodBundleUpdateInfo();
    /// <summary>
    /// Keyed by bundle path, the folder relative to the main path, with one list per folder; filled
    /// only from the saved list file.
    /// </summary>
    private Dictionary<string, List<EodBundleListInfo>> m_DicSaveBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
    /// <summary>
    /// Filled by the folder walk; entries found in the saved list are the same objects as in
    /// m_DicSaveBundleListInfo, so their UpdateState and Version changes show in both dictionaries.
    /// </summary>
    private Dictionary<string, List<EodBundleListInfo>> m_DicNowBundleListInfo = new Dictionary<string, List<EodBundleListInfo>>();
	/// <summary>
	/// Keyed by "BundlePath/BundleName" as built by GetHashListKeyName, with the stored MD5 hex
	/// string as the value.
	/// </summary>
	private Dictionary<string, AssetBundleHashInfo> m_BundleHashLInfoList = new Dictionary<string, AssetBundleHashInfo>();
	#endregion

	#region property
	/// <summary>
	/// Counts entries across all folders rather than folders; for example, lists of 3 and 2 entries
	/// give 5. Null lists are skipped, and the non-generic enumerator needs the cast on Value.
	/// </summary>
	public int SaveBundleListInfoCount
	{
		get
		{
			int iCount = 0;
			IDictionaryEnumerator tempEnumerator = m_DicSaveBundleListInfo.GetEnumerator();
			while (tempEnumerator.MoveNext())
			{
				List<EodBundleListInfo> tempListInfo = (List<EodBundleListInfo>)tempEnumerator.Value;
				if (tempListInfo != null)
				{
					iCount += tempListInfo.Count;
				}
			}
			return iCount;
		}
	}

	/// <summary>
	/// Same sum for the folder-scan list; Save_NowBundleListDataToFile uses it to skip writing when
	/// nothing was scanned.
	/// </summary>
	public int NowBundleListInfoCount
	{
		get
		{
			int iCount = 0;
			IDictionaryEnumerator tempEnumerator = m_DicNowBundleListInfo.GetEnumerator();
			while (tempEnumerator.MoveNext())
			{
				List<EodBundleListInfo> tempListInfo = (List<EodBundleListInfo>)tempEnumerator.Value;
				if (tempListInfo != null)
				{
					iCount += tempListInfo.Count;
				}
			}
			return iCount;
		}
	}
	#endregion

	#region Clear영역
	/// <summary>
	/// Resets all four holders; the update info is only partly reset, see ClearBundleUpdateInfo.
	/// </summary>
	public void ClearData()
	{
        ClearBundleUpdateInfo();
        ClearSaveBundleListInfo();
        ClearNowBundleListInfo();
        ClearHashInfoList();
	}

    public void ClearBundleUpdateInfo()
    {
        // Only AccessVersion is zeroed; NeedCacheSpace and AdditionCacheSpace keep their previous
        // values and the same object is kept.
        m_BundleUpdateInfo.AccessVersion = 0;
    }

    public void ClearSaveBundleListInfo()
    {
        m_DicSaveBundleListInfo.Clear();
    }

    public void ClearNowBundleListInfo()
    {
        m_DicNowBundleListInfo.Clear();
    }

    public void ClearHashInfoList()
    {
        m_BundleHashLInfoList.Clear();
    }
	#endregion

    #region BundleListInfo Save데이터 관리함수

    /// <summary>
    /// Appends without a duplicate check, so the same bundle name can be listed twice under one
    /// path; lookups then return the first one.
    /// </summary>
    public void AddSaveBundleInfo(string strBundlePath, EodBundleListInfo fileInfo)
    {
        if (m_DicSaveBundleListInfo.ContainsKey(strBundlePath) == true)
        {
            List<EodBundleListInfo> tempGroupInfo = m_DicSaveBundleListInfo[strBundlePath];
            tempGroupInfo.Add(fileInfo);
        }
        else
        {
            List<EodBundleListInfo> tempGroupInfo = new List<EodBundleListInfo>();
            tempGroupInfo.Add(fileInfo);
            m_DicSaveBundleListInfo[strBundlePath] = tempGroupInfo;
        }
    }

    /// <summary>
    /// Scans the folder's list with string.Compare, a culture-aware, case-sensitive comparison, and
    /// returns the first match. It returns null both when the path is unknown and when the name is
    /// not in that path's list.
    /// </summary>
    public EodBundleListInfo FindSaveBundleInfo(string strBundlePath, string strBundleName)
    {
        if (m_DicSaveBundleListInfo.ContainsKey(strBundlePath) == true)
        {
            List<EodBundleListInfo> tempGroupInfo = m_DicSaveBundleListInfo[strBundlePath];

            for (int i = 0; i < tempGroupInfo.Count; i++)
            {
                if (string.Compare(tempGroupInfo[i].BundleName, strBundleName) == 0)
                {
                    return tempGroupInfo[i];
                }
            }

        }
        else
        {
            return null;
        }

        return null;
    }
	#endregion

	#region BundleListInfo Now데이터 관리함수
	//Folder로 Load하는 데이터들
	public void AddNowBundleInfo(string strBundlePath, EodBundleListInfo fileInfo)
    {
        // Same grouping rule as AddSaveBundleInfo: create the folder's list on first use,
        // otherwise append with no duplicate check.
        if (m_DicNowBundleListInfo.ContainsKey(strBundlePath) == true)
        {
			List<EodBundleListInfo> tempGroupInfo = m_DicNowBundleListInfo[strBundlePath];
			tempGroupInfo.Add(fileInfo);
        }
        else
        {
			List<EodBundleListInfo> tempGroupInfo = new List<EodBundleListInfo>();
			tempGroupInfo.Add(fileInfo);
			m_DicNowBundleListInfo[strBundlePath] = tempGroupInfo;
        }
    }
	/// <summary>
	/// Removes only the first entry with the given name, and drops the folder key once its list is
	/// empty. Because of that, FindNowBundleInfo(path) returns null rather than an empty list, and
	/// enumeration never yields empty groups.
	/// </summary>
	public void DelNowBundleInfo(string strBundlePath, string strBundleName)
	{
		if(m_DicNowBundleListInfo.ContainsKey(strBundlePath) == true)
		{
			EodBundleListInfo tempInfo = null;

			List<EodBundleListInfo> tempGroupInfo = m_DicNowBundleListInfo[strBundlePath];
			for (int i = 0; i < tempGroupInfo.Count; i++)
			{
				if (string.Compare(tempGroupInfo[i].BundleName, strBundleName) == 0)
				{
					tempInfo = tempGroupInfo[i];
					break;
				}
			}

			if (tempInfo != null)
			{
				tempGroupInfo.Remove(tempInfo);
				if (tempGroupInfo.Count == 0)
				{
					m_DicNowBundleListInfo.Remove(strBundlePath);
				}
			}
		}
	}
	/// <summary>
	/// Returns the stored list itself, not a copy, so changes the caller makes to it change the
	/// now-list.
	/// </summary>
	public List<EodBundleListInfo> FindNowBundleInfo(string strBundlePath)
	{
		if (m_DicNowBundleListInfo.ContainsKey(strBundlePath) == true)
		{
			return m_DicNowBundleListInfo[strBundlePath];
		}

		return null;
	}
	/// <summary>
	/// Same lookup as FindSaveBundleInfo, against the folder-scan list.
	/// </summary>
	public EodBundleListInfo FindNowBundleInfo(string strBundlePath, string strBundleName)
    {
        if(m_DicNowBundleListInfo.ContainsKey(strBundlePath) == true)
        {
            List<EodBundleListInfo> tempGroupInfo = m_DicNowBundleListInfo[strBundlePath];

            for(int i = 0; i < tempGroupInfo.Count; i++)
            {
                if(string.Compare(tempGroupInfo[i].BundleName, strBundleName) == 0)
                {
                    return tempGroupInfo[i];
                }
            }

        }
        else
        {   
            return null;
        }

        return null;
    }
	#endregion
	#region Get영역
	/// <summary>
	/// Returns the held object itself; OnSaveFileOk writes the edited values through this reference
	/// before saving.
	/// </summary>
	public EodBundleUpdateInfo GetBundleUpdateInfo()
	{
		return m_BundleUpdateInfo;
	}

    /// <summary>
    /// Enumerates the live dictionary; adding or removing keys while enumerating makes the next
    /// MoveNext throw InvalidOperationException.
    /// </summary>
    public IDictionaryEnumerator GetSaveBundleListEnumerator()
    {
        return m_DicSaveBundleListInfo.GetEnumerator();
    }

	public IDictionaryEnumerator GetNowBundleListEnumerator()
	{
		return m_DicNowBundleListInfo.GetEnumerator();
	}
	#endregion

	#region 경로 및 파일 체크
	public bool IsFolderCheck(string strFolderPath)
    {
        if(Directory.Exists(strFolderPath) == false)
        {
            //폴더가 존재하지 않음
            return false;
        }

        return true;
    }

    public bool IsFileCheck(string strFilePath)
    {
        if(File.Exists(strFilePath) == false)
        {
            //파일이 존재하지 않음
            return false;
        }

        return true;
    }
    #endregion

    #region BundleUpdateInfo 파일 저장, 로드, 최초 생성 함수
    /// <summary>
    /// Zeroes AccessVersion first, so a missing folder or file leaves version 0 with the other
    /// fields untouched. Otherwise it reads the whole file as ASCII and replaces the held object
    /// with the JsonUtility result.
    /// </summary>
    public void Load_SaveBundleUpdateInfoFile(string strWriterFolderPath, string strWriterFileAllName)
    {
        ClearBundleUpdateInfo();

        if (IsFolderCheck(strWriterFolderPath) == false ||
            IsFileCheck(strWriterFileAllName) == false)
        {
            return;
        }


        StreamReader reader = new StreamReader(strWriterFileAllName, System.Text.Encoding.ASCII);
        if (reader == null)
        {
            return;
        }

        string tempString = reader.ReadToEnd();

        m_BundleUpdateInfo = JsonUtility.FromJson<EodBundleUpdateInfo>(tempString);

        reader.Close();
    }
    #endregion

    #region BundleListInfo 파일 관리함수

    /// <summary>
    /// Each line is "path\tname\tversion". Lines with fewer than three tab fields are skipped, and
    /// fields past the third are ignored. For example, "ui/icons\tbtn\t3" gives path "ui/icons",
    /// name "btn" and version 3, while "ui\tbtn\tabc" gets version 1. The list is cleared first, so
    /// a missing file leaves it empty.
    /// </summary>
    public void Load_SaveBundleListInfoFile(string strWriterFolderPath, string strWriterFileAllName)
    {
        ClearSaveBundleListInfo();

        if(IsFolderCheck(strWriterFolderPath) == false ||
            IsFileCheck(strWriterFileAllName) == false)
        {
            return;
        }


        StreamReader reader = new StreamReader(strWriterFileAllName, System.Text.Encoding.ASCII);
        if(reader == null)
        {
            return;
        }

        //한줄씩 읽음
        string tempString = null;
        string tempStrBundlePath = null;
        string tempStrBundleName = null;
        string tempStrBundleVersion = null;
        string[] tempStrsInfo = null;
        int iVersion = 1;
        while(reader.EndOfStream == false)
        {
            tempString = reader.ReadLine();


            tempStrsInfo = tempString.Split(new char[] { '\t' });

            //디랙토리명을 구함
            if(tempStrsInfo.Length > 2)
            {
                tempStrBundlePath = tempStrsInfo[0];
                tempStrBundleName = tempStrsInfo[1];
                tempStrBundleVersion = tempStrsInfo[2];

                // TryParse leaves 0 on failure, so an unreadable version is set to 1 here instead.
                if (int.TryParse(tempStrBundleVersion, out iVersion) == false)
                {
                    iVersion = 1;
                }

                EodBundleListInfo tempFileInfo = new EodBundleListInfo();
                tempFileInfo.BundlePath = tempStrBundlePath;
                tempFileInfo.BundleName = tempStrBundleName;
                tempFileInfo.Version = iVersion;


                // Entries are grouped by the path field read from the line, not by any folder on
                // disk.
                AddSaveBundleInfo(tempFileInfo.BundlePath, tempFileInfo);
            }          
        }

        reader.Close();
    }

    #endregion

    #region BundleListInfo 저장 파일폴더 체크 및 생성
    /// <summary>
    /// Directory.CreateDirectory also creates missing parent folders, so nested targets such as
    /// versiondata/4/gamedata/ui work in one call.
    /// </summary>
    public void MakeFolder(string strWriterFolderPath)
    {
        if(this.IsFolderCheck(strWriterFolderPath) == false )
        {
            Directory.CreateDirectory(strWriterFolderPath);
        }
    }
    #endregion

    #region BundleListInfo 폴더에서 모든파일데이터 로드
    /// <summary>
    /// Clears the now-list and rebuilds it by walking strMainPath/strNowFolder. The saved list,
    /// hash list and AccessVersion must already be loaded, because the walk reads all three to
    /// decide each entry's state and version.
    /// </summary>
    public void Load_NowFolderBundleListInfo(string strLoadFolderPath, string strMainPath, string strNowFolder)
    {
		ClearNowBundleListInfo();
		Load_BundleListInfoFromFolder(strMainPath, strNowFolder);
    }

    /// <summary>
    /// Recursive walk that builds paths relative to strMainPath. With strMainPath "Export", the
    /// file Export/ui/icons/btn.mobile becomes path "ui/icons" and name "btn". When strNowFolder is
    /// empty, files lying directly in the root are skipped and only subfolders are entered.
    /// </summary>
    private void Load_BundleListInfoFromFolder(string strMainPath, string strNowFolder)
    {
        //재귀 호출방식으로 모든 데이터를 load
        DirPath = string.Format("{0}/{1}", strMainPath, strNowFolder);

        DirectoryInfo tempDicInfo = new DirectoryInfo(DirPath);
        if (tempDicInfo.Exists == false)
        {
            return;
        }

        string tempstrBundlePath = null;
        string tempstrBundleName = null;

        FileInfo[] tempFileInfo = tempDicInfo.GetFiles();
		EodBundleListInfo tempListInfo = null;
        for (int i = 0; i < tempFileInfo.Length; i++)
        {
            // The extension test is case-sensitive, so a file ending in ".MOBILE" is not listed.
            if (string.Compare(tempFileInfo[i].Extension, ".mobile") == 0 && string.IsNullOrEmpty(strNowFolder) == false)
            {

                tempstrBundlePath = strNowFolder;
				tempstrBundleName = tempFileInfo[i].Name.Replace(".mobile", null);
				
				tempListInfo = FindSaveBundleInfo(tempstrBundlePath, tempstrBundleName);
                // A bundle found in the saved list keeps its saved Version unless its hash is
                // missing from the hash list or differs from it. In that case it is marked
                // Addition and restamped with the current AccessVersion.
                if(tempListInfo != null)
				{
					if(IsHashModified(strMainPath, tempListInfo) == true)
					{
						tempListInfo.UpdateState = eBundleUpdateState.Addition;
						tempListInfo.Version = m_BundleUpdateInfo.AccessVersion;
					}

					AddNowBundleInfo(tempListInfo.BundlePath, tempListInfo);
				}
				else
				{
					// A bundle not found in the saved list is new: it is marked New and stamped
					// with the current AccessVersion.
					tempListInfo = new EodBundleListInfo();
					tempListInfo.BundlePath = tempstrBundlePath;
					tempListInfo.BundleName = tempstrBundleName;
					tempListInfo.Version = m_BundleUpdateInfo.AccessVersion;
					tempListInfo.UpdateState = eBundleUpdateState.New;
					AddNowBundleInfo(tempListInfo.BundlePath, tempListInfo);
				}
            }
        }

        // Subfolder paths are joined with '/' onto the current relative path, so the recursion
        // passes "ui", then "ui/icons", and so on.
        DirectoryInfo[] tempDirinfo = tempDicInfo.GetDirectories();
        for (int i = 0; i < tempDirinfo.Length; i++)
        {
            if (string.IsNullOrEmpty(strNowFolder) == false)
            {
                FolderName = string.Format("{0}/{1}", strNowFolder, tempDirinfo[i].Name);
            }
            else
            {
                FolderName = tempDirinfo[i].Name;
            }

            Load_BundleListInfoFromFolder(strMainPath, FolderName);
        }
    }
    #endregion

    #region BundleUpdateInfo 최초파일 생성 및 저장
    /// <summary>
    /// Overwrites the file with defaults (AccessVersion 0, NeedCacheSpace 1, AdditionCacheSpace 0);
    /// the in-memory m_BundleUpdateInfo is not changed.
    /// </summary>
    public void Make_FirstBundleUpdateInfoFile(string strWriterFolderPath, string strWriterFileAllName)
    {
        MakeFolder(strWriterFolderPath);
        StreamWriter writer;
        writer = new StreamWriter(strWriterFileAllName, false, System.Text.Encoding.ASCII);

        EodBundleUpdateInfo tempInfo = new EodBundleUpdateInfo();
        tempInfo.AccessVersion = 0;
        tempInfo.NeedCacheSpace = 1;
        tempInfo.AdditionCacheSpace = 0;

        WriteLine = JsonUtility.ToJson(tempInfo);
        writer.WriteLine(WriteLine);
        writer.Close();
    }

    /// <summary>
    /// Serializes the held update-info object as it is now, including any edits made through
    /// GetBundleUpdateInfo, and overwrites the file as ASCII.
    /// </summary>
    public void Save_NowBundleUpdateDataToFile(string strWriterFolderPath, string strWriterFileAllName)
    {
        //현재 설정된 버전 데이터로 저장
        MakeFolder(strWriterFolderPath);
        StreamWriter writer;
        writer = new StreamWriter(strWriterFileAllName, false, System.Text.Encoding.ASCII);

        EodBundleUpdateInfo tempInfo = GetBundleUpdateInfo();
        WriteLine = JsonUtility.ToJson(tempInfo);
        writer.WriteLine(WriteLine);
        writer.Close();
    }

	/// <summary>
	/// Copies every now-list bundle whose Version equals iNewVersion into a per-version tree, then
	/// copies the bundle list file beside it. For example, with root "Out/Android", version 4 and
	/// entry "ui"/"btn", the source main/ui/btn.mobile goes to
	/// Out/Android/versiondata/4/gamedata/ui/btn.mobile. Only bundles the folder walk stamped with
	/// this version are copied.
	/// </summary>
	public void Save_NewVersionDataToFolder(string strNewVersionMainFolder, string strMainPath, string strSrcBundleListAllPath, string strBundleListFolderName, string strWriterBundleListTextName, int iNewVersion)
	{
		//현재 설정된 버전 데이터에 적용된 번들들을 새로운 버전 폴더에 생성해 줌

		string tempMakeFolder = $"{strNewVersionMainFolder}/{"versiondata"}/{iNewVersion}/{"gamedata"}";

		string tempSrcFile = null;
		string tempDesFile = null;
		string tempDesDirectoryPath = null;

		string tempBundleListFolder = $"{strNewVersionMainFolder}/{"versiondata"}/{iNewVersion}/{strBundleListFolderName}";


		string tempDesBundleListFile = null;


        MakeFolder(tempMakeFolder);

		//번들데이터 옮기기
		IDictionaryEnumerator tempEnumer = this.GetNowBundleListEnumerator();
		while (tempEnumer.MoveNext())
		{
			List<EodBundleListInfo> tempListInfo = (List<EodBundleListInfo>)tempEnumer.Value;
			for (int i = 0, count = tempListInfo.Count; i < count; i++)
			{
				EodBundleListInfo tempInfo = tempListInfo[i];
				// Entries carrying any other version are skipped, which is how only the bundles
				// changed for this version end up in its folder.
				if (tempInfo.Version == iNewVersion)
				{
					// NewVersion 폴더 하위에 다시 버전 폴더
					tempDesDirectoryPath = $"{tempMakeFolder}/{tempInfo.BundlePath}";
					tempSrcFile = $"{strMainPath}/{tempInfo.BundlePath}/{tempInfo.BundleName}.mobile";
					tempDesFile = $"{tempDesDirectoryPath}/{tempInfo.BundleName}.mobile";
                    MakeFolder(tempDesDirectoryPath);

					// File.Copy without the overwrite flag throws IOException when the target
					// exists, so an older copy is deleted first.
					if (IsFileCheck(tempDesFile) == true)
					{
						File.Delete(tempDesFile);
					}
					File.Copy(tempSrcFile, tempDesFile);
				}
			}
		}

		//번들 리소스 데이터 리스트 옮기기
		tempDesBundleListFile = $"{tempBundleListFolder}/{strWriterBundleListTextName}";
        MakeFolder(tempBundleListFolder);
		// This copy passes overwrite true, so a list file already in the version folder is
		// replaced.
		File.Copy(strSrcBundleListAllPath, tempDesBundleListFile, true);
	}
    #endregion

    #region BundleListInfo 최초파일 생성 및 저장
    /// <summary>
    /// Writes one "path\tname\t0" line for every .mobile file under the tree, overwriting the file.
    /// The format is the one Load_SaveBundleListInfoFile reads back.
    /// </summary>
    public void Make_FirstBundleListInfoFile(string strWriterFolderPath, string strWriterFileAllName, string strMainPath, string strNowFolder)
    {
        //export폴더에 들어있는 폴더들을 확정해서 bundlelist를 생성해 줌   
        MakeFolder(strWriterFolderPath);
        StreamWriter writer;
        writer = new StreamWriter(strWriterFileAllName, false, System.Text.Encoding.ASCII);


        Save_FolderBundleListInfoToFile(strMainPath, strNowFolder, writer);

        writer.Close();
    }

    /// <summary>
    /// Same traversal rules as Load_BundleListInfoFromFolder: relative paths joined with '/', and
    /// root-level files skipped when strNowFolder is empty.
    /// </summary>
    private void Save_FolderBundleListInfoToFile(string strMainPath, string strNowFolder, StreamWriter textWriter)
    {
        DirPath = string.Format("{0}/{1}", strMainPath, strNowFolder);

        DirectoryInfo tempDicInfo = new DirectoryInfo(DirPath);
        if (tempDicInfo.Exists == false)
        {
            return;
        }

        FileInfo[] tempFileInfo = tempDicInfo.GetFiles();
        for (int i = 0; i < tempFileInfo.Length; i++)
        {
            if (string.Compare(tempFileInfo[i].Extension, ".mobile") == 0 && string.IsNullOrEmpty(strNowFolder) == false)
            {

				int tempVersion = 0;
                // Every first-time entry gets version 0, so later scans restamp only bundles whose
                // hashes change.
                WriteLine = string.Format("{0}\t{1}\t{2}", strNowFolder, tempFileInfo[i].Name.Replace(".mobile", null), tempVersion);
                textWriter.WriteLine(WriteLine);
            }
        }

        DirectoryInfo[] tempDirinfo = tempDicInfo.GetDirectories();
        for(int i = 0;i < tempDirinfo.Length;i++ )
        {
            if (string.IsNullOrEmpty(strNowFolder) == false)
            {
                FolderName = string.Format("{0}/{1}", strNowFolder, tempDirinfo[i].Name);
            }
            else
            {
                FolderName = tempDirinfo[i].Name;
            }

			Save_FolderBundleListInfoToFile(strMainPath, FolderName, textWriter);
        }
    }

	/// <summary>
	/// Returns early when the now-list is empty, which leaves any existing file unchanged.
	/// Otherwise it writes the same three-field format, including the versions restamped by the
	/// folder walk, so the next load treats them as saved versions.
	/// </summary>
	public void Save_NowBundleListDataToFile(string strWriterFolderPath, string strWriterFileAllName)
	{
		//현재 정보를 가지고 파일을 생성해 줌

        if(this.NowBundleListInfoCount <= 0)
        {
            return;
        }

        MakeFolder(strWriterFolderPath);
        StreamWriter writer;
        writer = new StreamWriter(strWriterFileAllName, false, System.Text.Encoding.ASCII);

        IDictionaryEnumerator tempEnumer = this.GetNowBundleListEnumerator();
        while(tempEnumer.MoveNext() == true)
        {
            List<EodBundleListInfo> tempListInfo = (List<EodBundleListInfo>)tempEnumer.Value;
            for(int i = 0,count = tempListInfo.Count;i < count;i++)
            {
                EodBundleListInfo temppInfo = tempListInfo[i];
                WriteLine = string.Format("{0}\t{1}\t{2}", temppInfo.BundlePath, temppInfo.BundleName, temppInfo.Version);
                writer.WriteLine(WriteLine);
            }
        }

        writer.Close();
	}
	#endregion

	#region Hash 리스트 파일 로드
	/// <summary>
	/// Each line is "key\thash", and lines with fewer than two fields are skipped. The list is
	/// cleared first, so with no file every saved bundle counts as modified. A repeated key makes
	/// Dictionary.Add throw ArgumentException.
	/// </summary>
	public void Load_BundleHashListToFile(string loadPath)
	{
		ClearHashInfoList();

		if (IsFileCheck(loadPath) == false)
		{
			return;
		}

		StreamReader reader = new StreamReader(loadPath, System.Text.Encoding.ASCII);
		if (reader == null)
		{
			return;
		}

		string tempString = null;
		string[] tempStrsInfo = null;
		while (reader.EndOfStream == false)
		{
			tempString = reader.ReadLine();
			tempStrsInfo = tempString.Split(new char[] { '\t' });

			if (tempStrsInfo.Length > 1)
			{
				AssetBundleHashInfo tempBundleHashInfo = new AssetBundleHashInfo();
				tempBundleHashInfo.filePath = tempStrsInfo[0];
				tempBundleHashInfo.fileHash = tempStrsInfo[1];

				m_BundleHashLInfoList.Add(tempBundleHashInfo.filePath, tempBundleHashInfo);
			}
		}
		reader.Close();
	}
	/// <summary>
	/// Returns true for a null entry or one with no stored hash. Otherwise it hashes
	/// main/path/name.mobile now and compares the lowercase hex string to the stored one, so
	/// matching hashes return false. File.OpenRead throws if that file is missing.
	/// </summary>
	public bool IsHashModified(string strMainPath, EodBundleListInfo info)
	{
		if(info == null)
		{
			return true;
		}

		string tempKeyName = GetHashListKeyName(info);
		if (m_BundleHashLInfoList.ContainsKey(tempKeyName) == false)
		{
			return true;
		}
		
		string tempFilePath = $"{strMainPath}/{tempKeyName}.mobile";
		string tempHashCode = GetHashByPath(tempFilePath);
		string tempListHashCode = m_BundleHashLInfoList[tempKeyName].fileHash;

		bool IsSame = string.Equals(tempListHashCode, tempHashCode);
		return !IsSame;
	}
	
	#endregion
	
	#region Hash 리스트 파일 저장(현재 DataList에 있는 파일 전부)
	/// <summary>
	/// Writes a fresh MD5 line for each now-list entry and overwrites outputPath;
	/// m_BundleHashLInfoList itself is not updated, so IsHashModified keeps using the loaded hashes
	/// until a reload.
	/// </summary>
	public void Save_BundleHashInfoListToFile(string strMainPath, string outputPath)
	{
		StreamWriter writer = new StreamWriter(outputPath, false, System.Text.Encoding.ASCII);

		string tempKeyName = null;
		string tempWriteLine = null;
		string tempHashCode = null;

		string tempFilePath = null;
		foreach(KeyValuePair<string, List<EodBundleListInfo>> kvp in m_DicNowBundleListInfo)
		{
			foreach(EodBundleListInfo info in kvp.Value)
			{
				tempKeyName = GetHashListKeyName(info);

				tempFilePath = $"{strMainPath}/{tempKeyName}.mobile";

				tempHashCode = GetHashByPath(tempFilePath);
				tempWriteLine = $"{tempKeyName}\t{tempHashCode}";
				writer.WriteLine(tempWriteLine);
			}
		}

		writer.Close();
	}
	
	/// <summary>
	/// Builds the key shared by the hash list and the file path; for example, path "ui/icons" and
	/// name "btn" give "ui/icons/btn".
	/// </summary>
	public string GetHashListKeyName(EodBundleListInfo info)
	{
		return $"{info.BundlePath}/{info.BundleName}";
	}

	/// <summary>
	/// Hashes the whole file with MD5 and writes each of the 16 bytes as two lowercase hex digits,
	/// giving a 32-character string.
	/// </summary>
	private string GetHashByPath(string path)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		using (var md5 = System.Security.Cryptography.MD5.Create())
		{
			using (var stream = File.OpenRead(path))
			{
				var hash = md5.ComputeHash(stream);
				foreach (var b in hash)
				{
					sb.Append(b.ToString("x2"));
				}
			}
		}

		return sb.ToString();
	}
	#endregion
}

/// <summary>
/// Confirmation popup: Show activates it, sets the title and stores the two callbacks; each button
/// runs its own callback once and then hides the popup.
/// </summary>
public class EditorSystemPopUpMain : MonoBehaviour
{
	public delegate void EditorSystemPopUpResult();
	#region UI
	public UILabel m_TitleLabel;
	#endregion
    #region Prv
	/// <summary>
	/// Title used by the ShowSystemPopUp overload that takes no text.
	/// </summary>
	private string m_strTitle = "want to proceed?";
	#endregion
	#region Property
    //확인버튼 delegate
    EditorSystemPopUpResult OnOkBtn;
    //취소버튼 delegate
    EditorSystemPopUpResult OnCancelBtn;	
	#endregion
	#region OnClick영역
    /// <summary>
    /// The OK callback is cleared after running, so a second click cannot repeat it. The cancel
    /// callback stays set until the next Show replaces it, and the popup hides even when no
    /// callback was given.
    /// </summary>
    public void Click_OkBtn()
	{
        if (OnOkBtn != null)
        {
            OnOkBtn();
            OnOkBtn = null;
        }
 
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Mirrors Click_OkBtn for cancel: runs the cancel callback once, clears it, and hides; the OK
	/// callback is left for the next Show to overwrite.
	/// </summary>
	public void Click_CancelBtn()
	{
        if (OnCancelBtn != null)
        {
            OnCancelBtn();
            OnCancelBtn = null;
        }

        this.gameObject.SetActive(false);
	}
    #endregion

    /// <summary>
    /// Either callback may be null, in which case that button only hides the popup.
    /// </summary>
    public void ShowSystemPopUp(string strTitle,  EditorSystemPopUpResult OnOk = null, EditorSystemPopUpResult OnCancel = null)
    {
        this.gameObject.SetActive(true);

        //타이틀 설정
        m_TitleLabel.text = strTitle;
        //delegate 설정
        OnOkBtn = OnOk;
        //delegate 설정
        OnCancelBtn = OnCancel;
    }

    public void ShowSystemPopUp(EditorSystemPopUpResult OnOk = null, EditorSystemPopUpResult OnCancel = null)
    {
        this.gameObject.SetActive(true);

		//타이틀 설정
		m_TitleLabel.text = m_strTitle;
		//delegate 설정
		OnOkBtn = OnOk;
		//delegate 설정
		OnCancelBtn = OnCancel;
    }
}

/// <summary>
/// Panel for editing AccessVersion, NeedCacheSpace and AdditionCacheSpace. SetFileInfoData has to
/// supply the data holder before any input change or button click, because the checks and OK
/// handlers all read m_ResDepthData.
/// </summary>
public class EditorUpdateInfoBoxMain : MonoBehaviour 
{
	#region UI
    public UpdateToolMain m_ToolMain;
    public EditorSystemPopUpMain m_SystemPopUp;
    public EditorBundleInfoPopUpMain m_BundleInfoPopUp;

	public UIInput m_UpdateInfoInput;
    public UIInput m_NeedCacheSpaceInput;
    public UIInput m_AdditionCacheSpaceInput;

    public UILabel m_AccessVersionLabel;
    public UILabel m_NeedCacheSpaceLabel;
	public UILabel m_AdditionCacheSpaceLabel;
    public UILabel m_MessageLabel;

    public UIPopupList m_NewVersionFileFolder;
	#endregion
    
    #region BundleLoad상세보기
    private EditorResDepthData m_ResDepthData;
    #endregion

    #region Prv
    /// <summary>
    /// Parsed values that CheckValue refreshes from the inputs; the OK handlers use whatever the
    /// last check produced.
    /// </summary>
    private int m_iNeedCacheSpace = 1;
    private int m_iNowVersion = 0;
    private int m_iAdditionCacheSpace = 0;
    private string m_strMsg;
    /// <summary>
    /// Folder name chosen in the popup list; OnNewversionDataMoveOk appends it to the platform
    /// path.
    /// </summary>
    private string m_strVersionDataFolder;
    #endregion
    #region Awake
    /// <summary>
    /// Input changes revalidate the values. The AdditionCacheSpace handler is empty, so editing
    /// that field alone does not refresh the messages until another input changes or Save is
    /// clicked.
    /// </summary>
    void Awake()
    {
        List<EventDelegate> tempDelegates = null;
        tempDelegates = m_UpdateInfoInput.onChange;
        EventDelegate.Add(tempDelegates, OnChangeVersion);
        tempDelegates = m_NeedCacheSpaceInput.onChange;
        EventDelegate.Add(tempDelegates, OnChangeNeedCacheSpace);
        tempDelegates = m_AdditionCacheSpaceInput.onChange;
        EventDelegate.Add(tempDelegates, OnChangeAdditionCacheSpace);

		m_strVersionDataFolder = m_NewVersionFileFolder.value;
    }

    #endregion
    #region OnClick영역
    /// <summary>
    /// Revalidates before asking for confirmation so the saved fields match the inputs. The
    /// messages are informational only, and confirming saves the values whatever they show.
    /// </summary>
    public void Click_SaveFileBtn()
    {
        this.CheckValue();
        this.m_SystemPopUp.ShowSystemPopUp(OnSaveFileOk);
    }
    #endregion


    /// <summary>
    /// Does not revalidate, so the copy uses the version parsed by the most recent check.
    /// </summary>
    public void Click_NewVersionFileMoveBtn()
    {
        this.m_SystemPopUp.ShowSystemPopUp(OnNewversionDataMoveOk);
    }

	public void Click_Cancel()
    {
        this.gameObject.SetActive(false);
    }

    #region OnEvent영역
    /// <summary>
    /// Copies the parsed values into the shared update-info object, writes it as JSON to the tool's
    /// paths, asks the bundle-info popup to reset its access version, then hides the panel.
    /// </summary>
    public void OnSaveFileOk()
    {
        m_ResDepthData.GetBundleUpdateInfo().AccessVersion = m_iNowVersion;
        m_ResDepthData.GetBundleUpdateInfo().NeedCacheSpace = m_iNeedCacheSpace;
        m_ResDepthData.GetBundleUpdateInfo().AdditionCacheSpace = m_iAdditionCacheSpace;
        
        m_ResDepthData.Save_NowBundleUpdateDataToFile(m_ToolMain.m_strWriterBundleUpdateFolderPath, m_ToolMain.m_strWriterBundleUpdateFileAllName);
        m_BundleInfoPopUp.ResetBundleAccessVersion();
        this.gameObject.SetActive(false);
    }

    public void OnNewversionDataMoveOk()
    {
		// The target root is the platform path plus the selected version-data folder;
		// Save_NewVersionDataToFolder adds versiondata/<version> below it.
		string tempNowFolder = $"{m_ToolMain.m_strWriterBundleFlatformPath}/{m_strVersionDataFolder}";
		m_ResDepthData.Save_NewVersionDataToFolder(tempNowFolder, m_ToolMain.GetMainPath(), m_ToolMain.m_strWriterBundleListFileAllName, m_ToolMain.m_strBundleListFolderName, m_ToolMain.m_strWriterBundleListTextName, m_iNowVersion);
		this.gameObject.SetActive(false);
	}
	#endregion
	#region OnEvent영역(Input)
	private void OnChangeVersion()
    {
        CheckValue();
    }

    private void OnChangeNeedCacheSpace()
    {
        CheckValue();
    }

    private void OnChangeAdditionCacheSpace()
    {
    }

	public void OnClickNewVersionFolderList()
	{
		m_strVersionDataFolder = m_NewVersionFileFolder.value;
	}
	#endregion
	#region 값 체크
	private void AddMessage(string strMsg)
    {
        m_MessageLabel.text += strMsg;
        m_MessageLabel.text += "\n";
    }

    private void ClearMessage()
    {
        m_MessageLabel.text = null;
    }

    /// <summary>
    /// Rebuilds the message label from scratch, with one line per field in a fixed order.
    /// </summary>
    private void CheckValue()
    {
        this.ClearMessage();

        //AccessVersion체크
        this.CheckVersionValue();
        //NeedSpaceValue 체크
        this.CheckNeedCacheSpaceValue();
        //AdditionCacheSpace 체크
        this.CheckAdditonCacheSpaceValue();
    }


	/// <summary>
	/// Non-numeric input counts as version 0, and the result is compared with the stored
	/// AccessVersion. With stored 3, input "4" reports Success, "3" reports equal, and "2" reports
	/// small. The method always returns true.
	/// </summary>
	private bool CheckVersionValue()
	{
		//버전숫자가 0일경우 App버전이 된다. ( 고로 0일 경우는 오류로 보지 않는다. )
		m_iNowVersion = 0;
		if (int.TryParse(m_UpdateInfoInput.value, out m_iNowVersion) == false)
		{
			m_iNowVersion = 0;
		}


        int iSaveVersion = m_ResDepthData.GetBundleUpdateInfo().AccessVersion;

		//현재 버전과, 저장 버전의 대소 체크
		if (iSaveVersion < m_iNowVersion)
        {
			//저장 번들 버전이 작아야만 정상적인 위치이다.
            m_strMsg = $"Access Version : Success";
        }
        else if (iSaveVersion == m_iNowVersion)
        {
            //버전 값이 같음
            m_strMsg = $"{"Access Version : The Version values are the equal !!"}";
        }
        else
        {
            //버전 값이 적음(오류)
            m_strMsg = $"{"Access Version : The Version value is small !!"}";
        }

        this.AddMessage(m_strMsg);

        return true;
    }
    /// <summary>
    /// Non-numeric input becomes 1, which passes. Zero or a negative number reports an error, but
    /// the value is kept for saving.
    /// </summary>
    private bool CheckNeedCacheSpaceValue()
    {
        m_iNeedCacheSpace = 1;
		if (int.TryParse(m_NeedCacheSpaceInput.value, out m_iNeedCacheSpace) == false)
		{
			m_iNeedCacheSpace = 1;
        }

		if (m_iNeedCacheSpace == 0 || m_iNeedCacheSpace < 0)
        {
			m_strMsg = $"{"Need Cache Space : Value Error"}";
        }
        else
        {
            m_strMsg = $"{"Need Cache Space : Success"}";
        }

        this.AddMessage(m_strMsg);

        return true;
    }
    /// <summary>
    /// Non-numeric input becomes 0, which passes; only negative values report an error.
    /// </summary>
    private bool CheckAdditonCacheSpaceValue()
    {

        m_iAdditionCacheSpace = 0;
        if(int.TryParse(m_AdditionCacheSpaceInput.value, out m_iAdditionCacheSpace) == false)
        {
			m_iAdditionCacheSpace = 0;
        }

        
        if(m_iAdditionCacheSpace < 0)
        {            
            m_strMsg = $"{"Addition Cache Space : Value Error"}";
        }
        else
        {
            m_strMsg = $"{"Addition Cache Space : Success"}";
        }
        
        this.AddMessage(m_strMsg);

        return true;
    }
	#endregion

    #region BundleDepthInfo UI타입으로 변경함수
    /// <summary>
    /// Keeps the data holder and shows its current values right-aligned to width 7 in the labels
    /// (12 becomes "     12"), then copies them into the inputs as editable text.
    /// </summary>
    public void SetFileInfoData(EditorResDepthData depthData)
    {
        m_ResDepthData = depthData;

        int iAccessVersion = m_ResDepthData.GetBundleUpdateInfo().AccessVersion;
        int iNeedCacheSpace = m_ResDepthData.GetBundleUpdateInfo().NeedCacheSpace;
        int iAdditionCacheSpace = m_ResDepthData.GetBundleUpdateInfo().AdditionCacheSpace;

        m_AccessVersionLabel.text = $"{iAccessVersion,7}";
        m_NeedCacheSpaceLabel.text = $"{iNeedCacheSpace,7}";
        m_AdditionCacheSpaceLabel.text = $"{iAdditionCacheSpace,7}";
        
        m_UpdateInfoInput.value = iAccessVersion.ToString();
        m_NeedCacheSpaceInput.value = iNeedCacheSpace.ToString();
        m_AdditionCacheSpaceInput.value = iAdditionCacheSpace.ToString();
    }
    #endregion
}

/// <summary>
/// Component with empty Awake and Update; it adds no behaviour of its own.
/// </summary>
public class ListItemData : MonoBehaviour
{
    void Awake()
    {
        
    }
    
    void Update()
    {
        
    }
}
