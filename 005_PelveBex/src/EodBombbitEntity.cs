/*
 * Drives a companion entity that appears near its leader, follows it, chases the nearest enemy and
 * explodes on reaching it, damaging a capped number of enemies nearby. On the leader's locally
 * updatable copy, Update runs a state machine that walks NavMesh paths through SetDestination,
 * GetNextPosition and UpdateMove, and reports creation and movement for the scene's network mode.
 * Move data passed to InitBombbitActMovePacket is held as a CUserMovePath and replayed each frame
 * by Update_MultyMove. Path and timer fields are shared, so every path walk relies on
 * SetDestination first resetting the corner index and start point.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
/// <summary>
/// One queued move step: a target position, the rotation sent with it, speeds scaled by how far the
/// step jumped, and an act code where 4 means place directly.
/// </summary>
[System.Serializable]
public class CUserMovePath
{
	/// <summary>
	/// Set on the first frame Update_MultyMove handles the entry, so the start branch runs once per
	/// entry.
	/// </summary>
	public bool m_bStarted;
	public int m_nIndex;
	public Vector3 m_vNextMove;
	public Vector3 m_vLastRotate;
	public	float m_fSpeed;
	public	float m_fAtkSpeed;
	public	int m_nSkillCode;
	public bool m_bDirectMove;
	
	public	float m_fAttackSpeedRatio = 1.0f;
	public	float m_fMoveSpeedRatio = 1.0f;
	
	/// <summary>
	/// Timer for IsUpdateMoveTick, reset along with its 0.1 second limit by Init.
	/// </summary>
	private float m_fMoveCheckTick = 0;
	private float m_fMoveCheckTime = 0.1f;
	
	public CUserMovePath()
	{
		
	}
	
	public void Init()
	{
		m_fMoveCheckTick = 0;
		m_fMoveCheckTime = 0.1f;
	}
	
	/// <summary>
	/// Returns true once 0.1 seconds have built up since Init and stays true after that, because
	/// the tick is never reduced here.
	/// </summary>
	public bool IsUpdateMoveTick()
	{
		// Any nonzero act code stops the timer from advancing.
		if( m_nSkillCode != 0 )
			return false;
			
		m_fMoveCheckTick += Time.deltaTime;
		if( m_fMoveCheckTick >= m_fMoveCheckTime )
		{
			return true;
		}
		
		return false;
	}
	
}
public class EodBombbitEntity : MonoBehaviour
{
	/// <summary>
	/// Only Spwan, Idel and Move have handlers in Update; Bomb and Portal leave the entity idle.
	/// </summary>
	public enum eBombState
	{
		Spwan = 0,
		Idel,
		Move,
		Bomb,
		Portal
	}

	public		int 		m_nEntityKey = -1;
	
	public Bombbit BombbitTable
	{
		get { return m_pBombbitTable; }
	}
	
	public EodEntity Leader
	{
		set { leader = value; }
	}
	
	/// <summary>
	/// New spots around the leader are picked between 1.2 and 2.0 units away, and the leader is
	/// followed again once it is farther than 2.0.
	/// </summary>
	private const float minSideDistance = 1.2f;
	private const float m_midDistance = 1.5f;
	private const float maxSideDistance = 2.0f;
	
	private CGuardianStoneMng 	m_pGuardianStoneMng;
	public 	EodEntity 			leader;
	private EodEntity			m_pTargetEntity;
	private Bombbit 			m_pBombbitTable;
	
	private float 				m_fAttackPercent = 1.0f;
	private string				m_fBombEffectName = string.Empty;
	private float				m_fDamageRange = 1.0f;
	
	/// <summary>
	/// Re-polled every 0.1 seconds by m_fEnemyPosCheckTick and every 0.5 seconds by
	/// m_fLeaderPosCheckTick against their limits.
	/// </summary>
	public eBombState m_eState = eBombState.Idel;
	
	private float m_fEnemyPosCheckTick = 0;
	private float m_fLeaderPosCheck	  = 0.5f;
	private float m_fLeaderPosCheckTick = 0.5f;
	private float m_fStateTick = 0;
	private float m_fEnemyPosCHeck     = 0.1f;

	public int pathConorCount;
	private int currentPathConorIndex;
	private Vector3 destPosition;
	private Vector3 nextPosition;
	private NavMeshHit hitInfo;
	private NavMeshPath path;
	
	private Vector3 m_vNextPos = Vector3.zero;
	
	
	
	public float m_fMultyMoveIndexCheckTick = 0;
	
	
	/// <summary>
	/// Move state is sent at most once per 0.15 seconds while moving.
	/// </summary>
	private float m_fNetTimeCheck = 0.15f;
	private float m_fNetTimeTick     = 0.15f;
	
	/// <summary>
	/// Holds at most one entry, because InitBombbitActMovePacket clears the list before each add.
	/// </summary>
	public List<CUserMovePath> m_lstUserMove = new List<CUserMovePath>();
	
	/// <summary>
	/// Sets only leader, effect and damage range; unlike InitBombbit it does not place the entity
	/// or send anything.
	/// </summary>
	public void InitMultyGameBombbit( EodEntity pLeader, string strEffect, float fDamageRange )
	{
		leader = pLeader;
		m_fBombEffectName = strEffect;
		m_fDamageRange = fDamageRange;
	}
	
	
	
	public void InitBombbit(CGuardianStoneMng pGuardianStoneMng, EodEntity pLeader, Bombbit pTable, float fAttackPercent, string strEffect)
	{
		m_nEntityKey = pLeader.GetBombbitKey();
		m_pGuardianStoneMng = pGuardianStoneMng;
		
		leader = pLeader;
		m_pBombbitTable = pTable;
		m_fAttackPercent = fAttackPercent;
		m_fBombEffectName = strEffect;
		// The table's damage range replaces any earlier value and is what the create message
		// carries.
		m_fDamageRange = m_pBombbitTable.damageRange;
		
		
		// With no living leader the entity keeps its current state and position.
		if (leader == null || leader.IsDead == true) return;
		
		
		m_eState = eBombState.Spwan;

		// Places the entity on land 1.2 to 2.0 units from the leader before the position is sent.
		transform.position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);

		
		// Transcendence mode sends from the updatable leader; occupation mode sends only when the
		// leader is not a network user.
		if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
		{
			if( pLeader.UpdateAblePlayer == true )
				EodPartyClientManager.Get.SendNetBombbitCreate( leader._EntityKey, m_nEntityKey, pTable.prefab, transform.position, m_fBombEffectName, m_fDamageRange );
		}
		else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
		{
			if( pLeader.m_bNetworkUser == false )
				EodOccupationManager.Get.SendNetBombbitCreate( leader._EntityKey, m_nEntityKey, pTable.prefab, transform.position, m_fBombEffectName, m_fDamageRange );
		}
		
	}
	
	/// <summary>
	/// Builds one move step and makes it the only queued entry, speeding it up if the new point is
	/// far from the step it replaces.
	/// </summary>
	public void InitBombbitActMovePacket( Vector3 vPos, Vector3 vRotate, float fSpeed, float fAtkSpeedRatio, int nActCode, float fMoveSpeedRatio = 1.0f )
	{
		CUserMovePath pMovePath = new CUserMovePath();
		pMovePath.m_bStarted = false;
		pMovePath.m_nIndex = -1;
		pMovePath.m_vNextMove = vPos;
		pMovePath.m_vLastRotate = vRotate;
		pMovePath.m_nSkillCode = nActCode;
		
		m_fMultyMoveIndexCheckTick = 0;
		
		bool bAlreadyMove = false;
		if( m_lstUserMove.Count > 0 )
		{
			bAlreadyMove = true;
		}
		
		if( bAlreadyMove == true )
		{
			CUserMovePath pEntionMove = m_lstUserMove[ m_lstUserMove.Count - 1 ];
			
			float fPosLen = (pMovePath.m_vNextMove - pEntionMove.m_vNextMove).magnitude;
			// Jumps of up to 1.4 units keep the given speeds. Example: a jump of 1.7 uses 1.2, so
			// a speed of 3 becomes 3.6; above 1.8 uses 1.3.
			if( fPosLen <= 1.4f )
			{
				pMovePath.m_fSpeed = fSpeed;
				pMovePath.m_fAttackSpeedRatio = fAtkSpeedRatio;
				pMovePath.m_fMoveSpeedRatio = fMoveSpeedRatio;
				
			}
			else
			{
				float fSpeedInc = 1.1f;
				if( fPosLen > 1.4f && fPosLen <= 1.6f )
				{
					fSpeedInc = 1.1f;
				}
				else if( fPosLen > 1.6f && fPosLen <= 1.8f )
				{
					fSpeedInc = 1.2f;
				}
				else if( fPosLen > 1.8f )
				{
					fSpeedInc = 1.3f;
				}
				
				pMovePath.m_fSpeed = fSpeed * fSpeedInc;
				pMovePath.m_fAttackSpeedRatio = fAtkSpeedRatio * fSpeedInc;
				pMovePath.m_fMoveSpeedRatio = fMoveSpeedRatio * fSpeedInc;
			}
			
			// The older step is dropped, not finished, so a late step is caught up by the higher
			// speed.
			m_lstUserMove.Clear();
		}
		else
		{
			pMovePath.m_fSpeed = fSpeed;
			pMovePath.m_fAttackSpeedRatio = fAtkSpeedRatio;
			pMovePath.m_fMoveSpeedRatio = fMoveSpeedRatio;
		}

		pMovePath.Init();
		m_lstUserMove.Add( pMovePath );
	}
	
	
	//	--------------------------------------------
	// Awake
	//	--------------------------------------------	
	void Awake()
	{
		// The path object is reused by every NavMesh.CalculatePath call here.
		path = new NavMeshPath();
	}

	void Start ()
	{
	}
	
	/// <summary>
	/// Removing an entry also restarts the 0.25 second limit for the next one; with no living
	/// leader the whole queue is cleared.
	/// </summary>
	private void RemoveFirstUserMoveInfo( CUserMovePath pFirstMove, bool bSkill = false )
	{
		if( pFirstMove == null )
			return;
			
		m_fMultyMoveIndexCheckTick = 0;
		if( leader == null || leader.IsDead == true ) { m_lstUserMove.Clear(); return; }
		
		m_lstUserMove.Remove( pFirstMove );
		
	}
	
	private void SetMove( CUserMovePath pFirstMove )
	{
		if( leader == null || leader.IsDead == true ) { m_lstUserMove.Clear(); return; }
		
		MoveToDestination( pFirstMove.m_vNextMove, pFirstMove.m_fSpeed );
	}
	
	/// <summary>
	/// Replays the front step: its first frame either places the entity (act code 4) or starts
	/// moving; later frames keep moving until within 0.2 units, or after 0.25 seconds snap to the
	/// point and drop it.
	/// </summary>
	void Update_MultyMove()
	{
		int nCount = m_lstUserMove.Count;
		if( nCount <= 0 )
			return;
			
		CUserMovePath pFirstMove = m_lstUserMove[ 0 ];
		
		if( pFirstMove.m_bStarted == false )
		{
			pFirstMove.m_bStarted = true;
			if( pFirstMove.m_nSkillCode == 4 )
			{
				transform.position = pFirstMove.m_vNextMove;
				RemoveFirstUserMoveInfo( pFirstMove );
			}
			else
			{
				SetMove( pFirstMove );
			}
			
			return;
		}
		
		// SetMove rebuilds the path from the current position every frame.
		SetMove( pFirstMove );
		
		float fDistanceLength = (pFirstMove.m_vNextMove - transform.position).magnitude;
		if( fDistanceLength <= 0.2f )
		{
			RemoveFirstUserMoveInfo( pFirstMove, true );
		}
		else
		{
			m_fMultyMoveIndexCheckTick += Time.deltaTime;
			if( m_fMultyMoveIndexCheckTick >= 0.25f )
			{
				transform.position = pFirstMove.m_vNextMove;
				RemoveFirstUserMoveInfo( pFirstMove );
			}
		}
		
		
	}
	
	private void MoveToDestination(Vector3 vNext, float speed)
	{
		SetDestination(vNext);

		Vector3 previousPosition = transform.position;

		UpdateMove(speed);
		
		SetDirection(previousPosition);
	}

	//	--------------------------------------------
	// Update
	//	--------------------------------------------
	void Update ()
	{
		// Runs on every copy; the state machine below runs only when a leader exists and is
		// updatable locally.
		Update_MultyMove();
	
		if (leader == null || leader.UpdateAblePlayer == false) return;

		switch (m_eState)
		{
			case eBombState.Spwan: Update_Spawn(); break;
			case eBombState.Idel: Update_Idle(); break;
			case eBombState.Move: Update_Move(); Update_BombLengthCheck(); break;
		
		}
	}

	/// <summary>
	/// After one second the entity goes idle, keeping the time left over beyond that second.
	/// </summary>
	private void Update_Spawn()
	{
		m_fStateTick += Time.deltaTime;
		if (m_fStateTick >= 1.0f)
		{
			m_fStateTick -= 1.0f;
			m_eState = eBombState.Idel;

			// Starting the leader timer at its 0.5 limit makes the first idle frame check the
			// leader distance at once.
			m_fLeaderPosCheckTick = 0.5f;
		}
	}

	private void Update_Idle()
	{
		UpdateEntitys();
	}

	/// <summary>
	/// Moves toward m_vNextPos at the table speed and handles arrival, being stuck, throttled
	/// sending and falling too far behind the leader.
	/// </summary>
	private void Update_Move()
	{
		Vector3 previousPosition = transform.position;

		UpdateEntitys();

		SetDestination(m_vNextPos);
		
		Vector3 previousPosition2 = transform.position;
		
		UpdateMove(m_pBombbitTable.moveSpeed);
		
		SetDirection(previousPosition2);
		
		float fBombitPosLen = (m_vNextPos - transform.position).magnitude;
		if ( fBombitPosLen <= 0.2f)
		{
			m_eState = eBombState.Idel;
			m_fNetTimeTick = 0;
			SetActMove(leader._EntityKey, this, (int) m_eState );
		}
		else if( m_eState == eBombState.Move )
		{
			// An exactly unchanged position means no progress was made, so the entity is placed at
			// the goal and act code 4 is sent, the value Update_MultyMove treats as direct
			// placement.
			if( previousPosition.x == transform.position.x )
			{
				if( previousPosition.y == transform.position.y )
				{
					if( previousPosition.z == transform.position.z )
					{
					
						transform.position = m_vNextPos;
						m_eState = eBombState.Idel;
						SetActMove( leader._EntityKey, this, 4 );
						m_fNetTimeTick = 0;
						
					}
				}
			}
		}
		
		if( m_eState == eBombState.Move )
		{
			m_fNetTimeTick += Time.deltaTime;
			if( m_fNetTimeTick >= m_fNetTimeCheck )
			{
				m_fNetTimeTick -= m_fNetTimeCheck;
				SetActMove( leader._EntityKey, this, (int) m_eState );
			}
		}
		
		// A leader 10 or more units away makes the entity jump back beside it and send a direct
		// placement.
		if( leader != null )
		{
			Vector3 diff = leader.Position - transform.position;
			if (diff.magnitude >= 10.0f)
			{
				transform.position = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
				SetActMove( leader._EntityKey, this, 4 );
			}
		}
		
		
	}
	
	/// <summary>
	/// Callers pass the current state cast to int, or 4 after the position was set directly.
	/// </summary>
	private void SetActMove( int nOwnerKey, EodBombbitEntity pEntity, int nActCode )
	{
		bool bNetworkGame = false;
		// Outside a multiplayer scene nothing is sent. Inside one, the nActCode argument is
		// transmitted.
		if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
			bNetworkGame = true;
			
		if( bNetworkGame == false ) return;
		
		if( leader != null )
		if( leader.IsDead == false ) 
		{
			if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
			{
				if( leader.UpdateAblePlayer == true )
					EodPartyClientManager.Get.SendNetBombbitEntityActMove( leader._EntityKey, this, -1, nActCode );
			}
			else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
			{
				if( leader.m_bNetworkUser == false )
					EodOccupationManager.Get.SendNetBombbitEntityActMove( leader._EntityKey, this, -1, nActCode );
			}
		}
	}

	private void UpdateEntitys()
	{
		//--------------------------------
		// 적 위치 판단
		//--------------------------------
		m_fEnemyPosCheckTick += Time.deltaTime;
		// Subtracting the interval instead of zeroing keeps the 0.1 second rhythm when a frame
		// overshoots.
		if (m_fEnemyPosCheckTick >= m_fEnemyPosCHeck)
		{
			m_fEnemyPosCheckTick -= m_fEnemyPosCHeck;

			// The target is replaced on every check and becomes null when no enemy lies within
			// searchRange, which lets the leader-follow branch run again.
			m_pTargetEntity = EodEntityManager.Get.GetNearestEnemyCheckLength(leader.ForceType, transform.position, m_pBombbitTable.searchRange);
			if (m_pTargetEntity != null)
			{
				m_vNextPos = m_pTargetEntity.Position;
				m_eState = eBombState.Move;
			}
		}

		//--------------------------------
		//  내 위치 판단
		//--------------------------------
		if (m_pTargetEntity == null)
		{
			// Leader following only runs when there is no target.
			m_fLeaderPosCheckTick += Time.deltaTime;
			if (m_fLeaderPosCheckTick >= m_fLeaderPosCheck)
			{
				m_fLeaderPosCheckTick -= m_fLeaderPosCheck;

				if ((leader.Position - transform.position).magnitude > maxSideDistance)
				{
					m_vNextPos = EodMap.GetLandPositionByRange(leader.Position, minSideDistance, maxSideDistance);
					m_eState = eBombState.Move;
				}
			}
		}
	}

	/// <summary>
	/// Explodes when the distance to the target is no more than the target's Size; the Bomb state
	/// then stops all state updates.
	/// </summary>
	private void Update_BombLengthCheck()
	{
		if (m_pTargetEntity != null)
		{
			Vector3 myPosition = transform.position;

			if ((m_pTargetEntity.Position - myPosition).magnitude <= m_pTargetEntity.Size)
			{
				Bomb();
				m_eState = eBombState.Bomb;
				SetActMove(leader._EntityKey, this, (int) m_eState );
			}
		}
	}

	private void UpdateMove(float speed)
	{
		GetNextPosition(speed);
		transform.position = nextPosition;
	}

	/// <summary>
	/// Plays the effect, optionally damages enemies, then unregisters the entity from the stone
	/// manager and the leader.
	/// </summary>
	public void Bomb( bool bDamageProcess = true )
	{
		EodEffect pEffect = EodEffectManager.Get.ActivateEffect(m_fBombEffectName, null, transform, 0, false, true);
		// The effect is scaled evenly by the damage range, so a range of 2.5 gives a scale of
		// (2.5, 2.5, 2.5).
		Vector3 vScale = Vector3.zero;
		vScale.x = vScale.y = vScale.z = m_fDamageRange;
		pEffect.transform.localScale = vScale;
		pEffect.OffSetPosition = transform.position;
		
		// When this object is itself an effect, it is handed back to the effect manager.
		EodEffect effect = transform.GetComponent<EodEffect>();
		if (effect != null)
		{
			EodEffectManager.Get.Release(effect);
		}

		if( bDamageProcess == true )
			EnemyDamageProcess();

		if (m_pGuardianStoneMng != null)
		{
			m_pGuardianStoneMng.RemoveBombbitEntity(this);
		}
		
		if( leader != null )
		{
			leader.RemoveBombbitEntity( m_nEntityKey );
		}
		
	}
	
	private void EnemyDamageProcess()
	{
		// The base hit is the leader's attack power times the percentage, e.g. 200 × 0.5 = 100.
		float fAttackPow = leader.GetCombateAblility().GetAttackPow(true) * m_fAttackPercent;
		EodEntityManager.Get.GetNearestEnemyCheckLength(leader.ForceType, transform.position, m_pBombbitTable.damageRange);
		
		List<EodEntity> pEnemyList = EodEntityManager.Get.GetMyPositionAroundEnemyList(
			leader.ForceType,
			transform.position,
			m_pBombbitTable.damageRange);
		
		int nTargetCount = 0;
				
		foreach (EodEntity enemy in pEnemyList)
		{
			// At most damageTargetCount enemies are hit, in the order the list gives them.
			if (nTargetCount >= m_pBombbitTable.damageTargetCount) break;
				
			// Each enemy's PvP-adjusted value is computed from the same base fAttackPow.
			float fDamage = enemy.GetComponent<EodEntityCombatComponent>().GetPvPDamage(leader, fAttackPow);
			enemy.GetComponent<EodEntityCombatComponent>().GuardianStoneDamageProcess(leader, eHitType.BombitPoison, fDamage);
			++nTargetCount;
		}
	}
	
	/// <summary>
	/// Turns the entity to face its movement on the horizontal plane only; no movement keeps the
	/// current facing.
	/// </summary>
	private void SetDirection(Vector3 previousPosition)
	{
		Vector3 diff = transform.position - previousPosition;
		diff.y = 0.0f;
		diff.Normalize();

		if (diff != Vector3.zero)
		{
			transform.forward = diff;
		}
	}

	/// <summary>
	/// Advances nextPosition along the path by speed times frame time, for example 4 × 0.02 = 0.08
	/// units, carrying leftover distance past corners that are reached.
	/// </summary>
	private void GetNextPosition(float speed)
	{
		float moveDistance = Mathf.Abs(speed) * Time.deltaTime;

		bool bMove  = false;
		// Walking starts at corner 1 because corner 0 is the path start; with no further corners
		// nextPosition stays at the current position.
		while (currentPathConorIndex < path.corners.Length)
		{
			Vector3 nextPath = path.corners[currentPathConorIndex];
			Vector3 diff = nextPath - nextPosition;
			float distance = diff.magnitude;
			
			if (diff.magnitude >= moveDistance)
			{
				nextPosition += diff.normalized * moveDistance;
				bMove = true;
				break;
			}
			else
			{
				// A reached corner uses up only its own distance and the rest carries on toward
				// the next corner.
				moveDistance -= distance;
				nextPosition = nextPath;
				++currentPathConorIndex;
				bMove = true;
			}
		}


		// The walked point is set onto land height before UpdateMove applies it.
		if( bMove == true )
		{
			nextPosition = EodMap.GetLandPosition( nextPosition );
			Vector3 vDir = Vector3.zero;
			vDir = nextPosition - transform.position;
			vDir.Normalize();
		}
	}

	//===========================================================
	#region # 경로 찾기

	private void SetDestination(Vector3 dest)
	{
		// Resets the walk so each frame's movement starts from the current position along a
		// freshly calculated path.
		currentPathConorIndex = 1;
		destPosition = dest;
		nextPosition = transform.position;
		CalculatePath(dest);
	}

	private void CalculatePath(Vector3 position)
	{
		// A path found directly is used as is; otherwise the NavMesh raycast hit point is kept as
		// destPosition and the path toward the same position is calculated again.
		if (IsReachableDestination(position)) return;

		destPosition = TryGetDestination(position);

		NavMesh.CalculatePath(transform.position, position, -1, path);
		
		return;
	}

	private bool IsReachableDestination(Vector3 position)
	{
		return NavMesh.CalculatePath(transform.position, position, -1, path); 
	}

	/// <summary>
	/// Returns the point where a NavMesh raycast toward the position stops, or the position itself
	/// when nothing is hit.
	/// </summary>
	private Vector3 TryGetDestination(Vector3 position)
	{
		bool hasHit = NavMesh.Raycast(transform.position, position, out hitInfo, -1);
		if (hasHit == true)
		{
			return hitInfo.position;
		}

		return position;
	}
	#endregion
}
