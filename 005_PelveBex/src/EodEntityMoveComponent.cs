using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using static PelveBex.EvilOfDarkness.TableEnum;

/// <summary>
/// Entity move component.
/// </summary>
public sealed class EodEntityMoveComponent : EodEntityComponent
{
	/// <summary>
	/// The affected by blocker.(몬스터 무브형개체 를 막을지않을지?)
	/// </summary>
	public bool AffectedByBlocker { set { affectedByBlocker = value; } }

	/// <summary>
	/// The push move events. 밀려나는 무브들?
	/// </summary>
	List<EventPushMove> pushMoveEvents = new List<EventPushMove>();

	/// <summary>
	/// The pool. 밀려나는무브 풀
	/// </summary>
	Queue<EventPushMove> pool = new Queue<EventPushMove>();

	/// <summary>
	/// The path conor count.
	/// </summary>
	public int pathConorCount;

	/// <summary>
	/// The cached transform.
	/// </summary>
	Transform cachedTransform;

	/// <summary>
	/// The terrain layer.
	/// </summary>
	int terrainLayer;

	/// <summary>
	/// The hit info.
	/// </summary>
	NavMeshHit hitInfo;

	/// <summary>
	/// The path.
	/// </summary>
	NavMeshPath path;

	/// <summary>
	/// The dest position.
	/// </summary>
	Vector3 destPosition;

	/// <summary>
	/// The next position.
	/// </summary>
	Vector3 nextPosition;

	/// <summary>
	/// The affected by blocker.
	/// </summary>
	bool affectedByBlocker;

	/// <summary>
	/// The index of the current path conor.
	/// </summary>
	int currentPathConorIndex;

	// 움직임의 순차적인 인덱스(클라이언트)
	int m_nUserMoveIndex = 0;
	// 네트워크 무브의 전송 주기(클라이언트)
	float m_fChecTick = 0.2f;

	// 로비채널에서는 15m/s (300Unit/s)*0.15 = 4.5미터(90Unit) 이상 움직이지않으면 패킷을 보내지 않음. 
	// 이거보다 클경우 마지막위치와 최신위치와의 거리가 멀어서 소형 패킷이 잘려보내짐.( 당장은 로비채널에서 파편채팅이 보이지않으므로 )
	float m_fLobbyChannelMoveTime = 0.15f;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// Position reads during movement use this cached Transform rather than base.transform on
		// every call.
		this.cachedTransform = base.transform;
		// Bit mask for the "Terrain" layer, built from the layer index (index 8 would give 256).
		this.terrainLayer = 1 << LayerMask.NameToLayer("Terrain");
		// A single path object is reused by every path query, so each query overwrites the corners
		// of the previous one.
		this.path = new NavMeshPath();

		this.entity.OnRunUpdate += OnRunUpdate;
		this.entity.OnSilenceUpdate += OnSilenceUpdate;

		this.eventManager.Register<NormalMove>(OnUpdateNormalMove);
		this.eventManager.Register<MoveDirection>(OnUpdateMoveDirection);
		this.eventManager.Register<RotateDirection>(OnUpdateRotateDirection);
		this.eventManager.Register<RotateToNearestTarget>(OnUpdateNearestToTarget);
		this.eventManager.Register<UpdateMoveForward>(OnUpdateMoveFoward);
		this.eventManager.Register<UpdateJoysticSkillMove>(OnUpdatejoysticSkillMove);
		this.eventManager.Register<UpdateTeleport>(OnUpdateTeleport);
		this.eventManager.Register<OnDamaged>(OnDamaged);
		this.eventManager.Register<IsReachableDestination>(OnIsReachableDestination);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		this.eventManager.Unregister<NormalMove>(OnUpdateNormalMove);
		this.eventManager.Unregister<MoveDirection>(OnUpdateMoveDirection);
		this.eventManager.Unregister<RotateDirection>(OnUpdateRotateDirection);
		this.eventManager.Unregister<RotateToNearestTarget>(OnUpdateNearestToTarget);
		this.eventManager.Unregister<UpdateMoveForward>(OnUpdateMoveFoward);
		this.eventManager.Unregister<UpdateJoysticSkillMove>(OnUpdatejoysticSkillMove);
		this.eventManager.Unregister<UpdateTeleport>(OnUpdateTeleport);
		this.eventManager.Unregister<OnDamaged>(OnDamaged);
		this.eventManager.Unregister<IsReachableDestination>(OnIsReachableDestination);
		// Pooled and pending push events are dropped here, so a knockback in progress ends with
		// the object.
		this.pool.Clear();
		this.pushMoveEvents.Clear();

		base.OnDestroy();
	}

	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate()
	{
		UpdatePushMoveEvent();
	}

	/// <summary>
	/// Pushs the move event.
	/// </summary>
	/// <returns>The move event.</returns>
	EventPushMove GeneratePushMoveEvent()
	{
		EventPushMove pushMoveEvent = null;

		// The pool is reused before allocating, so repeated hits do not create a new event each
		// time.
		if (this.pool.Count > 0)
			pushMoveEvent = this.pool.Dequeue();
		if (pushMoveEvent == null)
			pushMoveEvent = new EventPushMove();

		return pushMoveEvent;
	}

	/// <summary>
	/// Releases the push move event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void ReleasePushMoveEvent(EventPushMove entityEvent)
	{
		this.pool.Enqueue(entityEvent);
	}

	/// <summary>
	/// Clears the push move event.
	/// </summary>
	void ClearPushMoveEvent()
	{
		// Pending pushes go back to the pool before the list is cleared, so a new hit replaces the
		// current push instead of stacking with it.
		this.pushMoveEvents.ForEach(delegate(EventPushMove currentEvent) {
			this.pool.Enqueue(currentEvent);
		});
		this.pushMoveEvents.Clear();
	}

	/// <summary>
	/// Adds the push move event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void AddPushMoveEvent(OnDamaged entityEvent)
	{
		// Only projectile hits carry move data; other damage never pushes.
		if (entityEvent.projectile == null)
			return;

		// In occupation mode, player characters driven by the network skip local pushes and keep
		// the position they are sent.
		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
		{
			if (this.entity.ClassKind == EClassKind.PlayerCharacter) 
			{
				if (this.entity.m_bNetworkUser)
					return;
			}
		}

		var targetEntity = entityEvent.projectile.Data;
		switch (targetEntity.affectMoveType)
		{
		case eAffectMoveType.EnemyIndication:
		{
			// 원거리딜러지금 해당 Player 이고 Monster 가 학살자일때 가속 로직 무시
			bool IgnoreAccelerate = false;
			// A ranged dealer hitting a Slaughterer gives no push, just as bosses and middle
			// bosses get none.
			if( entityEvent.attackerClass == PelveBex.EvilOfDarkness.Define.Character.eClass.RangeDealer && 
				entity.eGrade == eMonsterGrade.Slaughterer )
			{
				IgnoreAccelerate = true;
			}

			if( IgnoreAccelerate == true ||
				entity.eGrade == eMonsterGrade.Boss ||
				entity.eGrade == eMonsterGrade.MiddleBoss )
				break;

			this.ClearPushMoveEvent();

			EventPushMove pushMoveEvent = this.GeneratePushMoveEvent();
			pushMoveEvent.Setup(
				entityEvent.projectile.Forward,
				targetEntity.affectMoveSpeed1,
				targetEntity.affectMoveSpeed2,
				targetEntity.affectMoveDuration1,
				targetEntity.affectMoveDuration2);
			this.pushMoveEvents.Add(pushMoveEvent);
		}
		break;
		case eAffectMoveType.SkillFrom:
		{
			if( entity.eGrade == eMonsterGrade.Boss ||
				entity.eGrade == eMonsterGrade.MiddleBoss )
				break;

			this.ClearPushMoveEvent();
			// SkillFrom pushes away from the projectile, along the line from its position to this
			// entity.
			Vector3 direction = this.cachedTransform.position - entityEvent.projectile.Position;
			direction.Normalize();
			
			EventPushMove pushMoveEvent = this.GeneratePushMoveEvent();
			pushMoveEvent.Setup(
				direction,
				targetEntity.affectMoveSpeed1,
				targetEntity.affectMoveSpeed2,
				targetEntity.affectMoveDuration1,
				targetEntity.affectMoveDuration2);
			this.pushMoveEvents.Add(pushMoveEvent);
		}
		break;
		case eAffectMoveType.SkillTo:
		{
			if( entity.eGrade == eMonsterGrade.Boss ||
				entity.eGrade == eMonsterGrade.MiddleBoss )
				break;

			this.ClearPushMoveEvent();

			// SkillTo pulls toward the projectile position instead.
			Vector3 direction = entityEvent.projectile.Position - this.cachedTransform.position;
			float distance = direction.magnitude;
			// This is distance per unit of duration. With speed1 = 10 and duration1 = 0.5 it is
			// 20, so a target 5 away gets an offset of 5 / 20 = 0.25.
			float normalMoveSpeed = targetEntity.affectMoveSpeed1 / targetEntity.affectMoveDuration1;
			float pullMoveOffset = 0;
			// The offset is set only when the target is closer than speed1; farther targets pass
			// 0.
			if (targetEntity.affectMoveSpeed1 > distance)
				pullMoveOffset = distance / normalMoveSpeed;

			// Normalizing happens after the distance is read, because the magnitude is needed
			// first.
			direction.Normalize();
			EventPushMove moveMoveEvent = this.GeneratePushMoveEvent();
			moveMoveEvent.Setup(
				direction,
				targetEntity.affectMoveSpeed1,
				targetEntity.affectMoveSpeed2,
				targetEntity.affectMoveDuration1,
				targetEntity.affectMoveDuration2,
				pullMoveOffset);				
			this.pushMoveEvents.Add(moveMoveEvent);
		}
		break;
		}
	}

	/// <summary>
	/// Raises the damaged event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnDamaged(OnDamaged entityEvent)
	{
		this.AddPushMoveEvent(entityEvent);
	}		

	/// <summary>
	/// Raises the is reachable event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnIsReachableDestination(IsReachableDestination entityEvent)
	{		
		// When the position cannot be reached, the reported destination is the point where a
		// navmesh raycast stops.
		if (IsReachableDestination(entityEvent.position))
		{
			entityEvent.destPosition = entityEvent.position;
			entityEvent.reachable = true;
		}
		else
		{
			entityEvent.destPosition = this.TryGetDestination(entityEvent.position);
			entityEvent.reachable = false;
		}
	}

	/// <summary>
	/// Raises the update move direction event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	private void OnUpdateMoveDirection(MoveDirection entityEvent)
	{
		Vector3 direction = this.entity.Direction;
		float speed = this.entity.GetCombateAblility().MoveSpeedPerSec;
		this.OnUpdateMove(direction, speed);
	}

	/// <summary>
	/// Raises the update normal move event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnUpdateNormalMove(NormalMove entityEvent)
	{
		Vector3 direction = entityEvent.direction;
		float speed = entityEvent.speed;
		this.OnUpdateMove(direction, speed);
		// Normal moves are reported to the network, but MoveDirection events are not.
		SetNetMove();
	}

	/// <summary>
	/// Raises the update rotate direction event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	private void OnUpdateRotateDirection(RotateDirection entityEvent)
	{
		this.entity.RotateToDirection();
	}

	/// <summary>
	/// Raises the update rotate to nearest target event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	private void OnUpdateNearestToTarget(RotateToNearestTarget entityEvent)
	{
		EodEntity target = EodEntityManager.Get.GetNearestEnemy(entity, 0);
		if (target != null)
			this.entity.RotateToTarget(target);
	}

	/// <summary>
	/// Raises the run update event.
	/// </summary>
	private void OnRunUpdate()
	{
		switch (this.entity.MoveType)
		{
		case EodEntity.eMoveType.Direction:
			{
				if (entity.m_bRotateDirect == true)
					this.entity.RotateToDirection();

				Vector3 direction = this.entity.Direction;
				float speed = this.entity.GetCombateAblility().MoveSpeedPerSec;
				this.OnUpdateMove(direction, speed);
				SetNetMove();
			}
			break;
		case EodEntity.eMoveType.Path:
			{
				float speed = this.entity.GetCombateAblility().MoveSpeedPerSec;
				// The destination is set again every frame, which resets the corner index and
				// reruns the path query.
				SetDestination(this.entity.Destination);
				Vector3 previousPosition = this.cachedTransform.position;
				UpdateMove(speed);
				// The facing follows the actual displacement of this frame, not the requested
				// direction.
				if(entity.m_bRotateDirect == true)			
					SetDirection(previousPosition);
				SetNetMove();
			}
			break;
		}
	}

	/// <summary>
	/// Raises the silence update event.
	/// </summary>
	void OnSilenceUpdate()
	{
		// While silenced, movement runs exactly as it does in the run state.
		this.OnRunUpdate();
	}

	/// <summary>
	/// Sets the direction.
	/// </summary>
	/// <param name="previousPosition">Previous position.</param>
	void SetDirection(Vector3 previousPosition)
	{
		Vector3 direction = this.cachedTransform.position - previousPosition;
		// Height is flattened so that slopes do not tilt the facing.
		direction.y = 0f;
		direction.Normalize();
		// Without movement the normalized vector is zero, and the last direction is kept.
		if (direction != Vector3.zero)
		{
			this.entity.Direction = direction;
			this.entity.RotateToDirection();
		}
	}

	/// <summary>
	/// Raises the update move foward event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnUpdateMoveFoward(UpdateMoveForward entityEvent)
	{
		float timeCtrl = 1f;
		EodAbilityStatus status = this.entity.GetCombateAblility();
		if (status != null)
			timeCtrl = status.TimeCtrlSpeed;

		Vector3 direction = this.cachedTransform.forward;
		float speed = entityEvent.speed * timeCtrl;
		this.OnUpdateMove(direction, speed);
	}

	/// <summary>
	/// Raises the update jostic skill move event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnUpdatejoysticSkillMove(UpdateJoysticSkillMove entityEvent)
	{
		float timeCtrl = 1f;
		EodAbilityStatus status = this.entity.GetCombateAblility();
		if (status != null)
			timeCtrl = status.TimeCtrlSpeed;

		// 네트워크 유저는 정상 계산
		if( entity.m_bNetworkUser == true )
		{
			switch (this.entity.MoveType)
			{
			case EodEntity.eMoveType.Direction:
				{
					this.entity.RotateToDirection();
					Vector3 direction = this.entity.Direction;
					float speed = entityEvent.speed * timeCtrl;
					this.OnUpdateMove(direction, speed);
					SetNetMove();
				}
				break;
			case EodEntity.eMoveType.Path:
				{
					float speed = entityEvent.speed * timeCtrl;
					SetDestination(this.entity.Destination);
					Vector3 previousPosition = this.cachedTransform.position;
					UpdateMove(speed);
					SetDirection(previousPosition);
					SetNetMove();
				}
				break;
			}
		}
		// 로컬 유저는 전진 벡터로 리폼.
		else
		{
			// The local user's skill move always follows its forward vector, scaled by the time
			// control speed.
			Vector3 direction = this.cachedTransform.forward * timeCtrl;
			float speed = entityEvent.speed;
			this.OnUpdateMove(direction, speed);

			// This is flagged as a skill move, so lobby and party packets carry -1 instead of a
			// sequence index.
			SetNetMove(true);
		}
	}
		
	/// <summary>
	/// Raises the update teleport event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	void OnUpdateTeleport(UpdateTeleport entityEvent)
	{
		Vector3 direction = Vector3.zero;
		float length = entityEvent._MoveLength;

		if (entityEvent._Forward)
		{
			direction = this.cachedTransform.forward;
		}
		else
		{
			direction = -this.cachedTransform.forward;
		}

		this.OnUpdateTeleport(direction,length);
	}

	void OnUpdateTeleport(Vector3 direction,float length)
	{
		Vector3 findPosition = this.cachedTransform.position;
		Vector3 bestPosition = this.cachedTransform.position;
		// The probe walks outward in 0.1 steps, at most 79 of them, up to 7.9 along the direction
		// and no farther than length.
		float loopLength = 0.1f;
		for( int i = 1; i < 80 && loopLength * i <= length; i++ )
		{
			findPosition = this.cachedTransform.position + direction * ( loopLength * i );
			findPosition = EodMap.GetLandPosition( findPosition  );
			// The probe stops at the first unreachable sample, so the teleport never passes
			// through a gap in the navmesh.
			if( IsReachableDestination( findPosition ) == true )
			{
				if( EodSceneManager.Get.CurrentScene.GetMap() != null )
					EodSceneManager.Get.CurrentScene.GetMap().CheckPlayerTeleport(findPosition);
				bestPosition = findPosition;
			}
			else
			{
				break;
			}
		}
		// If even the first sample is unreachable, the entity stays where it is.
		this.cachedTransform.position  = bestPosition;
	}

	/// <summary>
	/// Raises the update move event.
	/// </summary>
	/// <param name="direction">Direction.</param>
	/// <param name="speed">Speed.</param>
	void OnUpdateMove(Vector3 direction, float speed)
	{
		// One frame of travel: with speed 5 and deltaTime 0.02, the target lies 0.1 ahead.
		Vector3 position = this.cachedTransform.position + direction * speed * Time.deltaTime;
		SetDestination(position);
		UpdateMove(speed);			
	}

	/// <summary>
	/// Updates the push move event.  밀려나는 모션 갱신 루프
	/// </summary>
	void UpdatePushMoveEvent()
	{		
		this.pushMoveEvents.ForEach(delegate(EventPushMove targetEvent) {
			targetEvent.Update();

			Vector3 direction = targetEvent.Direction;
			float speed = targetEvent.PushSpeed;
			
			this.OnUpdateMove(direction, speed);
			// Push moves send with bDirectMove false, and this flag is only passed on in
			// occupation mode.
			SetNetMove(false,false);
		});

		// Finished events go back to the pool before they are removed, so they are reused rather
		// than lost.
		List<EventPushMove> deleteEvents = pushMoveEvents.FindAll(delegate (EventPushMove currentEvent) {return currentEvent.IsFinished == true;});
		deleteEvents.ForEach(delegate (EventPushMove currentEvent) {
			this.pool.Enqueue(currentEvent);
		});
		pushMoveEvents.RemoveAll(delegate (EventPushMove currentEvent) {return currentEvent.IsFinished == true;});		
	}

	/// <summary>
	/// Sets the destination.  무브 설정
	/// </summary>
	/// <param name="dest">Destination.</param>
	void SetDestination(Vector3 dest)
	{
		// Index 1 skips corner 0, which is the start position of the path.
		this.currentPathConorIndex = 1;
		this.destPosition = dest;
		this.nextPosition = this.cachedTransform.position;
		this.CalculatePath(dest);
	}

	/// <summary>
	/// Gets the next position.
	/// </summary>
	/// <param name="speed">Speed.</param>
	void GetNextPosition(float speed)
	{
		
		// The step budget is consumed corner by corner, so a step that passes a corner keeps going
		// toward the next one.
		float move = Mathf.Abs(speed) * Time.deltaTime;
		bool changed = false;
		while (true)
		{
			// 모션 설정되있는 Point가 1개도 없을때 그대로 빠져나감
			if( path.corners.Length <= currentPathConorIndex )
				break;

			var target = path.corners[this.currentPathConorIndex];
			var offset = target - nextPosition;
			var length = offset.magnitude;
			
			// This corner cannot be reached within the remaining budget, so the entity advances
			// part of the way and stops.
			if (offset.magnitude >= move)
			{
				this.nextPosition += offset.normalized * move;
				changed = true;
				break;
			}

			move -= length;
			this.nextPosition = target;
			this.currentPathConorIndex++;
			changed = true;
		}

		if (changed)
		{
			// Snapping to the land keeps the height on the terrain after moving along the path.
			this.nextPosition = EodMap.GetLandPosition(this.nextPosition);
		}
	}

	/// <summary>
	/// try set network move
	/// </summary>
	void SetNetMove(bool bSkillMove = false, bool bDirectMove = true)
	{
		// 일정 시간 경과시에만 서버에 전송. ( 클라이언트 자신만 )
		m_fChecTick += Time.deltaTime;

		// 로비 채널일경우는 이동할때마다 좌표를 보내서 풀링
		if( EodStateManager.Get.GetNowState() == eStatePosition.Lobby &&
			this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity() &&
			m_fChecTick > m_fLobbyChannelMoveTime )
		{
			m_fChecTick = 0f;

			if( bSkillMove == true )
			{
				// 스킬로 밀려가는 등의 경우 순차 인덱스 번호를 붙이지 않음. 풀링하지 않음.
				EodChatServerManager.Get.SetCharacterMove(-1);
			}
			else
			{
				// 몬스터일 경우
				if( this.entity.ClassKind == EClassKind.Monster )
				{
					// The monster sequence index and the character sequence index share one
					// counter.
					EodEntityManager.Get.AddActiveMonsterActPacket( this.entity, m_nUserMoveIndex++ );
				}
				else
				{
					// 일반적인 움직임
					EodChatServerManager.Get.SetCharacterMove(m_nUserMoveIndex++);
				}
			}
		}

		// 멀티플레이 액션모드시 클라이언트의 무브를 보냄
		if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
		{
			// 기존 멀티모드
			if( EodSceneManager.Get.CurrentScene.SceneType == PelveBex.EvilOfDarkness.TableEnum.Type.eDimension )
			{
				// 파티장
				if( EodPartyClientManager.Get.PartyMaster == true )
				{
					// 자신
					if( this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity() )
					{
						SetNetActMove( bSkillMove );
					}
					// 몬스터
					else if( this.entity.ClassKind == EClassKind.Monster )
					{
						// 보스일경우 마스터의 근처에 있는 녀석만 지정
						// 인가한후 전투종료시 인가를 풀어서 최후의 마지막 보스몬스터가 제대로 동기화 안되는 문제 수정.
						if( this.entity.MonsterGrade == eMonsterGrade.LastBoss )
						{
							if( this.entity.UpdateAblePlayer == true )
							{
								SetNetActMove( bSkillMove );
							}
						}
						// 일반 몹
						else
						{
							SetNetActMove( bSkillMove );
						}
					}
				}
				else
				{
					// 자신
					if( this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity() )
					{
						SetNetActMove( bSkillMove );
					}
					// 인가받은 몬스터
					else if( this.entity.ClassKind == EClassKind.Monster && 
						this.entity.MonsterGrade == eMonsterGrade.LastBoss &&
						this.entity.UpdateAblePlayer == true )
					{
						SetNetActMove( bSkillMove );
					}
				}
			}
		}
		else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
		{
            // 파티전에서 
            // 자신일 경우에만 밀었던것이 켜졌다면 보냄
            if ( this.entity == EodSceneManager.Get.CurrentScene.GetMyEntity() )
            {
                SetNetActMove(bSkillMove, bDirectMove);
            }
		}
	}

	// 네트워크 메세지 전송부분
	void SetNetActMove( bool bSkillMove, bool bDirectMove = true )
	{
		// 정상개체일경우에만 패킷 보냄
		if( this.entity._EntityKey == 0 )
			return;

		// 일정 시간 경과시에만 서버에 전송. ( 클라이언트 자신만 )
		if( m_fChecTick > m_fLobbyChannelMoveTime )
		{
			m_fChecTick = 0f;

			if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
			{
				// 스킬로 밀려가는 등의 경우 순차 인덱스 번호를 붙이지 않음. 풀링하지 않음.
				if( bSkillMove == true )
				{
					EodPartyClientManager.Get.SendNetEntityActMove( this.entity, -1, 0 );
				}
				else
				{
					// 이동 순차 번호를 더한값 전송
					EodPartyClientManager.Get.SendNetEntityActMove(this.entity, m_nUserMoveIndex++, 0 );
				}				
			}
			// 점령형 모드의 경우 패킷명을 다르게함.
			else if( EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode )
			{
				// 스킬로 밀려가는 등의 경우 순차 인덱스 번호를 붙이지 않음. 풀링하지 않음.
				if( bSkillMove == true )
				{
					EodOccupationManager.Get.SendNetEntityActMove( this.entity, -1, 0, bDirectMove );
				}
				else
				{
					EodOccupationManager.Get.SendNetEntityActMove(this.entity, m_nUserMoveIndex++, 0, bDirectMove );
				}				
			}
		}
	}

	/// <summary>
	/// Updates the move.
	/// </summary>
	/// <param name="speed">Speed.</param>
	void UpdateMove(float speed)
	{
		if (this.entity.IsDead)
			return;

		GetNextPosition(speed);
		// 스테이지 클리어중일땐 움직이지 않음
		if( EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eTranScendentClearing )
			return;
		// 스테이지 클리어후 후기연출중일땐 움직임을 끝냄
		if( EodSceneManager.Get.CurrentScene.eStageClearState == eStageClearState.eCleared )
		{
			if ( this.entity.PrevState != EodEntity.eState.Idle ) 
				this.entity.ChangeState(EodEntity.eState.Idle,false);

			return ;
		}

		// Position is applied only when the entity is alive and no stage clear is under way.
		this.cachedTransform.position = nextPosition;
	}

	/// <summary>
	/// Tries the get destination.
	/// </summary>
	/// <returns>The get destination.</returns>
	/// <param name="position">Position.</param>
	Vector3 TryGetDestination(Vector3 position)
	{
		// Area mask -1 means every navmesh area. The returned hit point is the edge where the
		// straight line is blocked.
		bool isHit = NavMesh.Raycast(cachedTransform.position, position, out this.hitInfo, -1);
		if (isHit)
			return hitInfo.position;
		else
			return position;
	}

	/// <summary>
	/// Ises the reachable destination.
	/// </summary>
	/// <returns><c>true</c>, if reachable destination was ised, <c>false</c> otherwise.</returns>
	/// <param name="position">Position.</param>
	bool IsReachableDestination(Vector3 position)
	{
		// This writes into the shared path, so calling it replaces the corners that movement uses.
		bool isGoalOn = NavMesh.CalculatePath(cachedTransform.position, position, -1, this.path);
		return isGoalOn && this.path.status == NavMeshPathStatus.PathComplete;
	}

	/// <summary>
	/// Calculates the path.
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="position">Position.</param>
	void CalculatePath(Vector3 position)
	{

		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
		{
			this.path.ClearCorners();
			// Before the match, each team may only target points inside its own zone. During the
			// match, only the enemy zone is blocked.
			if (EodSceneManager.Get.CurrentScene.GetOccupationPlayState() != E_OccupationPlayState.eGamePlaying)
			{
				// 게임 전엔 진영에 따라 못움직이게 혀용해준다.
				if (entity.ForceType == EodEntity.eForce.Blue)
				{
					if( EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(position) != E_TeamZone.eBlueZone )
					{
						// Returning early leaves the path empty, so the move uses no corners.
						return;
					}
				}
				else if (entity.ForceType == EodEntity.eForce.Red)
				{
					if( EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(position) != E_TeamZone.eRedZone )
					{
						return;
					}
				}
			}
			else
			{
				if (entity.ForceType == EodEntity.eForce.Blue)
				{
					if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(position) == E_TeamZone.eRedZone)
					{
						return;
					}
				}
				else if (entity.ForceType == EodEntity.eForce.Red)
				{
					if (EodSceneManager.Get.CurrentScene.GetMap().GetTezmZone(position) == E_TeamZone.eBlueZone)
					{
						return;
					}
				}
			}
		}

		bool isGoalOn = (IsReachableDestination(position));
		// A reachable goal has already filled the path through the reachability check.
		if (isGoalOn)
			return;
		

		if (this.entity.MoveType == EodEntity.eMoveType.Path)
		{
			this.destPosition = TryGetDestination(position);			
			// Path movers get a clamped destination, and the path query aims at that clamped
			// position.
			NavMesh.CalculatePath(cachedTransform.position, this.destPosition, -1, this.path);
		}
	}
}
