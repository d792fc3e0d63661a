/*
 * Keeps the scene's game entities as children of one Unity object and answers the ally, enemy,
 * distance and range queries that combat and AI code run over them. Entities live in two
 * collections: the entities list, filled by RegisterEntity and walked by the force and distance
 * searches, and m_dicEntitys, a key-to-entity map filled by Attach in the multiplayer
 * transcendence mode or by AddDictionaryEntity and used for key lookups and monster state sync.
 * Keys come from two running counters that InitEntityKey resets. Attach or AttachNetEntity parents
 * an entity here and hides it, RegisterEntity lists it and shows it, and Unregister removes it
 * from both collections. A monster sync round runs GetMonsterActiveStateNetData on the sending
 * side, then ReSetMonsterActiveState once per received record, then EndMonsterActiveState to
 * release the monsters that no record named.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using PelveBex;

public sealed class EodEntityManager : MonoBehaviour
{
	#region Internal Types
	public static class GameObjectName
	{
		public const string Owner = "EntityManager";
	}

	/// <summary>
	/// Comparer for SortedList keys that never reports two keys as equal, because a result of 0 is
	/// turned into 1. This lets GetEnemiesAroundEnemyByDistance and GetSortedEnemiesInRange add
	/// several entities at the same distance, where SortedList.Add would otherwise throw on a
	/// duplicate key. For example, two entities that are both 2.5 away are both kept.
	/// </summary>
	public class DuplicateKeyComparer<TKey> : IComparer<TKey> where TKey : IComparable 
	{
		public DuplicateKeyComparer()
		{
			
		}	
		
		public int Compare(TKey x, TKey y)
		{
			int _Result = x.CompareTo(y);					// CompareTo: 두 객체 비교.
			
			if(_Result == 0)								// x와y가 같으면 
				return 1;
			else
				return _Result;
		}
	}
	
	#endregion

	#region Internal Variables
	/// <summary>
	/// Set by RegisterEntity when the registered entity's InstanceID matches the selected
	/// character, cleared by Unregister on the same match, and read through MyEntity.
	/// </summary>
	private EodEntity	myEntity;
	#endregion
	
	/// <summary>
	/// Entities added by RegisterEntity, in registration order. The force and distance searches
	/// below walk only this list, so an entity known only to m_dicEntitys does not show up in them.
	/// </summary>
	public List<EodEntity> entities = new List<EodEntity>();
	/// <summary>
	/// Entities by their _EntityKey. Filled by Attach in transcendence mode or by
	/// AddDictionaryEntity, and read by the key lookups, the monster sync and SetActiveShadow. A
	/// second entity stored under the same key replaces the first.
	/// </summary>
	public Dictionary<int, EodEntity> m_dicEntitys			= new Dictionary<int, EodEntity>();
	
	/// <summary>
	/// Move records queued by AddActiveMonsterActPacket and filtered by UpdateActMonsterPacket,
	/// which Update calls.
	/// </summary>
	private List<CNetActMoveInfo> m_lstActMonster = new List<CNetActMoveInfo>();

	/// <summary>
	/// Update runs its send step while this value is at least 0.15 and subtracts 0.15 on each pass.
	/// Starting from 0.2, the first check passes and leaves 0.05.
	/// </summary>
	private float m_fNetSendTimeCheck = 0.2f;

	private bool m_bPause = false;

	private int		_EntityKeyMaker		= 100;		// 100번보다 낮은 번호는 Admin Command 나 Debug 용으로 남겨둠.
	/// <summary>
	/// Second key counter, handed out by GetServantKey and used by Attach to build composite keys
	/// for Numbne-grade monsters.
	/// </summary>
	private int		_ServantKeyMaker	= 50000;
	
	/// <summary>
	/// Keys named by ReSetMonsterActiveState during one sync round. EndMonsterActiveState spares
	/// these monsters and then clears the list.
	/// </summary>
	private List<int> m_lstReActiveMonsterKey = new List<int>();
	
	#region Accesssors
	public  bool   PauseState
	{
		get {return m_bPause;}
		set {m_bPause = value;}
	}
	
	/// <summary>
	/// Resolves the manager through EodGameManager on every read, so it only works once
	/// EodGameManager.Get can be reached.
	/// </summary>
	public static EodEntityManager Get
	{
		get
		{
			return EodGameManager.Get.EntityManager;
		}
	}
	
	// 게임 종료시
	public void InitEntityKey()
	{
		// Restores both counters to their starting values, so new keys begin again at 100 and
		// 50000.
		_EntityKeyMaker = 100;	
		_ServantKeyMaker = 50000;	
	}
	
	// 게임 시작시 
	public int GetKey()
	{
		// 매번 100마다 갱신 정책을 바꾸니까 무조건 증가시키자. 
		return _EntityKeyMaker++;
	}
	
	/// <summary>
	/// Returns the current servant counter and then increments it: the first call after
	/// InitEntityKey gives 50000 and the next gives 50001.
	/// </summary>
	public int GetServantKey()
	{
		// 매번 100마다 갱신 정책을 바꾸니까 무조건 증가시키자. 
		return _ServantKeyMaker++;
	}	
	#endregion
	
	/// <summary>
	/// Toggles shadows through both collections. An entity held in both the dictionary and the list
	/// gets SetActiveShadow twice with the same value, and entities without an
	/// EodEntityModelComponent are skipped.
	/// </summary>
	public void SetActiveShadow( bool bActive )
	{
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			if ( entity != null && entity.GetComponent<EodEntityModelComponent>() != null )
				entity.GetComponent<EodEntityModelComponent>().SetActiveShadow( bActive );
		}
		
		foreach (EodEntity entity in entities)
		{
			if ( entity != null && entity.GetComponent<EodEntityModelComponent>() != null )
				entity.GetComponent<EodEntityModelComponent>().SetActiveShadow( bActive );
		}
	}

	#region Data Accessor
	/// <summary>
	/// The indexer inserts or overwrites, so an existing entity under nKey is replaced rather than
	/// causing the throw that Dictionary.Add would give.
	/// </summary>
	public void AddDictionaryEntity( int nKey, EodEntity pEntity )
	{
		m_dicEntitys[ nKey ] = pEntity;
	}
	
	/// <summary>
	/// Returns null for an unknown key instead of throwing.
	/// </summary>
	public EodEntity GetKeyEntity( int nKey )
	{
		EodEntity pEntity = null;
		if ( m_dicEntitys.ContainsKey( nKey ) == true )
			pEntity = m_dicEntitys[ nKey ];
		return pEntity;
	}
	
	public int GetEntityDictionaryCount()
	{
		return m_dicEntitys.Count;
	}	
	
	/// <summary>
	/// Builds a snapshot of every living monster in the dictionary: state is 1 when its GameObject
	/// is active and 0 otherwise, and each position axis is multiplied by 100 and cast to int. Dead
	/// monsters and entities that are not monsters are left out.
	/// </summary>
	public List<MonsterActiveStateNetData> GetMonsterActiveStateNetData()
	{	
		List<MonsterActiveStateNetData> pLstActiveState = new List<MonsterActiveStateNetData>();
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			if ( entity.ClassKind == EClassKind.Monster )
			{
                if (entity.IsDead == false)
                {
                    MonsterActiveStateNetData pMonsterActiveState = new MonsterActiveStateNetData();
				
                    if (entity.gameObject.active == true)
                    {
                        pMonsterActiveState.m_nState = 1;
                    }
                    else
                        pMonsterActiveState.m_nState = 0;
					
                    pMonsterActiveState.m_nEntityKey = entity._EntityKey;
					
                    // The cast truncates toward zero, so 1.237 becomes 123 and -1.237 becomes
                    // -123. ReSetMonsterActiveState divides by 100 again, giving 1.23 and -1.23.
                    pMonsterActiveState.m_nPosX = (int)(entity.Position.x * 100.0f);
                    pMonsterActiveState.m_nPosY = (int)(entity.Position.y * 100.0f);
                    pMonsterActiveState.m_nPosZ = (int)(entity.Position.z * 100.0f);
					
                    pLstActiveState.Add(pMonsterActiveState);
                }
			}
			
		}
		return pLstActiveState;
	}
	
	/// <summary>
	/// Applies one received record. The key is recorded first, even when no entity has it, so that
	/// EndMonsterActiveState knows which monsters were named. A state of 1 also puts the entity
	/// into Idle and reinitialises its option ability; any other state only moves it.
	/// </summary>
	public void ReSetMonsterActiveState( MonsterActiveStateNetData pMonsterActiveState )
	{
		m_lstReActiveMonsterKey.Add( pMonsterActiveState.m_nEntityKey );
		// GetKeyEntity returns null for an unknown key, and then there is nothing to update.
		EodEntity pEntity = GetKeyEntity(pMonsterActiveState.m_nEntityKey );
		if ( pEntity == null )
			return;
		
		Vector3 pos = Vector3.zero;
		pos.x = pMonsterActiveState.m_nPosX / 100.0f;
		pos.y = pMonsterActiveState.m_nPosY / 100.0f;
		pos.z = pMonsterActiveState.m_nPosZ / 100.0f;
		if ( pMonsterActiveState.m_nState == 1 )
		{
			pEntity.ActivateEntityState( EodEntity.eState.Idle );
			pEntity.GetCombateAblility().InitOptionAblility( pEntity );
		}
		pEntity.Position = pos;
	}
	
	/// <summary>
	/// Ends a sync round: it gathers every monster key in the dictionary, removes the keys named
	/// during the round, and then marks each remaining monster dead and releases it. If no record
	/// arrived during the round, the method returns before releasing anything.
	/// </summary>
	public void EndMonsterActiveState()
	{	
		List<int> pLstKeys = new List<int>();
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			if ( entity.ClassKind == EClassKind.Monster )
			pLstKeys.Add( entity._EntityKey );
		}
		
		if ( m_lstReActiveMonsterKey.Count <= 0 )
			return;
		
		foreach ( int nKey in m_lstReActiveMonsterKey )
		{
			EodEntity pEntity = GetKeyEntity(nKey);
			if ( pEntity != null )
				pLstKeys.Remove(pEntity._EntityKey );
		}
		
		// Walks the separate key list rather than the dictionary, and looks each key up again; a
		// key that is no longer in the dictionary is skipped.
		foreach (int nKey in pLstKeys)
		{
			EodEntity pEntity = GetKeyEntity( nKey );
			if ( pEntity == null)
			{
				continue;
			}
			
			pEntity.IsDead = true;
			pEntity.ReleaseEntity();
			
		}
		
		m_lstReActiveMonsterKey.Clear();
	}
	
	/// <summary>
	/// Searches the dictionary linearly for an entity whose Name equals strName and returns null
	/// when none matches. Dictionary enumeration order is not defined, so with duplicate names it
	/// is not fixed which entity comes back.
	/// </summary>
	public EodEntity GetKeyNameEntity( string strName)
	{
		EodEntity pEntity = null;
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			if ( entity.Name == strName )
			{
				pEntity = entity;
				break;
			}
		}
		
		return pEntity;
	}
	
	/// <summary>
	/// Queues a record pairing an entity with an index; UpdateActMonsterPacket reads the queue.
	/// </summary>
	public void AddActiveMonsterActPacket( EodEntity pEntity, int nIndex )
	{
		CNetActMoveInfo pNetMoveInfo = new CNetActMoveInfo();
		pNetMoveInfo.m_pEntity = pEntity;
		pNetMoveInfo.m_nIndex = nIndex;
		m_lstActMonster.Add(pNetMoveInfo);
	}
	
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Removing a key that is not present does nothing, and only actual removals are logged.
	/// </summary>
	public void RemoveDictionaryEntity( int nKey )
	{
		if ( m_dicEntitys.ContainsKey( nKey ) == true )
		{
			EodLogManager.Get.LogToGUI("RemoveDictionaryEntity()::nKey = " + nKey, this);
			m_dicEntitys.Remove( nKey );
		}
	}
	
	/// <summary>
	/// Unknown keys are ignored. The position is set before the Spawn state is entered, so the
	/// spawn starts at vPosition.
	/// </summary>
	public void ActivateNetEntity( int nKey, Vector3 vPosition )
	{
		if ( m_dicEntitys.ContainsKey( nKey ) == false )
		{
			return;
		}
		
		m_dicEntitys[nKey].Position = vPosition;
		m_dicEntitys[nKey].ActivateEntityState( EodEntity.eState.Spawn );
		
	}
	
	/// <summary>
	/// Reads the next key GetKey would return without using it up; after keys 100 and 101 have been
	/// handed out, this returns 102.
	/// </summary>
	public int GetNextMonsterEntityKey()
	{
		return _EntityKeyMaker;
	}
	
	/// <summary>
	/// Assigns a key and parks the entity under this object, hidden. In transcendence mode, an
	/// entity that is not a user gets a key and is added to the dictionary, while a user entity
	/// keeps its key and is not added. In single normal mode, every entity gets a GetKey key but is
	/// not added to the dictionary. In any other mode the key is left unchanged.
	/// </summary>
	public void Attach( EodEntity entity )
	{
		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
		{
			if (entity.ClassKind != EClassKind.User)
			{
				if (entity.MonsterGrade == eMonsterGrade.Numbne)
				{
					EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
					// The key combines the local player's key with the servant counter, which
					// keeps it apart from the plain counter range: player key 101 and servant
					// counter 50000 give 101 * 100000 + 50000 = 10150000. A player key of 21475 or
					// more pushes the product past int.MaxValue.
					int CreateSecKeyCode = (pMyEntity._EntityKey * 100000) + Get.GetServantKey();
					entity._EntityKey = CreateSecKeyCode;
				}else
				{
					entity._EntityKey = GetKey();
				}
                
                AddDictionaryEntity(entity._EntityKey, entity);
				
			}	
		}else
		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eSingle_Normal )
		{
			entity._EntityKey = GetKey();
		}
		
		if ( entity.transform.parent != transform ) // 장착 안되어 있으면 들어옴.
			entity.transform.parent = transform;
		
		// Attached entities start hidden; RegisterEntity shows them again.
		if (entity.gameObject.activeSelf == true)
			entity.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Network version of Attach: the key comes from the caller instead of the counters, and the
	/// entity is not added to the dictionary, so key lookups find it only after
	/// AddDictionaryEntity.
	/// </summary>
	public void AttachNetEntity( EodEntity entity, int nEntityKey )
	{
		entity._EntityKey = nEntityKey;
		if ( entity.transform.parent != transform ) // 장착 안되어 있으면 들어옴.
			entity.transform.parent = transform;
		
		if ( entity.gameObject.activeSelf == true )
			entity.gameObject.SetActive ( false );
	}
	
	/// <summary>
	/// Parents and shows the entity without adding it to either collection, so the searches do not
	/// see it.
	/// </summary>
	public void LobbyActivePlayer(EodEntity entity)
	{
		if ( entity.transform.parent != transform ) // 장착 안되어 있으면 들어옴.
			entity.transform.parent = transform;
		
		if ( entity.gameObject.activeSelf == false )
			entity.gameObject.SetActive ( true );
	}
	
	/// <summary>
	/// Only hides the entity; it stays parented and stays in any collection it was already in.
	/// </summary>
	public void LobbyHidePlayer(EodEntity entity)
	{
		entity.gameObject.SetActive(false);	
	}
	
	/// <summary>
	/// Appends to the list, so the list searches find the entity from now on; the dictionary is not
	/// touched. List.Add does not check for duplicates, so registering the same entity twice lists
	/// it twice.
	/// </summary>
	public void RegisterEntity( EodEntity entity )
	{
		entities.Add( entity );
		
		CheckAndRegisterMyEntity( entity ); // 같이 로딩되서 내파일 찾아나서는 부분. 
		
		if ( entity.transform.parent != transform ) // 장착 안되어 있으면 들어옴.
			entity.transform.parent = transform;
		
		if ( entity.gameObject.activeSelf == false )
			entity.gameObject.SetActive ( true );
	}
	
	/// <summary>
	/// Removes the dictionary entry under the entity's current key, removes the first list
	/// occurrence, and clears MyEntity if the entity is the selected character. A dictionary entry
	/// made under an earlier key stays in place.
	/// </summary>
	public void Unregister( EodEntity entity )
	{
		RemoveDictionaryEntity( entity._EntityKey );
		
		entities.Remove( entity );
		
		CheckAndUnregisterMyEntity( entity );
	}
	#endregion
	
	#region Internal Methods
	
	///////////////////////////////////////////////////////////////////////
	// 시작 하고 있는 모든 플레이어를 체크 해줘야 한다. 
	///////////////////////////////////////////////////////////////////////
	public void InitUpdateAblePlayer()
	{
		// Reaches only the entities in the dictionary; entities held only in the list are not
		// called.
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			entity.InitUpdateAblePlayer();
		}
	}
	
	public void ReSetNetActMove()
	{
		// Empties each dictionary entity's pending user move list.
		foreach (EodEntity entity in m_dicEntitys.Values)
		{
			entity.m_lstUserMove.Clear();
		}
	}
	
	///////////////////////////////////////////////////////////////////////
	// 팀 유닛 수를 타입별로 알아온다 HP0 은 제외하고 숫자를 알아온다.
	///////////////////////////////////////////////////////////////////////
	public int GetOurForceEntitiesCount( EodEntity.eForce forceType )
	{	
		// Counts living entities of the given force whose GameObject is active. The overload below
		// does not skip inactive entities.
		int nCount = 0;
		
		foreach (EodEntity entity in entities)
		{
			if (forceType != entity.ForceType)
				continue;
			
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( entity.gameObject.activeSelf == false )
				continue;
			
			nCount++;
		}
		
		return nCount;
	}
	
	public int GetOurForceEntitiesCount( EodEntity.eForce forceType, EClassKind eClassKind )
	{	
		// Counts living entities of the given force and class kind, whether active or hidden.
		int nCount = 0;
		
		foreach (EodEntity entity in entities)
		{
			if (forceType != entity.ForceType)
				continue;
			
			if ( entity.ClassKind != eClassKind )
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			
			nCount++;
		}
		
		return nCount;
	}	
	///////////////////////////////////////////////////////////////////////
	// 챠례로 하나의 유니트를 가져온다.
	///////////////////////////////////////////////////////////////////////
	public EodEntity GetTeamNextEntity(EodEntity.eForce forceType, EClassKind eClassKind)
	{
		// Returns the first matching living entity in registration order, or null if none matches.
		// Repeated calls return the same entity for as long as it lives.
		EodEntity findEntity = null;
		foreach (EodEntity entity in entities) {
			if (forceType != entity.ForceType)
				continue;
			
			if ( entity.ClassKind != eClassKind )
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			findEntity = entity;
			break;
		}
		
		return findEntity;
	}
	
	public List<EodEntity> GetListTeamEntity(EodEntity.eForce forceType)
	{
		// Living entities of forceType, in list order, with no active or stealth check.
		List<EodEntity> entityLst = new List<EodEntity>();
		foreach ( EodEntity entity in entities)
		{
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( forceType == entity.ForceType )
				entityLst.Add( entity );
		}
		
		return entityLst;
	}
	
	public List<EodEntity> GetListTeamEntity( EodEntity.eForce forceType, EClassKind eClassKind )
	{
		// Same as the overload above, further limited to one class kind.
		List<EodEntity> entityLst = new List<EodEntity>();
		foreach ( EodEntity entity in entities)
		{
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( forceType == entity.ForceType && entity.ClassKind == eClassKind )
				entityLst.Add( entity );
		}
		
		return entityLst;
	}
	
	public List<EodEntity> GetListForceTypeEntity( EodEntity.eForce forceType )
	{
		List<EodEntity> entityLst = new List<EodEntity>();
		
		// Maps the given force to its opposite: Blue gives Red and Red gives Blue. Any other force
		// maps to None, and then only entities whose ForceType is None are returned. The result is
		// the living entities of the mapped force.
		EodEntity.eForce notForceType = EodEntity.eForce.None;
		if ( forceType == EodEntity.eForce.Blue )
			notForceType = EodEntity.eForce.Red;
		else if ( forceType == EodEntity.eForce.Red )
			notForceType = EodEntity.eForce.Blue;
		
		foreach ( EodEntity entity in entities)
		{
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( notForceType == entity.ForceType )
				entityLst.Add( entity );
		}
		
		return entityLst;
	}
	
	
	///////////////////////////////////////////////////////////////////////
	// 팀 유닛 수를 타입별로 알아온다.
	///////////////////////////////////////////////////////////////////////
	public int GetEnemyCount( EodEntity.eForce forceType )
	{	
		// Counts living entities of every force other than forceType, None included, with no
		// active or stealth check.
		int nCount = 0;
		
		foreach (EodEntity entity in entities)
		{
			if (entity.ForceType == forceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			nCount++;
		}
		return nCount;
	}
	
	public void RmoveOnwerTeamdOtherEntitys(EodEntity pMyEntity )
	{
		// The list is rebuilt from its Blue entities, dead ones included, in their old order.
		// Entities of other forces drop out of the list searches but stay parented here and stay
		// in the dictionary.
		List<EodEntity> pLstowner = GetNearestTeamList( EodEntity.eForce.Blue );
		
		entities.Clear();
		foreach ( EodEntity entity in pLstowner )
		{
			entities.Add(entity);
		}
	}
	
    public void Clear()
    {
		// Destroys every child GameObject of this object and empties the list; the dictionary and
		// myEntity are not changed.
		UnityUtility.DestroyChildren(gameObject);
		entities.Clear();
    }
	
	public void ForceDie( EodEntity me )
	{
		// Calls ForceDie on every living entity whose force differs from me's, whether active or
		// hidden.
		foreach (EodEntity entity in entities)
		{
			if (me.ForceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			entity.ForceDie();
		}
	}

	public void ForceIdle()
	{
		// Calls ForceIdle(false) on every living entity, of any force.
		foreach (EodEntity entity in entities)
		{
			if (entity.IsDead == true)
				continue;
			
			entity.ForceIdle( false );
		}		
	}

	public void ForceAiStop()
	{
		// Stops the AI of every living entity, of any force.
		foreach (EodEntity entity in entities)
		{
			if ( entity.IsDead == true )
				continue;
			
			entity.ForceAiStop();	
		}
	}

	// 적인 경우만 해당 물체가 보일수 없기 때문에 적인경우만 체크 함.
	public void ActiveForceDie( EodEntity me )
	{
		// Kills visible enemies of me. Life is set to 0 and UpdateStatus runs before ForceDie, and
		// the combat component, when present, is marked dead afterwards. Hidden enemies are
		// skipped.
		foreach (EodEntity entity in entities)
		{
			if ( me.ForceType == entity.ForceType )
				continue;
			
			if(entity == null || entity.IsDead == true)
				continue;
			
			if ( entity.gameObject.activeSelf == false )
				continue;
			
			entity.GetCombateAblility().Life = 0.0f;
			entity.UpdateStatus();
			entity.ForceDie();
			if(entity.GetComponent<EodEntityCombatComponent>() != null)
				entity.GetComponent<EodEntityCombatComponent>().IsDeadState = true;
			
		}
	}
	
	public List<EodEntity> GetSupporterList()
	{
		// Entities flagged IsMySummonFriend, dead or alive, of any force.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		foreach (EodEntity entity in entities)
		{
			if ( entity.IsMySummonFriend == false )
				continue;
			
			pLstEntitys.Add(entity);
		}		

		return pLstEntitys;
	}
	
	public List<EodEntity> GetEnemyIntermediateOverList()
	{
		// Living entities of any force whose eGrade is Intermediate or above in enum order.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		foreach (EodEntity entity in entities)
		{
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( entity.eGrade < eMonsterGrade.Intermediate )
				continue;
			
			pLstEntitys.Add(entity);
		}		
		return pLstEntitys;
	}
	

	//타겟을 제외한 모든 타겟 중에서 해당 체크 거리만 받음. 
	public List<EodEntity> GetTargetOutAndAllEntity( EodEntity outTarget, EodEntity myEntity, float fCkeckLength, bool bDebug = false )
	{
		// Collects allies of myEntity, other than outTarget, that are alive, not in stealth,
		// active and within fCkeckLength on the ground plane. myEntity itself passes this filter
		// at distance 0 unless it is outTarget.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		foreach (EodEntity entity in entities)
		{
			
			if (outTarget ==  entity)
			{
				continue;
			}
			
			if (myEntity.ForceType !=  entity.ForceType)
			{
				continue;
				
			}
			
			if ( entity == null || entity.IsDead == true )
			{
				continue;
			}
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
				{
					continue;
				}
			}
			
			if (entity.gameObject.active == false)
			{
				continue;
			}
			
			// Height is zeroed so only horizontal distance counts: the points (3, 5, 4) and (0, 0,
			// 0) come out 5 apart.
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = myEntity.Position;
			myPos.y = 0.0f;
			
			if ( ( targetPos - myPos ).magnitude > fCkeckLength )
			{
				continue;
			}
			
			pLstEntitys.Add(entity);
			
		}
		
		return pLstEntitys;
	}

	public EodEntity GetNearCheckLengthRandomEnemy( EodEntity me, float fCheckLenght )
	{
		// Gathers the enemies within fCheckLenght that are alive, active and not in stealth, then
		// returns one of them at random, or null if there are none.
		List<EodEntity> pLstBoss = new List<EodEntity>();
		
		float fNearDist = float.PositiveInfinity;

		foreach (EodEntity entity in entities)
		{
			if (me.ForceType == entity.ForceType)
				continue;

			if (entity == null || entity.IsDead == true)
				continue;

			if (entity.gameObject.active == false)
				continue;

			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = me.Position;
			myPos.y = 0.0f;
			
			Vector3 diff = targetPos - myPos;
			float	dist = diff.magnitude;

			if (dist <= fCheckLenght )
			{
				pLstBoss.Add(entity);
			}

		}
		
		int nCount = pLstBoss.Count;
		
		if ( nCount == 0 )
			return null;
		
		// The int upper bound of Random.Range is exclusive, so three candidates give Range(0, 3),
		// which returns 0, 1 or 2, each a valid index.
		int nRandom = UnityEngine.Random.Range(0, nCount );
		return pLstBoss[nRandom];
	}
	
	public EodEntity GetNearestEnemy( EodEntity me, int nObjectTargetKey = 0 )
	{
		// With nObjectTargetKey set to 0, this finds the closest eligible enemy by squared
		// horizontal distance, which gives the same order as true distance without a square root.
		// With a key, it returns the eligible enemy that has that key. If that enemy is dead,
		// hidden, in stealth or absent, it falls back to the plain nearest search.
		EodEntity nearest = null;
		float	  distance = float.PositiveInfinity;

		foreach (EodEntity entity in entities)
		{
			if (me.ForceType == entity.ForceType)
				continue;

			if (entity == null || entity.IsDead == true)
				continue;

			if (entity.gameObject.active == false)
				continue;

			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			if (nObjectTargetKey == 0 )
			{
				Vector3 targetPos = entity.Position;
				targetPos.y = 0.0f;
				Vector3 myPos = me.Position;
				myPos.y = 0.0f;
				
				Vector3 diff = targetPos - myPos;
				float	dist = diff.sqrMagnitude;
				
				// The strict comparison keeps the earlier entity in the list when two distances
				// tie.
				if (distance > dist)
				{
					nearest	 = entity;
					distance = dist;
				}
			}else
			if (nObjectTargetKey == entity._EntityKey)
			{
				nearest = entity;
				break;
			}
		}
		
		// 못찾았으면 모든 대상으로 다시 검색해보기. 
		if ( nObjectTargetKey != 0 && nearest == null)
		{
			nearest = GetNearestEnemy( me, 0 );
		}
		
		return nearest;
	}
	
	//거리가 0이면 풀로 보고 그렇지 않으면 거리 체크 한다.
	public EodEntity GetNearestEnemyCheckLength( EodEntity me, float fCheckLength, int nObjectTargetKey = 0 )
	{
		// Works like GetNearestEnemy but uses true distance and a range, where fCheckLength 0
		// means no limit. Because the comparison is >=, the later entity wins a tie. With enemies
		// at 4 and 9, a range of 5 returns the one at 4; a range of 3 returns null, including
		// after the key fallback.
		EodEntity nearest = null;
		float	  distance = float.PositiveInfinity;
		
		foreach (EodEntity entity in entities)
		{
			if (me.ForceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			if (nObjectTargetKey == 0 )
			{
				Vector3 targetPos = entity.Position;
				targetPos.y = 0.0f;
				Vector3 myPos = me.Position;
				myPos.y = 0.0f;
				
				Vector3 diff = targetPos - myPos;
				float	dist = diff.magnitude;
				
				if ( fCheckLength != 0.0f )
				{
					if (distance >= dist && dist <= fCheckLength)
					{
						nearest	 = entity;
						distance = dist;
					}
				}else
				{
					if (distance >= dist)
					{
						nearest	 = entity;
						distance = dist;
					}					
				}
			}else
			if (nObjectTargetKey == entity._EntityKey)
			{
				nearest = entity;
				break;
			}
		}
		
		// 못찾았으면 모든 대상으로 다시 검색해보기. 
		if ( nObjectTargetKey != 0 && nearest == null)
		{
			nearest = GetNearestEnemyCheckLength( me, fCheckLength, 0 );
		}
		
		return nearest;
	}
	
	//위치로 구할때 사용.
	public EodEntity GetNearestEnemyCheckLength( EodEntity.eForce forceType, Vector3 vMyPos, float fCheckLength )
	{
		// Position-based version that searches from vMyPos instead of an entity. A range of 0 has
		// no special meaning here, so it matches only an enemy at the same horizontal spot.
		EodEntity nearest = null;
		float	  distance = float.PositiveInfinity;
		
		foreach (EodEntity entity in entities)
		{
			if (forceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = vMyPos;
			myPos.y = 0.0f;
			
			Vector3 diff = targetPos - myPos;
			float	dist = diff.magnitude;
			
			if (distance >= dist && dist <= fCheckLength)
			{
				nearest	 = entity;
				distance = dist;
			}
		}
		
		return nearest;
	}
	
	
	public EodEntity GetNearestEnemy( EodEntity.eForce forceType, Vector3 sourcePos )
	{
		// Nearest eligible enemy of forceType to sourcePos by squared horizontal distance, with no
		// range limit; returns null if none qualifies.
		EodEntity nearest = null;
		float	  distance = float.PositiveInfinity;
		
		foreach (EodEntity entity in entities)
		{
			if (forceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;

			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = sourcePos; 
			myPos.y = 0.0f;

			Vector3 diff = targetPos - myPos;
			float	dist = diff.sqrMagnitude;

			if (distance > dist)
			{
				nearest	 = entity;
				distance = dist;
			}
		}
		
		return nearest;
	}
	
	public EodEntity GetNearestMyTeam( EodEntity.eForce forceType, EodEntity pCheckEntity )
	{
		// Nearest living, active, non-stealthed entity of forceType, excluding pCheckEntity itself
		// and measured from pCheckEntity's position.
		EodEntity nearest = null;
		float	  distance = float.PositiveInfinity;
		
		foreach (EodEntity entity in entities)
		{
			if (forceType != entity.ForceType)
				continue;
			
			if ( entity == null || entity.IsDead == true )
				continue;
			
			if ( entity == pCheckEntity )
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = pCheckEntity.Position; 
			myPos.y = 0.0f;

			Vector3 diff = targetPos - myPos;
			float	dist = diff.sqrMagnitude;

			if (distance > dist)
			{
				nearest	 = entity;
				distance = dist;
			}
		}
		
		return nearest;
	}
	
	public List<EodEntity> GetNearestTeamList( EodEntity.eForce forceType )
	{	
		// Every listed entity of the force, dead or alive, in list order; the method does not sort
		// by distance.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		
		foreach (EodEntity entity in entities)
		{
			if (forceType != entity.ForceType)
				continue;
			
			if ( entity == null )
				continue;
			
			pLstEntitys.Add(entity);
		}
		
		return pLstEntitys;
	}
	
	public EodEntity GetCharacterNameByEntity( string strName )
	{
		// Returns the first entity in the list whose characterInfo.Name equals strName, or null if
		// none does.
		EodEntity findEntity = null;
		
		foreach (EodEntity entity in entities )
		{
			if ( entity.characterInfo.Name == strName )
				return entity;
		}
		
		return findEntity;
	}
	
	public List<EodEntity> GetAroundEnemyList(EodEntity pPlayer, float distance)
	{	
		// Enemies of pPlayer within distance plus each target's Size, so larger targets are caught
		// from farther away: with distance 3 and Size 0.5, a target 3.4 away is included.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		
		foreach (EodEntity entity in entities)
		{
			if ( pPlayer == entity )
				continue;
			
			if(entity == null || entity.IsDead == true)
				continue;
			
			if ( pPlayer.ForceType == entity.ForceType )
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 myPos = pPlayer.Position;
			myPos.y = 0.0f;
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			
			if ( ( myPos - targetPos ).magnitude > distance + entity.Size )
			{
				continue;
			}
			
			pLstEntitys.Add(entity);
		}
		
		return pLstEntitys;
	}
	
	public List<EodEntity> GetEnemiesAroundEnemy(EodEntity enemy, float distance)
	{	
		// Allies of enemy, excluding enemy itself, within distance plus each ally's Size.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		
		foreach (EodEntity entity in entities)
		{
			if (entity == enemy)
				continue;

			if(entity == null || entity.IsDead == true)
				continue;
			
			if (enemy.ForceType != entity.ForceType)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 myPos = enemy.Position;
			myPos.y = 0.0f;
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			
			if ( ( myPos - targetPos ).magnitude > distance + entity.Size )
			{
				continue;
			}
			
			pLstEntitys.Add(entity);
		}
		return pLstEntitys;
	}
	
	public List<EodEntity> GetMyPositionAroundEnemyList(EodEntity.eForce forceType, Vector3 vMyPos, float distance)
	{
		// Enemies of forceType within distance of vMyPos. Unlike GetAroundEnemyList, target Size
		// is not added to the range here.
		List<EodEntity> pLstEntitys = new List<EodEntity>();
		
		foreach (EodEntity entity in entities)
		{
			if (forceType == entity.ForceType)
				continue;

			if(entity == null || entity.IsDead == true)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}

			if (entity.gameObject.active == false)
				continue;
			
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 myPos = vMyPos;
			myPos.y = 0.0f;
			Vector3 diff = targetPos - myPos;
			float	dist = diff.magnitude;
			
			if ( dist <= distance )
			{
				pLstEntitys.Add(entity);
			}
		}
		
		return pLstEntitys;
	}
	

	public SortedList<float, EodEntity> GetEnemiesAroundEnemyByDistance(EodEntity enemy, float distance)
	{	
		// Uses the same filter as GetEnemiesAroundEnemy, but the results are keyed by horizontal
		// distance, so iteration runs from nearest to farthest. The key is the plain distance,
		// without Size.
		SortedList<float, EodEntity> pLstEntitys = new SortedList<float, EodEntity>(new DuplicateKeyComparer<float>() );
		
		foreach (EodEntity entity in entities)
		{
			if (entity == enemy)
				continue;
			
			if (enemy.ForceType != entity.ForceType)
				continue;
			
			if(entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			Vector3 myPos = enemy.Position;
			myPos.y = 0.0f;
			Vector3 targetPos = entity.Position;
			targetPos.y = 0.0f;
			Vector3 diff = myPos - targetPos;
			float dist = diff.magnitude;
			
			if ( dist > distance + entity.Size )
			{
				continue;
			}			
			
			pLstEntitys.Add(dist, entity );
		}
		
		return pLstEntitys;
	}
	
	
	public List<EodEntity> GetEnemiesInRange(EodProjectile projectile, bool useVertical)
	{
		// Enemies of the projectile's owner that the projectile's shape covers. Unlike the sorted
		// version, this one does not skip stealthed entities.
		List<EodEntity> results = new List<EodEntity>();
		foreach (EodEntity entity in entities)
		{
			if (projectile.Owner.ForceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if (IsInner(projectile, entity, useVertical))
				results.Add(entity);
		}
		
		return results;
	}
	
	public SortedList<float, EodEntity> GetSortedEnemiesInRange(EodProjectile projectile, bool useVertical = false)
	{
		// Enemies covered by the projectile's shape, with stealthed ones skipped and results
		// sorted by distance to the projectile.
		SortedList<float, EodEntity> results = new SortedList<float, EodEntity>(new DuplicateKeyComparer<float>() );
		
		foreach (EodEntity entity in entities)
		{
			if (projectile.Owner.ForceType == entity.ForceType)
				continue;
			
			if (entity == null || entity.IsDead == true)
				continue;
			
			if (entity.gameObject.active == false)
				continue;
			
			if ( entity.GetCombateAblility() != null )
			{
				if ( entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Stealth_State) == true )
					continue;
			}
			
			
			if (IsInner(projectile, entity, useVertical))
			{
				// The sort key is the full 3D distance, height included, even when useVertical is
				// false and the shape test ignored height.
				float dist = ( entity.Position - projectile.Position).magnitude;
				results.Add( dist, entity );
			}
		}
		
		return results;
	}

	/// <summary>
	/// Counts every listed entity, dead ones included.
	/// </summary>
	public int CharacterCount { get { return entities.Count; } }

	/// <summary>
	/// Recounts the list on every read, counting only Npc entities, whether dead or alive.
	/// </summary>
	public int NpcCount
	{
		get
		{
			int nCount = 0;
			
			foreach (EodEntity entity in entities) 
			{
				if (entity.ClassKind == EClassKind.Npc)
					++nCount;
			}
			
			return nCount;
		}
	}
	
	public EodEntity MyEntity
	{
		get
		{
			return myEntity;
		}
	}
	
	#endregion
	
	/// <summary>
	/// Applies camera focus to the local entity taken from the current scene and then to each
	/// summoned friend.
	/// </summary>
	public void SetCameraEnterFocus( bool start )
	{
		List<EodEntity> pLstEntity = GetSupporterList();
		
		EodSceneManager.Get.CurrentScene.GetMyEntity().SetCameraEnterFocus ( start );
		
		foreach ( EodEntity pEntity in pLstEntity )
			pEntity.SetCameraEnterFocus ( start );
	}
	
	#region Private Methods
	private void CheckAndRegisterMyEntity( EodEntity entity )
	{
		// Compares against the selected character's InstanceID; a later match replaces an earlier
		// one.
		if ( entity.InstanceID == EodDataManager.Get.SelectedCharacter.InstanceID )
			myEntity = entity;
	}
	
	private void CheckAndUnregisterMyEntity( EodEntity entity )
	{
		if ( entity.InstanceID == EodDataManager.Get.SelectedCharacter.InstanceID )
			myEntity = null;
	}

	private bool IsInner(EodProjectile projectile, EodEntity target, bool useVertical)
	{
		// Chooses the test by shape type; any shape other than rectangle or sphere covers nothing.
		if (projectile.Data.shapeType == eShapeType.Rectangle)
			return IsInnerRectangle(projectile, target);
		else if (projectile.Data.shapeType == eShapeType.Sphere)
			return IsInnerSphere(projectile, target, useVertical);
		
		return false;
	}
	
	/// <summary>
	/// Sphere test: the target must be within shapeSize plus its Size, and then, unless sphereAngle
	/// is 180 or more, within sphereAngle degrees of projectile.Forward. Vector3.Angle returns 0 to
	/// 180 degrees on either side of Forward, so a sphereAngle of 45 gives a cone 90 degrees wide.
	/// When useVertical is false, both points are flattened to the ground plane.
	/// </summary>
	private bool IsInnerSphere(EodProjectile projectile, EodEntity target, bool useVertical)
	{
		float range = projectile.Data.shapeSize;
		float angle = projectile.Data.sphereAngle;
		
		Vector3 targetPos = target.Position;
		if (useVertical == false)
			targetPos.y = 0.0f;
		
		Vector3 myPos = projectile.Position;
		if (useVertical == false)
			myPos.y = 0.0f;
		
		Vector3 diff = targetPos - myPos;
		float dist = diff.magnitude;
		
		if (dist > range + target.Size)
			return false;
		
		if (angle >= 180.0f)
			return true;
		
		float degree = Vector3.Angle(diff, projectile.Forward);
		if (degree > angle)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Rectangle test on the ground plane: the target must lie ahead of the projectile, within
	/// lineWidth plus its Size to either side of the forward line, and within lineLength plus its
	/// Size along that line.
	/// </summary>
	private bool IsInnerRectangle(EodProjectile projectile, EodEntity target)
	{
		Vector3 targetPos = target.Position;
		targetPos.y = 0.0f;
		
		Vector3 myPos = projectile.Position;
		myPos.y = 0.0f;
		
		Vector3 diff = targetPos - myPos;
		
		Vector3 projectileFoward = projectile.Forward;
		float projectileWidth = projectile.Data.lineWidth;
		float projectileLength = projectile.Data.lineLength;
		
		// The cross product's magnitude equals the sideways distance when Forward has length 1.
		// With Forward (0, 0, 1) and the target at (2, 0, 5), the sideways distance is 2 and the
		// projected length along Forward is 5.
		float dist = Vector3.Cross(projectile.Forward, diff).magnitude;
		if (dist > projectileWidth + target.Size)
			return false;
		
		Vector3 vAdjacent = Vector3.Project(diff, projectileFoward);
		// A negative dot product means the target is behind the projectile, so it is rejected
		// before the length check.
		float dotvalue = Vector3.Dot(diff, projectileFoward);
		if (dotvalue < 0)
			return false;
		
		if (vAdjacent.magnitude > projectileLength + target.Size)
			return false;
		
		return true;
	}
	
	private void Update()
	{
		// The send step runs only while the budget is at least 0.15, takes 0.15 off on each pass,
		// and does work only when records are queued.
		if (  m_fNetSendTimeCheck >= 0.15f  )
		{
			
			m_fNetSendTimeCheck -= 0.15f;
			
			if( m_lstActMonster.Count > 0 )
				UpdateActMonsterPacket();
		}
	}
	

	
	private void UpdateActMonsterPacket()
	{
		List<CNetActMoveInfo> pLstMove = new List<CNetActMoveInfo>();

		foreach ( CNetActMoveInfo pMoinfo in m_lstActMonster)
		{
			// Keeps records whose entity exists, is alive and is not in the Die state. ActiveState
			// is compared with the hash code of Die, which for an int-based enum is its underlying
			// value.
			if (pMoinfo.m_pEntity != null && pMoinfo.m_pEntity.IsDead == false && pMoinfo.m_pEntity.ActiveState != EodEntity.eState.Die.GetHashCode())
			{
				pLstMove.Add(pMoinfo);
			}
		}
	}
	#endregion
}
