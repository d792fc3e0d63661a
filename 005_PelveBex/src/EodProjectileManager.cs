/*
 * Pools projectile objects by projectile code and prepares projectile prefabs loaded from the
 * GameData/Projectile folder. GenerateProjcetile hands out a queued instance when one is
 * available, and otherwise loads and configures a new one synchronously. Release deactivates an
 * instance and queues it again under its data's key name. Load starts an asynchronous load whose
 * callback pairs each loaded object with the data queued by the matching Load call, while LoadNew
 * does the same configuration synchronously. Every configured instance becomes an inactive child
 * of this manager with its data, event list and resources prepared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodProjectileManager : MonoBehaviour {
	public static class GameObjectName {
		public const string Owner = "ProjectileManager";
	}

	/// <summary>
	/// Maps a projectile code to inactive instances ready for reuse; GetOrCreatePool creates each
	/// queue on first use.
	/// </summary>
	private Dictionary<string, Queue<EodProjectile>> poolTable = new Dictionary<string,Queue<EodProjectile>> ();
	/// <summary>
	/// Holds data for pending asynchronous loads, in the order Load was called.
	/// </summary>
	private Queue<Projectile> loadingDataQueue = new Queue<Projectile> ();

	public static EodProjectileManager Get {
		get {
			return EodGameManager.Get.ProjectileManager;
		}
	}

	public void LoadNew( string projectileCode ) {
		// Loads and configures immediately, and uses PrepareResourceNew where the asynchronous
		// path uses PrepareResource.
		var projectileData = EodGameDatascriptManager.Get.ProjectileTable.GetData(projectileCode);
		var resourcePath = "GameData/Projectile/" + projectileData.resource;
		var effectObj =  EodResourceManager.Get.LoadPartsGameDataNew(resourcePath);
    	OnLoadingCompleteNew( effectObj, projectileData );
	}
	
	//! 이펙트 프리로드
	public void Load( string projectileCode) {
		var projectileData = EodGameDatascriptManager.Get.ProjectileTable.GetData(projectileCode);
		var resourcePath = "GameData/Projectile/" + projectileData.resource;
		loadingDataQueue.Enqueue(projectileData);

		// The completion callback receives only the loaded object, so its matching data comes from
		// loadingDataQueue.
		EodResourceManager.Get.LoadAsync(0, resourcePath, PelveBex.EvilOfDarkness.Client.Define.Part.eType.Invalid, OnLoadingComplete);
	}
	
	//! 이펙트 생성
	public EodProjectile GenerateProjcetile( string projectileCode) {

		// Instances are handed out inactive, whether fresh or deactivated by Release, so the
		// caller activates them. Null is returned when the code has no data or the prefab fails to
		// load.
		Queue<EodProjectile> queue = GetOrCreatePool ( projectileCode ); 
		if ( queue.Count > 0 ) {
			return queue.Dequeue ();
		}

		return CreateProjectile( projectileCode );
	}

	//! 이펙트 회수
	public void Release( EodProjectile projectile ) {

		// The pool is looked up by Data.keyName through the indexer, so a pool under that key must
		// already exist; GenerateProjcetile creates pools keyed by the code it is given.
		string projectilekeyName = projectile.Data.keyName;

		projectile.gameObject.SetActive(false);
		poolTable[projectilekeyName].Enqueue(projectile);
	}

	public void Clear() {
		// Destroys every child, pooled or not, and Unity defers the destruction to the end of the
		// frame. The pools are emptied as well, so no destroyed instance is handed out later.
		foreach( Transform child in transform ) {
			Object.Destroy( child.gameObject );
		}
		poolTable.Clear();
	}

	private void OnLoadingComplete( GameObject projectileObj ) {

        // FIFO pairing with the order of Load calls, kept when the prefab did not load.
        Projectile projectileData = loadingDataQueue.Dequeue();
		if ( projectileObj == null ) {
			return;
		}

		// The loaded prefab is expected to carry an EodProjectile component.
		EodProjectile projectile = projectileObj.GetComponent<EodProjectile>();

        projectile.transform.parent = transform;
        projectile.name = projectileData.keyName;
        projectile.gameObject.SetActive(false);

		projectile.Data = projectileData;
		projectile.BuildEventList();
       	projectile.PrepareResource();
	}

	private void OnLoadingCompleteNew( GameObject projectileObj, Projectile projectileData ) {

		EodProjectile projectile = projectileObj.GetComponent<EodProjectile>();

        projectile.transform.parent = transform;
        projectile.name = projectileData.keyName;
        projectile.gameObject.SetActive(false);

		projectile.Data = projectileData;
		projectile.BuildEventList();
       	projectile.PrepareResourceNew();
	}

	private Queue<EodProjectile> GetOrCreatePool( string projectileCode )	{
		Queue<EodProjectile> pool = null;
		
		// Creates and registers an empty queue the first time a code is seen, so later Release
		// calls under that key find it.
		if( false == poolTable.ContainsKey( projectileCode ) ) {
			pool = new Queue<EodProjectile> ();
			poolTable.Add ( projectileCode, pool );
		}
		
		return poolTable[projectileCode];
	}

	private EodProjectile CreateProjectile(string projectileCode) {

		Projectile projectileData = EodGameDatascriptManager.Get.ProjectileTable.GetData(projectileCode);
		if ( null == projectileData ) {
			return null;
		}

		var resourcePath = "GameData/Projectile/" + projectileData.resource;
		EodProjectile projectile = null;

		// Synchronous load; a null result leaves projectile null and nothing is added to any pool.
		var effectObj = EodResourceManager.Get.LoadGameData( resourcePath, 0 );
		if( effectObj != null ) {
			projectile = effectObj.GetComponent<EodProjectile>();

		    projectile.transform.parent = transform;
		    projectile.name = projectileData.keyName;
		    projectile.gameObject.SetActive(false);
		
			projectile.Data = projectileData;
			projectile.BuildEventList();
	    	projectile.PrepareResourceNew();
		}
		return projectile;
	}
}
