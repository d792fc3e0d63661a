/*
 * Loads Unity assets by path and caches them in two-level tables, keyed first by a folder key and
 * then by a file name, both split from the lowercased path. GetResData checks the removable cache,
 * then Resources.Load, then the download cache outside local-resource mode, and caches what it
 * finds; GetResNotRemoveData does the same against a table that DestroyRes leaves alone. LoadAsync
 * queues requests on pooled ResourceAsyncLoad components, and a coroutine started in Start
 * dequeues at most one per frame. Each request then instantiates a character part, calls back and
 * returns its loader to the pool.
 */
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;

using System.Text;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

public class BundleSceneData
{
	public int generalTypeCode;
	public string bundlePath;
	public string bundleName;
	public int version;
}

/// <summary>
/// Maps file names to loaded objects for one folder key. AddResData keeps the first object stored
/// under a name and ignores later ones, and FindResData returns null for an unknown name.
/// </summary>
public sealed class EodResourceData
{
	public Dictionary<string, UnityEngine.Object> m_DicBundleMainData = new Dictionary<string, UnityEngine.Object>();
	
	public void AddResData(string strResName, UnityEngine.Object resData)
	{
		if (m_DicBundleMainData.ContainsKey(strResName) == false)
		{
			m_DicBundleMainData[strResName] = resData;
		}
	}
	
	public void ClearResData( string strResName )
	{
		m_DicBundleMainData.Remove(strResName);
	}
	
	public void ClearResDataAll()
	{
		m_DicBundleMainData.Clear();
	}
	
	public UnityEngine.Object FindResData( string strResName )
	{
		if (m_DicBundleMainData.ContainsKey(strResName))
		{
			return m_DicBundleMainData[strResName];
		}
		
		return null;
	}
}

public sealed class EodResourceManager : MonoBehaviour
{
	public static class GameObjectName
	{
		public const string	Owner = "ResourceManager";
	}
	
	private string					strAllPath = null;
	
	public bool BundleListDwonLoadState
	{
		get { return bBundleListDownLoadState; }
		set { bBundleListDownLoadState = value; }
	}
	
	private bool bBundleListDownLoadState = false;
	private BundleDownDataResult bundleDownDataResult;
	
	public bool BundleScriptDownLoadState
	{
		get; set;
	}
	
	/// <summary>
	/// Returns the instance held by EodGameManager; ResourceAsyncLoad.Create also goes through
	/// this, so that manager must exist first.
	/// </summary>
	public static EodResourceManager Get
	{
		get
		{
			return EodGameManager.Get.ResourceManager;
		}
	}
	
	/// <summary>
	/// Number of loaders created ahead of time in Start. LoadAsync creates more when the pool is
	/// empty, and finished loaders return to the pool, so the pool can grow beyond this count.
	/// </summary>
	[SerializeField]
	int minPoolCount = 20;
	
	// 초기화
	void Start()
	{
		for (int i = 0; i < this.minPoolCount; i++)
		{
			EodResourceManager.ResourceAsyncLoad loadData = EodResourceManager.ResourceAsyncLoad.Create();
			this.freePool.Enqueue(loadData);
		}
		
		// Without this coroutine, queued LoadAsync requests are never processed; Clear restarts it
		// after stopping all coroutines.
		this.StartCoroutine(this.ProcessAsyncLoad());
	}
	
	/// <summary>
	/// GetResPath tries these in this order, so a .wav file wins over an .ogg or .mp3 with the same
	/// base name.
	/// </summary>
	string[] strSoundFiles = new string[]{ ".wav", ".ogg", ".mp3" };
	string[] strBundleTok = new string[]{ ";" };
	string[] strResTok = new string[]{ "GameData/", "/" };
	
	Color m_LoadTextureColor = new Color( 26f/255f, 1f, 208f/255f);
	Color m_LoadSoundColor = new Color( 251f/255f, 150f/255f, 22f/255f);
	Color m_LoadResourcesColor = new Color( 0f, 73f/255f, 34f/255f);

	/// <summary>
	/// Removable cache: DestroyRes clears it completely, and DestroyMonsterRes removes the folder
	/// keys listed in m_dicMonsterResTable.
	/// </summary>
	private Dictionary<string, EodResourceData> resTable = new Dictionary<string, EodResourceData>();
	/// <summary>
	/// Persistent cache: filled only through the bNotRemove paths and emptied only by
	/// DestroyNotRemoveRes.
	/// </summary>
	private Dictionary<string, EodResourceData> resNotRemoveTable = new Dictionary<string, EodResourceData>();
	
	/// <summary>
	/// Each entry stores the same string as key and value; DestroyMonsterRes uses the values as
	/// resTable keys to remove.
	/// </summary>
	private Dictionary<string, string> m_dicMonsterResTable = new Dictionary<string, string>();
	
	/// <summary>
	/// asyncQueue holds requests waiting for ProcessAsyncLoad, and freePool holds idle loaders for
	/// LoadAsync to reuse.
	/// </summary>
	private Queue<ResourceAsyncLoad> asyncQueue = new Queue<ResourceAsyncLoad>();
	private Queue<ResourceAsyncLoad> freePool = new Queue<ResourceAsyncLoad>();
	
	//데이터 경로와 번들네임 매칭 데이터.
	List<string> listKeyName = new List<string>(); 
	
	/// <summary>
	/// Creates the folder's EodResourceData on first use and adds the object under its file name;
	/// since EodResourceData ignores duplicates, a second load of the same name keeps the first
	/// object. When bMonster is set and the folder is new, the folder key is recorded for
	/// DestroyMonsterRes, unless the monster table already holds the file name as a key. A monster
	/// load into a folder that is already cached records nothing.
	/// </summary>
	private void AddResData(string strPathKey, string strResName, UnityEngine.Object ObjData, bool bMonster)
	{
		// 캐쉬된 파일인지 체크
		if (this.resTable.ContainsKey(strPathKey) == false)
		{
			EodResourceData bundleResData = new EodResourceData();
			
			bundleResData.AddResData( strResName, ObjData );
			
			this.resTable[strPathKey] = bundleResData;
			
			if( bMonster && m_dicMonsterResTable.ContainsKey(strResName) == false )
			{
				m_dicMonsterResTable[strPathKey] = strPathKey;
			}
		}
		else
		{
			EodResourceData bundleResData = this.resTable[strPathKey];
			if( null == bundleResData )
			{
				bundleResData = new EodResourceData();
				this.resTable[strPathKey] = bundleResData;
				
				if( bMonster && m_dicMonsterResTable.ContainsKey(strResName) == false )
				{
					m_dicMonsterResTable[strResName] = strResName;
				}
			}
			
			bundleResData.AddResData( strResName, ObjData );
		}
	}

	/// <summary>
	/// Same folder-then-name caching as AddResData, but into the persistent table and with no
	/// monster tracking.
	/// </summary>
	private void AddResNotRemoveData(string strPathKey, string strResName, UnityEngine.Object ObjData)
	{
		// 캐쉬된 파일인지 체크
		if (this.resNotRemoveTable.ContainsKey(strPathKey) == false)
		{
			EodResourceData bundleResData = new EodResourceData();

			bundleResData.AddResData( strResName, ObjData );

			this.resNotRemoveTable[strPathKey] = bundleResData;
		}
		else
		{
			EodResourceData bundleResData = this.resNotRemoveTable[strPathKey];
			if( null == bundleResData )
			{
				bundleResData = new EodResourceData();
				this.resNotRemoveTable[strPathKey] = bundleResData;
			}

			bundleResData.AddResData( strResName, ObjData );
		}
	}
	
	public void Clear()
	{
		// Queued requests are dropped without their callbacks running, and their loaders go back
		// to the pool.
		while (this.asyncQueue.Count > 0)
		{
			ResourceAsyncLoad loadData = this.asyncQueue.Dequeue();
			this.freePool.Enqueue(loadData);
		}
		
		// This also stops loads already dequeued and waiting for their frame, so their callbacks
		// never run and their loaders are not pooled again; LoadAsync creates new ones as needed.
		// ProcessAsyncLoad must be restarted, or new requests would stay queued.
		StopAllCoroutines();
		
		this.StartCoroutine(this.ProcessAsyncLoad());
	}
	
	// 리소스 데이터에서 키와 밸류를 가져옴.
	public bool GetKeyValueFromDataPath( string path, out string strKey, out string strValue )
	{
		strKey = null;
		strValue = null;
		
		bool bGood = false;
		
		// The path is lowercased before the case-sensitive split, so every '/' separates pieces.
		// Tracing "GameData/Char/Body/Hero": the pieces are gamedata, char, body and hero; the
		// value is "hero", and the key joins the pieces between the first and the last, giving
		// "char/body".
		string strPath = path.ToLower();

		StringBuilder sb = new StringBuilder();

		string[] aryRes = strPath.Split(strResTok, System.StringSplitOptions.None);
		
		int lastIndex = aryRes.Length -1;
		
		strValue = aryRes[ lastIndex ];
		
		// 키조합 구한다.
		if( 2 <= aryRes.Length )
		{
			for( int i=1; i<lastIndex; ++i )
			{
				sb.Append( aryRes[i] );
				if( i < (lastIndex-1) )
				{
					sb.Append("/");
				}
			}
			
			bGood = true;
		}
		
		strKey = sb.ToString().ToLower();
		
		return bGood;
	}
	
	// 캐쉬를 가져오기
	private UnityEngine.Object FindRes(string path)
	{
		// Uses the same key and value split that the Load methods store under, so paths that
		// differ only in letter case find the same entry.
		string strPath = path.ToLower();
		
		string strKey = null;
		string strValue = null;
		UnityEngine.Object objData = null;
		
		GetKeyValueFromDataPath( strPath, out strKey, out strValue );
		
		// 캐쉬된 파일인지 체크
		if (this.resTable.ContainsKey(strKey))
		{
			EodResourceData bundleData = this.resTable[strKey];
			objData = bundleData.FindResData( strValue );
		}
		
		return objData;
	}
	
	private UnityEngine.Object FindResNotRemove(string path)
	{
		string strPath = path.ToLower();

		string strKey = null;
		string strValue = null;
		UnityEngine.Object objData = null;
		
		GetKeyValueFromDataPath( strPath, out strKey, out strValue );

		// 캐쉬된 파일인지 체크
		if (this.resNotRemoveTable.ContainsKey(strKey))
		{
			EodResourceData bundleData = this.resNotRemoveTable[strKey];
			objData = bundleData.FindResData( strValue );
		}
		
		return objData;
	}
	
	// 로컬데이터 경로
	public string GetResPath(string strResPath, eResFileType eFileType = eResFileType.Prefab)
	{
		// Only used in local-resource mode; any other download type returns null, and file types
		// missing from the switch also return null.
		if (EodGameManager.Get.DataDownLoadType != eDataDownLoadType.LocalResourceLoad)
		{
			return null;
		}

		string strPathName = null;

		switch (eFileType)
		{
			case eResFileType.Prefab :
			case eResFileType.Effect :
				strPathName = String.Format("Assets/LocalData/{0}.prefab", strResPath);
				break;
			case eResFileType.Text :
				strPathName = String.Format("Assets/LocalData/{0}.txt", strResPath);
				break;
			case eResFileType.Texture :
				strPathName = String.Format("Assets/LocalData/{0}.psd", strResPath);
				break;
			case eResFileType.Sound :
				{
					// Returns the first candidate whose file exists. If none exists, the loop ends
					// on the .mp3 path, and that path is returned anyway.
					for (int i = 0; i < this.strSoundFiles.Length; i ++)
					{
						strPathName = String.Format("Assets/LocalData/{0}{1}", strResPath, strSoundFiles[i]);
						if (System.IO.File.Exists(strPathName) == false)
						{
							continue;
						}

						break;
					}
				}
				break;
			case eResFileType.Bytes :
				strPathName = String.Format("Assets/LocalData/{0}.bytes", strResPath);
				break;
		}

		return strPathName;
	}

	// 리소스 데이터 가져오기
	public UnityEngine.Object GetResData(string path, eResFileType eFileType = eResFileType.Prefab, bool bMonster = false)
	{
		// step 1: 캐쉬된 파일인지 체크
		UnityEngine.Object objData = null;
		
		// A cache hit returns at once without calling Resources.Load again.
		objData = this.FindRes(path);

		// step 2: 로컬 캐쉬에 잇는 파일을 읽어들인다
		if (objData == null)
		{
			// step 2: 캐쉬된 파일없으면 Resources->LOCAL에서 찾기
			objData = this.LoadLocalResData(path, eFileType, false, bMonster);
			// Both load steps store what they find in resTable, so the next call for this path is
			// answered by FindRes.
			if (objData == null)
			{
				// step 3: 캐쉬된 파일없고 Resources->LOCAL에도 없으면 Cache 폴더에서 찾기(네트워크 다운 파일)
				if (EodGameManager.Get.DataDownLoadType != eDataDownLoadType.LocalResourceLoad)
				{
					objData = this.LoadCacheResData(path, false, bMonster);
				}
			}
		}
		
		return objData;
	}
	
	public UnityEngine.Object GetResNotRemoveData(string path, eResFileType eFileType = eResFileType.Prefab)
	{
		// step 1: 캐쉬된 파일인지 체크
		UnityEngine.Object objData = null;

		// Looks only in the persistent table, so an object already cached in resTable is loaded
		// again and cached separately here.
		objData = this.FindResNotRemove(path);

		// step 2: 로컬 캐쉬에 잇는 파일을 읽어들인다
		if (objData == null)
		{
			// step 2: 캐쉬된 파일없으면 Resources->LOCAL에서 찾기
			objData = this.LoadLocalResData(path, eFileType, true, false);

			// step 3: 캐쉬된 파일없고 Resources->LOCAL에도 없으면 Cache 폴더에서 찾기(네트워크 다운 파일)
			if (objData == null)
			{
				if (EodGameManager.Get.DataDownLoadType != eDataDownLoadType.LocalResourceLoad)
				{
					objData = this.LoadCacheResData(path, true, false);
				}
			}
		}

		return objData;
	}
	
	/// <summary>
	/// Only queues the request. Nothing loads until ProcessAsyncLoad dequeues it on a later frame,
	/// and the callback runs on the frame after that.
	/// </summary>
	public void LoadAsync(int generalTypeCode, string path, PelveBex.EvilOfDarkness.Client.Define.Part.eType partType, System.Action<GameObject> callback)
	{
		ResourceAsyncLoad loadData;
		if (this.freePool.Count > 0)
		{
			loadData = this.freePool.Dequeue();
		}
		else
		{
			loadData = EodResourceManager.ResourceAsyncLoad.Create();
		}
		
		loadData.path = path;
		loadData.partType = partType;
		loadData.generalCode = generalTypeCode;
		loadData.callback = callback;
		
		this.asyncQueue.Enqueue(loadData);
	}
	
	// 게임 오브젝트를 로드
	public GameObject LoadGameData(string path, int nLoadKind = 0 )
	{
		GameObject objLoad = null;
		
		bool bNotRemove = false;
		bool bMonster = false;
		
		// nLoadKind 1 uses the persistent cache and 2 the removable cache with monster tracking;
		// any other value, including the default 0, uses the removable cache without tracking.
		if( nLoadKind == 1 )
		{
			bNotRemove = true;
		}
		else if( nLoadKind == 2 )
		{
			bMonster = true;
		}
		
		if( bNotRemove )
		{
			objLoad = this.GetResNotRemoveData(path) as GameObject;
		}
		else
		{
			objLoad = this.GetResData( path, eResFileType.Prefab, bMonster ) as GameObject;
		}
		
		if (objLoad == null)
		{
			return null;
		}
		
		GameObject objInstance = GameObject.Instantiate(objLoad);
		// Instantiate adds a "(Clone)" suffix to the copy's name; this assignment gives the copy
		// the prefab's name without it.
		objInstance.name = objLoad.name;
		
		objInstance.transform.localPosition = objLoad.transform.localPosition;
		objInstance.transform.localRotation = objLoad.transform.localRotation;
		objInstance.transform.localScale = objLoad.transform.localScale;

		objInstance.layer = objLoad.layer;
		
		return objInstance;
	}
	
	/// <summary>
	/// Instantiates a prefab the caller already holds, skipping all cache lookups, with the same
	/// name and transform copy as LoadGameData.
	/// </summary>
	public GameObject LoadPlayerGameData(GameObject objPrefab)
	{
		GameObject objInstance = GameObject.Instantiate(objPrefab);
		objInstance.name = objPrefab.name;

		objInstance.transform.localPosition = objPrefab.transform.localPosition;
		objInstance.transform.localRotation = objPrefab.transform.localRotation;
		objInstance.transform.localScale = objPrefab.transform.localScale;
		
		objInstance.layer = objPrefab.layer;
		
		return objInstance;
	}

	/// <summary>
	/// Same as LoadGameData with nLoadKind 0; the part's EodPart fields are not set.
	/// </summary>
	public GameObject LoadPartsGameDataNew(string path)
	{
		GameObject objLoad = null;

		objLoad = this.GetResData(path, eResFileType.Prefab, false ) as GameObject;

		if (objLoad == null)
		{
			return null;
		}

		GameObject objInstance = GameObject.Instantiate(objLoad);
		objInstance.name = objLoad.name;

		objInstance.transform.localPosition = objLoad.transform.localPosition;
		objInstance.transform.localRotation = objLoad.transform.localRotation;
		objInstance.transform.localScale = objLoad.transform.localScale;

		objInstance.layer = objLoad.layer;

		return objInstance;
	}
	
	/// <summary>
	/// Instantiates a part and tags it for bone attachment. Returns null when the prefab does not
	/// resolve; a resolved prefab must carry an EodPart component.
	/// </summary>
	public GameObject LoadPartsGameData(ResourceAsyncLoad data)
	{
		string path = data.path;
		int generalCode = data.generalCode;
		PelveBex.EvilOfDarkness.Client.Define.Part.eType partType = data.partType;
		
		// Looked up before the prefab because the bone chosen for Weapon and SubWeapon depends on
		// the character's class.
		PelveBex.EvilOfDarkness.GameDatascript.Character gameDataCharacter = EodGameDatascriptManager.Get.CharacterTable.GetData(generalCode);
		
		GameObject objLoad = null;
		
		objLoad = this.GetResData( path, eResFileType.Prefab, false ) as GameObject;
		
		if (objLoad == null)
		{
			return null;
		}
		
		GameObject objInstance = GameObject.Instantiate(objLoad);
		objInstance.name = objLoad.name;
		
		objInstance.transform.localPosition = objLoad.transform.localPosition;
		objInstance.transform.localRotation = objLoad.transform.localRotation;
		objInstance.transform.localScale = objLoad.transform.localScale;
		
		objInstance.layer = objLoad.layer;
		
		if( objInstance != null )
		{
			// Head, Face, Body and Special only record the part type; part types not listed leave
			// the EodPart untouched.
			switch( partType )
			{
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.Head:
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.Face:
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.Body:
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.Special:
					objInstance.GetComponent<EodPart>().partType = partType;
					break;
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.Weapon:

					objInstance.GetComponent<EodPart>().partType = partType;
					
					// A Healer uses one dummy bone for both weapon slots; other classes attach
					// Weapon to the right hand and SubWeapon to the left.
					if( gameDataCharacter.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Healer )
					{
						objInstance.GetComponent<EodPart>().boneName = "Weapon_Dummy001";
					}
					else
					{
						objInstance.GetComponent<EodPart>().boneName = "R_Hand_Dummy001";
					}
					
					break;
				case PelveBex.EvilOfDarkness.Client.Define.Part.eType.SubWeapon:

					objInstance.GetComponent<EodPart>().partType = partType;
					
					if( gameDataCharacter.classType == PelveBex.EvilOfDarkness.Define.Character.eClass.Healer )
					{
						objInstance.GetComponent<EodPart>().boneName = "Weapon_Dummy001";
					}
					else
					{
						objInstance.GetComponent<EodPart>().boneName = "L_Hand_Dummy001";
					}
					
					break;
			}
		}
		
		return objInstance;
	}
	
	// 오디오 클립을 로드
	public AudioClip LoadSoundClip(string path)
	{
		// Null when nothing is found, or when the found object is not an AudioClip; LoadTexture
		// works the same way for Texture.
		AudioClip audioClip = this.GetResData(path, eResFileType.Sound) as AudioClip;
		return audioClip;
	}
	
	// 텍스처를 로드
	public Texture LoadTexture(string path)
	{
		Texture texture = this.GetResData(path, eResFileType.Texture) as Texture;
		return texture;
	}
	
	// 로딩중인지 체크하고 리턴
	public bool HasResourceAsyncLoad
	{
		get
		{
			// Counts only queued requests. A request already dequeued and waiting its frame in
			// LoadResourceAsync is not counted, so this can read false before the last callback
			// runs.
			return this.asyncQueue.Count > 0 ? true : false;
		}
	}
	
	private IEnumerator ProcessAsyncLoad()
	{
		// Runs for the component's lifetime and starts at most one load per frame, so a burst of N
		// requests takes N frames to start.
		while (true)
		{
			// 비동기 로딩 처리
			if (this.asyncQueue.Count > 0)
			{
				ResourceAsyncLoad loadData = this.asyncQueue.Dequeue();
				StartCoroutine(this.LoadResourceAsync(loadData));
			}
			
			yield return null;
		}
	}
	
	public UnityEngine.Object LoadCacheResData(string path, bool bNotRemove = false, bool bMonster = false)
	{
		UnityEngine.Object bundleData = null;
		
		// Tries the download manager's cache file first and falls back to Resources.Load with the
		// raw path; whatever is found is cached under the key and value split from the same path.
		bundleData = EodBundleDownloadManager.Get.Load_ResourceFromCacheFile(path);
		
		string strKey = null;
		string strValue = null;
		
		GetKeyValueFromDataPath(path, out strKey, out strValue);
		
		// step 3: 캐쉬에도 파일이 없으면 순수하게 Resources 폴더 안에서만 검색
		if (bundleData == null)
		{
			// step 2: 캐쉬된 파일없으면 Resources->에서 찾기
			string 		strPathName = path;
			bundleData = UnityEngine.Resources.Load( strPathName );
		}
		
		if (bundleData != null)
		{
			if( bNotRemove == true )
			{
				AddResNotRemoveData(strKey, strValue, bundleData);
			}
			else
			{
				AddResData(strKey, strValue, bundleData, bMonster);
			}
		}
		
		return bundleData;
	}
	
	public UnityEngine.Object LoadLocalResData(string path, eResFileType eFileType = eResFileType.Prefab, bool bNotRemove = false, bool bMonster = false)
	{
		UnityEngine.Object objLocalData = null;
		
		if (objLocalData == null)
		{
			// step 2: 캐쉬된 파일없으면 Resources->LOCAL에서 찾기
			string 		strPathName = path;
			// Resources.Load takes a path relative to a Resources folder, without the file
			// extension, and returns null when nothing is found there.
			objLocalData = UnityEngine.Resources.Load( strPathName );
		}
		
		if (objLocalData != null)
		{
			string strKey = null;
			string strValue = null;
			
			GetKeyValueFromDataPath(path, out strKey, out strValue);
			
			if( bNotRemove == true )
			{
				AddResNotRemoveData(strKey, strValue, objLocalData);
			}
			else
			{
				AddResData(strKey, strValue, objLocalData, bMonster);
			}
		}
		
		return objLocalData;
	}
	
	private IEnumerator LoadResourceAsync(ResourceAsyncLoad data)
	{
		// Waits one frame first, so the callback never runs in the frame the request was dequeued.
		yield return null;
		
		GameObject resourceObj = LoadPartsGameData(data);
		
		// The callback receives null when the prefab did not resolve.
		data.callback(resourceObj);
		
		// Pooled only after its callback returns; its fields keep the last request's values until
		// LoadAsync overwrites them.
		this.freePool.Enqueue(data);
	}
	
	private IEnumerator LoadResourceAsyncNew(ResourceAsyncLoad data)
	{
		GameObject resourceObj = LoadPartsGameData(data);
		
		data.callback(resourceObj);
		
		yield return null;
	}

	// Destory
	public void DestroyRes()
	{
		// Leaves m_dicMonsterResTable as it is; a later DestroyMonsterRes skips keys that are no
		// longer in resTable.
		this.resTable.Clear();
	}

	public void DestroyNotRemoveRes()
	{
		this.resNotRemoveTable.Clear();
	}
	
	public void DestroyMonsterRes()
	{
		foreach(string strKey in m_dicMonsterResTable.Values )
		{
			if( resTable.ContainsKey( strKey ) )
			{
				resTable.Remove( strKey );
			}
		}
		
		m_dicMonsterResTable.Clear();
	}
	
	// 리소스 비동기 로드시 사용하는 클래스
	public sealed class ResourceAsyncLoad : MonoBehaviour
	{
		public string path = string.Empty;
		
		public PelveBex.EvilOfDarkness.Client.Define.Part.eType partType;
		public int generalCode = 0;
		public Action<GameObject> callback = null;
		
		// 비동기 리소스 클래스 생성
		public static ResourceAsyncLoad Create()
		{
			// Each loader is its own GameObject parented under the manager, so destroying the
			// manager also destroys all pooled loaders.
			GameObject go = new GameObject();
			
			ResourceAsyncLoad loadData = go.AddComponent<ResourceAsyncLoad>();
			loadData.transform.parent = EodResourceManager.Get.transform;
			
			return loadData;
		}
	}
}

/// <summary>
/// Holds a list of integers that starts empty, so callers can add to it without a null check.
/// </summary>
public sealed class MonsterClearGroup
{
	public List<int>	lstClearMonsterIndexs = new List<int>();
}
