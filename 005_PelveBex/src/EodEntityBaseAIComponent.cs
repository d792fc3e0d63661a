/*
 * Drives an entity's combat AI from table data. Check_RankAiCondition walks the ranked main-AI
 * entries in order and keeps the first one that passes its filters: use count, a random rate roll,
 * cooldown, self status, a nearest enemy within judge range, and a judge test. That entry stays in
 * m_pPlayMainAi and its target in m_pTarget. Check_ApplyAi then asks the entity, through sent
 * events, for a usable skill and checks stamina, range and silence; it either times the skill
 * action or moves toward the target. DoAttackBySkill sends the attack, a battle tick flag paces
 * the decisions, and the FSM coroutine keeps running the coroutine named after the current state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;
using Random = UnityEngine.Random;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using CharacterClass = PelveBex.EvilOfDarkness.Define.Character.eClass;
using Skill = PelveBex.EvilOfDarkness.Client.Skill;

/// <summary>
/// Abstract base shared by AI components. It keeps two target fields: target, which fear handling
/// and IsTargetInRange use, and m_pTarget, which the rank check picks and the skill and move logic
/// use.
/// </summary>
public abstract class EodEntityBaseAIComponent : EodEntityComponent
{
	public EodEntity leader;
	/// <summary>
	/// Set by UseAI events and by SetChase(true); SetChase enters Chase only while this is true.
	/// </summary>
	protected bool m_bAutomode;
	/// <summary>
	/// Passed into the skill search events; while false IsDashUse never rolls an evasion dash.
	/// </summary>
	public bool m_bAutoSkillUse = true;

	protected eState state = eState.None;
	protected EodEntity target;
	/// <summary>
	/// Written here only through the RecognitionSize setter.
	/// </summary>
	protected float recognitionSize = 1;
	protected Skill selectSkill;
	/// <summary>
	/// Seconds the chosen skill's action lasts, found by dividing action time by attack speed
	/// ratio, e.g. 1.2 / 1.5 = 0.8.
	/// </summary>
	public float skillActionDuration;

	
	public float RecognitionSize { set { recognitionSize = value; } }

	protected override void Awake()
	{
		base.Awake();
		entity.OnDieEnter += OnDie;
		// Guild death reporting is subscribed in three guild modes, but GuildPlayerDie acts only
		// in GuildBattle and GuildBattleTraining.
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Guild ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattleTraining)
		{
			entity.OnGuildPlayerDie += GuildPlayerDie;
		}
		// Unregistered in OnDestroy, so the handler does not outlive the component.
		eventManager.Register<UseAI>(OnUseAI);
	}

	protected override void OnDestroy()
	{
		eventManager.Unregister<UseAI>(OnUseAI);
		base.OnDestroy();
	}

	#region LegacyMonsterAI
	public enum eJudgeTargetGrade
	{
		None = 0,
		NormalMonster = 1,
		EliteMonster = 2,
		All = 99,
	}

	public enum eJudgeType
	{
		None = 0,
		MaxHP = 1,
		HP = 2,
		Stamina = 3,
		Level = 4,
		Length = 5,
		Agro = 6,
	}

	public float m_SkillUseTick;
	public CMainAI m_pPlayMainAi = null;
	public int m_nMainAiCountIndex = 0;    //메인 Ai카운트용
	/// <summary>
	/// Upper bound for m_nMainAiCountIndex; it must not exceed m_lst_pMainAI.Count, or
	/// GetPlayableAi indexes past the end of the list.
	/// </summary>
	public int m_nMainAiMaxCount = 0;      //메인 Ai 수

	/// <summary>
	/// Runtime state for one ranked main-AI row: a cooldown that counts down to zero and a use
	/// count checked against the row's count limit, where a limit of 0 means unlimited.
	/// </summary>
	public class CMainAI
	{
		public GameDatascript.MainAI.MainIndex m_pMainAIIndex;

		public float m_fApplyCoolTick;
		public int m_nUseCount;

		public bool IsUsableCoolTime()
		{
			if (m_fApplyCoolTick <= 0f)
				return true;
			return false;
		}
		
		public void InitUsedAI()
		{
			// Called when a skill from this entry is committed in AiFindUsableSkill; a use is
			// counted only when the row has a limit.
			m_fApplyCoolTick = m_pMainAIIndex.applyCooltime;
			if (m_pMainAIIndex.count != 0)
				m_nUseCount++;
		}

		public void Update()
		{
			if (m_fApplyCoolTick != 0)
			{
				// Clamped at zero so the != 0 guard above stops further subtraction.
				m_fApplyCoolTick -= Time.deltaTime;
				if (m_fApplyCoolTick <= 0)
					m_fApplyCoolTick = 0;
			}
		}
	}

	public List< CMainAI > m_lst_pMainAI = new List<CMainAI>();
	/// <summary>
	/// m_fBattleTime is the interval between decisions and m_fBattleTick the time built up toward
	/// it; see UpdateBattleTick.
	/// </summary>
	public float m_fBattleTime;
	public float m_fBattleTick;

	/// <summary>
	/// True when a decision is due; IsBattleTick consumes it and UpdateBattleTick sets it again.
	/// </summary>
	public bool m_bBattleTickUse = true;

	public EodEntity m_pTarget; // 몬스터의 경우시 현제 설정된 타겟이 담기게된다

	/// <summary>
	/// Remaining time before the Fear, Confuse and Roaming handlers pick a new move or pause.
	/// </summary>
	public float m_fFearDuration;
	public float m_fConfuseDuration;
	public float m_fRoamingDuration;

	/// <summary>
	/// Set by a successful evasion roll in IsDashUse, sent with the next DoAttack and cleared by
	/// DoAttackBySkill.
	/// </summary>
	private bool m_bEvasionState;

	/// <summary>
	/// Sets m_fBaseMoveRange from the range of the first normal-or-active skill for the code and
	/// falls back to 3.0. A monster first resolves its code through the monster table, or through
	/// the servant table when no monster row exists, and takes targetTypeCode when it is positive.
	/// </summary>
	public virtual void InitAiInfo(int nGeneralTypeCode, int MainAiIndex, float fBattleTick)
	{
		int nTargetGeneralCode = nGeneralTypeCode;

		if (entity.ClassKind == EClassKind.Monster)
		{
			PelveBex.EvilOfDarkness.GameDatascript.Monster pMonsterData = EodGameDatascriptManager.Get.MonsterTable.GetData(nTargetGeneralCode);
			if (pMonsterData != null)
			{
				if (pMonsterData.targetTypeCode > 0)
					nTargetGeneralCode = pMonsterData.targetTypeCode;
			}
			else
			{
				PelveBex.EvilOfDarkness.GameDatascript.Servant pServantData = EodGameDatascriptManager.Get.ServantTable.GetData(nTargetGeneralCode);
				if (pServantData != null && pServantData.targetTypeCode > 0)
					nTargetGeneralCode = pServantData.targetTypeCode;
			}
		}

		PelveBex.EvilOfDarkness.GameDatascript.Skill useData = EodGameDatascriptManager.Get.SkillTable.GetNormalAndActiveFirstSkill(nTargetGeneralCode);
		if (useData != null)
			m_fBaseMoveRange = useData.range;
		else
			m_fBaseMoveRange = 3.0f;
	}

	/// <summary>
	/// While m_bUseDash is true IsDashUse returns false at once, so after this call no evasion dash
	/// is rolled until the flag is cleared.
	/// </summary>
	public void InitEvasionMove()
	{
		m_bEvasionState = false;
		m_bUseDash = true;
		m_fUserDashTick = 0f;
	}

	/// <summary>
	/// Makes the next IsBattleTick true at once. With a zero interval, UpdateBattleTick raises the
	/// flag again on its first call after it is consumed.
	/// </summary>
	public void InitBattleTick()
	{
		m_bBattleTickUse = true;
		m_fBattleTime = 0.0f;
		skillActionDuration = 0.0f;
	}

	public void InitRankAI()
	{
		m_nMainAiCountIndex = 0;
	}

	/// <summary>
	/// Also rewinds the index to 0 when the end is reached, so the next pass starts from the first
	/// rank.
	/// </summary>
	public bool IsLastRankAI()
	{
		bool bLast = false;
		if (m_nMainAiCountIndex >= m_nMainAiMaxCount)
		{
			m_nMainAiCountIndex = 0;
			bLast = true;
		}
		return bLast;
	}

	/// <summary>
	/// Returns the entry at the current index and advances the index; callers check IsLastRankAI
	/// first.
	/// </summary>
	public CMainAI GetPlayableAi()
	{
		int nRankAi = m_nMainAiCountIndex;
		m_nMainAiCountIndex++;
		return m_lst_pMainAI[nRankAi];
	}

	//메인 Ai 체크
	public bool Check_RankAiCondition()
	{
		// Returns true when some entry wins. On failure it switches Idle status to Move and then
		// either keeps roaming or falls back to FollowPath.
		bool bApplyRank = false;

		m_pTarget = null;
		InitRankAI();

		// The three flags record how far the last pass got: 1 clears once any entry is examined, 2
		// once an entry passes count, rate and cooldown, and 3 once that entry also finds a
		// target.
		m_bCheck_1 = true;
		m_bCheck_2 = true;
		m_bCheck_3 = true;

		while (!IsLastRankAI())
		{
			m_bCheck_1 = false;
			m_pPlayMainAi = GetPlayableAi();

			if (m_pPlayMainAi == null)
			{
				state = eState.None;
				return false;
			}

			// A count of 0 means unlimited; with count 2 and 2 uses recorded, the entry is
			// skipped.
			if (m_pPlayMainAi.m_pMainAIIndex.count != 0)
			{
				if (m_pPlayMainAi.m_nUseCount >= m_pPlayMainAi.m_pMainAIIndex.count)
					continue;
			}

			// Rolled before the cooldown test, so entries still cooling down also use up a random
			// roll.
			if (!IsAiRate())
				continue;

			if (!m_pPlayMainAi.IsUsableCoolTime())
				continue;

			m_bCheck_2 = false;
			if (entity.AiSelfStatus == EodEntity.eAiSelfStatus.Idle)
				entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;

			if ((int)entity.AiSelfStatus != m_pPlayMainAi.m_pMainAIIndex.selfStatus)
				continue;

			// Searches for the nearest enemy within the row's judge range, passing the entity's
			// provoke key to the search.
			m_pTarget = EodEntityManager.Get.GetNearestEnemyCheckLength(entity, m_pPlayMainAi.m_pMainAIIndex.judgeRange, entity.OjectProvokeKey);
			if(m_pTarget == null)
				continue;

			m_bCheck_3 = false;
			bool bLegacyCondition = true;
			// Only generals and MonsterAI-grade monsters filter targets by grade. NormalMonster
			// needs exactly Normal, EliteMonster needs Elite or above, All accepts Normal through
			// Boss, and other sub values pass.
			if (entity.ClassKind == EClassKind.General || entity.MonsterGrade == TableEnum.eMonsterGrade.MonsterAI)
			{
				if (m_pPlayMainAi.m_pMainAIIndex.judgeTargetSub != 0)
				{
					switch ((eJudgeTargetGrade)m_pPlayMainAi.m_pMainAIIndex.judgeTargetSub)
					{
						case eJudgeTargetGrade.NormalMonster:
							if (m_pTarget.MonsterGrade != TableEnum.eMonsterGrade.Normal)
								bLegacyCondition = false;
							break;
						case eJudgeTargetGrade.EliteMonster:
							if (m_pTarget.MonsterGrade < TableEnum.eMonsterGrade.Elite)
								bLegacyCondition = false;
							break;

						case eJudgeTargetGrade.All:
							if (m_pTarget.MonsterGrade < TableEnum.eMonsterGrade.Normal || m_pTarget.MonsterGrade > TableEnum.eMonsterGrade.Boss)
								bLegacyCondition = false;
							break;
					}
				}
			}

			if(!bLegacyCondition)
			{
				m_pTarget = null;
				continue;
			}

			bJudgeTypeCheck = true;

			// With judgeTypeSub 1 the test passes only when the measured value is above
			// judgeTypeValue; any other sub passes only at or below it. E.g. MaxHP with sub 1 and
			// value 50 rejects a target at 50% life and accepts one at 51%. HP always passes.
			// Stamina tests this entity's own stamina, and only for generals. Unlisted judge types
			// pass.
			switch((eJudgeType)m_pPlayMainAi.m_pMainAIIndex.judgeType)
			{
				case eJudgeType.MaxHP:
					if (m_pPlayMainAi.m_pMainAIIndex.judgeTypeSub == 1)
					{
						if ((int)m_pTarget.GetCombateAblility().LifePercent <= m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					else
					{
						if ((int)m_pTarget.GetCombateAblility().LifePercent > m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					break;
				case eJudgeType.HP:
					break;
				case eJudgeType.Stamina:
					if (entity.ClassKind == EClassKind.General)
					{
						float fStaminaPercent = entity.GetCombateAblility().StaminaPercent;
						if (m_pPlayMainAi.m_pMainAIIndex.judgeTypeSub == 1)
						{
							if (fStaminaPercent <= m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
								bJudgeTypeCheck = false;
						}
						else
						{
							if (fStaminaPercent > m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
								bJudgeTypeCheck = false;
						}
					}
					break;
				case eJudgeType.Level:
					// Positive when this entity outranks the target, e.g. 30 - 25 = 5.
					int nLevelInterval = entity.Level - m_pTarget.Level;
					if (m_pPlayMainAi.m_pMainAIIndex.judgeTypeSub == 1)
					{
						if (nLevelInterval <= m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					else
					{
						if (nLevelInterval > m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					break;
				case eJudgeType.Length:
					// Full 3D distance, unlike IsTargetInRange, which ignores height.
					float fTargetlength = (entity.Position - m_pTarget.Position).magnitude;
					if (m_pPlayMainAi.m_pMainAIIndex.judgeTypeSub == 1)
					{
						if (fTargetlength <= m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					else     // 이하이면 true
					{
						if (fTargetlength > m_pPlayMainAi.m_pMainAIIndex.judgeTypeValue)
							bJudgeTypeCheck = false;
					}
					break;
			}

			if(!bJudgeTypeCheck)
			{
				m_pTarget = null;
				continue;
			}

			// 조건 맞을시
			bApplyRank = true;
			break;
		}

		if (!bApplyRank)
		{
			if (entity.AiSelfStatus == EodEntity.eAiSelfStatus.Idle)
				entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;

			// A roaming entity with no winning entry keeps roaming and skips FollowPath.
			if (state == eState.Roaming)
			{
				RoamingState();
				return false;
			}
			else
				state = eState.FollowPath;
		}
		else
		{
			// A winning entry pulls a roaming entity into Chase; any other state is left
			// unchanged.
			if (state == eState.Roaming)
				state = eState.Chase;
		}
			
		return bApplyRank;
	}

	/// <summary>
	/// Clears selectSkill first because AiFindUsableSkill keeps an existing choice. It does nothing
	/// without the m_pTarget set by Check_RankAiCondition, or when the code has no apply rows.
	/// </summary>
	public void Check_ApplyAi( int nApplyAiCode )
	{
		selectSkill = null;
		if(m_pTarget == null)
			return;

		List<GameDatascript.ApplyAI.ApplyCode> lst_pApplyCode = EodGameDatascriptManager.Get.ApplyAITable.GetDataList(nApplyAiCode);
		if (lst_pApplyCode == null)
			return;

		AiFindUsableSkill(lst_pApplyCode);
	}

	private bool IsSilenceState()
	{
		if (entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Silence_State))
			return true;
		return false;
	}

	private bool IsMainPlayer()
	{
		bool bMine = false;
		EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
		if(entity == pMyEntity)
			bMine = true;
		return bMine;
	}

	public bool m_bUseDash;	
	public float m_fUserDashTick;

	/// <summary>
	/// Rolls an evasion dash when the nearest enemy is within 4 units. Knights and archers start at
	/// 15%, wizards and priests at 35%, plus 5 when this is not the local player. Outside PvP the
	/// first pair lose 14 and the second 34, e.g. a non-PvP wizard bot gets 35 + 5 - 34 = 6%. Other
	/// classes keep 0% and never dash.
	/// </summary>
	private bool IsDashUse(bool bPvP = true)
	{
		if (m_bUseDash)
			return false;

		if (!m_bAutoSkillUse)
			return false;

		bool bUseDash = false;

		EodEntity pTarget = EodEntityManager.Get.GetNearestEnemy(entity, 0);
		if (pTarget != null)
		{
			int nPercent = 0;		// 1 ~ 100    0: 없음. 확률값
			float nLength = (pTarget.Position - entity.Position).magnitude;    // 회피 대쉬 가능거리는 고정  4Meter

			if (nLength <= 4.0f)
			{
				int nGrade = 0;			// PvP가 아닐시 확률 감소
				int nMainPlayUpGrade = 0;		//내가 플레이어가 아닐시 회피률 상승

				if(!IsMainPlayer())
					nMainPlayUpGrade = 5;

				bool bTransDashState = false;

				if (entity.ClassType == CharacterClass.Knight ||
					entity.ClassType == CharacterClass.Archer)
				{
					if (!bPvP)
						nGrade = -14;
					
					bTransDashState = true;
					nPercent = 15 + nMainPlayUpGrade + nGrade;	// 대쉬 확률
				}
				else if (entity.ClassType == CharacterClass.Wizard ||
						 entity.ClassType == CharacterClass.Priest)
				{
					if (!bPvP)
						nGrade = -34;
					nPercent = 35 + nMainPlayUpGrade + nGrade;
				}

				// Integer Random.Range(0, 100) yields 0 to 99, so nPercent works directly as a
				// percentage.
				int nUserRate = Random.Range(0, 100);
				if (nUserRate < nPercent)
				{
					bUseDash = true;
					m_bEvasionState = true;
					m_bUseDash = true;
					m_fUserDashTick = 0f;
					if (bTransDashState)
					{
						//기사 투명돌입 확률적용
						int nTransDashRate = Random.Range(0, 100);
						// Knights and archers keep the evasion flag only when a second roll is
						// below 15, i.e. on 15% of their dashes.
						if (nTransDashRate >= 15)
							m_bEvasionState = false;
					}
				}
			}
		}

		return bUseDash;
	}

	/// <summary>
	/// Generals roll the dash as PvP in guild modes and as non-PvP elsewhere. A winning roll asks
	/// the entity for a dash skill; otherwise the apply-AI codes go out in a skill search event
	/// that the entity fills in. Non-generals go straight to the search. A picked dash skill also
	/// sets the dash flag.
	/// </summary>
	private void AiFindUsableSkill(List<GameDatascript.ApplyAI.ApplyCode> lstApplyCode)
	{
		if (selectSkill != null)
			return;

		if (entity.ClassKind == EClassKind.General)
		{
			if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Guild ||
				EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
				EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattleTraining)
			{
				if(IsDashUse())
				{
					FindUsableDashSkill pDate = FindUsableDashSkill.Create();
					entity.SendEvent(pDate);
					selectSkill = pDate.usableSkill;
				}
				else
				{
					PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill pData = PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill.Create();
					pData.m_lst_ApplyAiCode = lstApplyCode;
					pData.m_bAutoSkill = m_bAutoSkillUse;
					entity.SendEvent(pData);
					selectSkill = pData.usableSkill;
					if (entity.ClassKind == EClassKind.General)
					{
						if (selectSkill != null && selectSkill.Data.skillType == TableEnum.eSkillType.DashSkill)
						{
							m_bUseDash = true;
							m_fUserDashTick = 0f;
						}
					}
				}
			}
			else
			{
				if (IsDashUse(false))
				{
					FindUsableDashSkill pDash = FindUsableDashSkill.Create();
					entity.SendEvent(pDash);
					selectSkill = pDash.usableSkill;
				}
				else
				{
					PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill pData = PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill.Create();
					pData.m_lst_ApplyAiCode = lstApplyCode;
					pData.m_bAutoSkill = m_bAutoSkillUse;
					entity.SendEvent(pData);
					selectSkill = pData.usableSkill;
					if (entity.ClassKind == EClassKind.General)
					{
						if (selectSkill != null && selectSkill.Data.skillType == TableEnum.eSkillType.DashSkill)
						{
							m_bUseDash = true;
							m_fUserDashTick = 0f;
						}
					}
				}
			}
		}
		else
		{
			PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill pData = PelveBex.EvilOfDarkness.Client.Entity.FindUsableSkill.Create();
			pData.m_lst_ApplyAiCode = lstApplyCode;
			pData.m_bAutoSkill = m_bAutoSkillUse;
			entity.SendEvent(pData);
			selectSkill = pData.usableSkill;
		}

		// Checks the pick: dash skills need only stamina; other skills need the target in range
		// and enough stamina, and a silenced entity drops the skill and idles unless ActiveState
		// is 2.
		if(selectSkill != null)
		{
			if (selectSkill.Data.skillType == TableEnum.eSkillType.DashSkill)
			{
				bool bUsable = IsUsableStamina(selectSkill);
				if (bUsable)
				{
					skillActionDuration = selectSkill.Data.skillActionTime / selectSkill.attackSpeedRatio;
				}
			}
			else
			{
				bool bInRange = IsTargetInRangeIn(m_pTarget);
				bool b = IsUsableStamina(selectSkill);
				
				if (bInRange && b)
				{
					if(IsSilenceState())
					{
						selectSkill = null;
						m_bBattleTickUse = true;
						if(entity.ActiveState != 2)
						{
							entity.Idle();
							entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
						}
					}
					else
					{
						skillActionDuration = selectSkill.Data.skillActionTime / selectSkill.attackSpeedRatio;
						// Only a committed skill starts the entry's cooldown and counts a use, so
						// m_pPlayMainAi must be set here.
						m_pPlayMainAi.InitUsedAI();
					}
				}
				else
				{
					// Out of range or short of stamina, so the entity moves toward the target
					// instead. Monsters pass their nearest teammate; other entities move only when
					// the target is beyond their basic attack range.
					selectSkill = null;

					// 몬스터 일때		// 팀전에서 주변에 몬스터가 있으면 같이 움직이게 된다
					EodEntity pTarget = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);

					if(entity.ClassKind == EClassKind.Monster)
						entity.MoveToDestination(m_pTarget.Position, pTarget);
					else
					{
						if(!IsNormalSkillRangeEnemy(m_pTarget))
							entity.MoveToDestination(m_pTarget.Position);
					}

					// With stamina available the only shortfall was range, so the battle tick is
					// freed to retry on the next decision.
					if(b)
					{
						m_bBattleTickUse = true;
					}
				}
			}
		}

	}
	
	private bool ObjectTargetCheck()
	{
		bool bOjectTarget = false;
		if (entity.OjectProvokeKey != 0)
		{
			if (!entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Provoke_State))
			{
				entity.OjectProvokeKey = 0;
			}
		}
		target = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
		
		return bOjectTarget;
	}

	/// <summary>
	/// Moves toward pTarget, or toward the nearest enemy when it is null, and returns true when a
	/// move was ordered. A positive fCHeckOverLenght blocks the move while the target is already
	/// closer, e.g. 2.0 with the enemy 1.5 away returns false. Under provocation, non-monsters move
	/// whatever their basic attack range.
	/// </summary>
	public bool MoveNearTarget(float fCHeckOverLenght = 0.0f, EodEntity pTarget = null)
	{
		bool bSet = false;
		EodEntity pCheckTarget = null;

		bool bObjectProvoke = false;
		if (pTarget == null)
		{
			if (entity.OjectProvokeKey != 0)
				bObjectProvoke = true;

			pCheckTarget = EodEntityManager.Get.GetNearestEnemy(entity, entity.OjectProvokeKey);
		}
		else
			pCheckTarget = pTarget;

		if (pCheckTarget != null)
		{
			bool bMove = true;
			if (fCHeckOverLenght > 0.0f)
			{
				float fTargetLength = (pCheckTarget.Position - entity.Position).magnitude;
				if (fTargetLength < fCHeckOverLenght)
					bMove = false;
			}

			if (bMove)
			{
				// 몬스터 일때		// 팀전에서 주변에 몬스터가 있으면 같이 움직이게 된다
				if (!bObjectProvoke)
				{
					EodEntity pTarget2 = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);

					if (entity.ClassKind == EClassKind.Monster)
						entity.MoveToDestination(pCheckTarget.Position, pTarget2);
					else
					{
						if (!IsNormalSkillRangeEnemy(pCheckTarget))
							entity.MoveToDestination(pCheckTarget.Position);
					}
				}
				else
				{
					EodEntity pTarget2 = EodEntityManager.Get.GetNearestMyTeam(entity.ForceType, entity);
					if(entity.ClassKind == EClassKind.Monster)
						entity.MoveToDestination(pCheckTarget.Position, pTarget2);
					else
						entity.MoveToDestination(pCheckTarget.Position);
				}
				bSet = true;
			}
		}
		return bSet;
	}

	public void ArroundCrashCheckMove(EodEntity eNearTarget)
	{
		List<EodEntity> pList = EodEntityManager.Get.GetTargetOutAndAllEntity(eNearTarget, entity, 10f);
		
	}

	// 지정된 타겟과 일반 스킬 사정거리에 있는지 체크
	public bool IsNormalSkillRangeEnemy(EodEntity eNearTarget)
	{
		// Uses the longest basic skill range, with 1.0 as the floor: ranges 0.8 and 2.5 give 2.5,
		// and ranges all below 1 give 1.0. Monster codes resolve as in InitAiInfo.
		bool bSet = false;

		float fMaxNormalAttackLength = 1.0f;

		int nUseSkillGeneralCode = entity.CharacterInfo.GeneralTypeCode;

		if (entity.ClassKind == EClassKind.Monster)
		{
			PelveBex.EvilOfDarkness.GameDatascript.Monster pMonsterData = EodGameDatascriptManager.Get.MonsterTable.GetData(nUseSkillGeneralCode);
			if (pMonsterData != null)
			{
				if (pMonsterData.targetTypeCode > 0)
					nUseSkillGeneralCode = pMonsterData.targetTypeCode;
			}
			else
			{
				PelveBex.EvilOfDarkness.GameDatascript.Servant pServantData = EodGameDatascriptManager.Get.ServantTable.GetData(nUseSkillGeneralCode);
				if (pServantData != null && pServantData.targetTypeCode > 0)
					nUseSkillGeneralCode = pServantData.targetTypeCode;
			}
		}

		List<PelveBex.EvilOfDarkness.GameDatascript.Skill> pNormalSkillData = EodGameDatascriptManager.Get.SkillTable.GetBasicSkills(nUseSkillGeneralCode);
		foreach (PelveBex.EvilOfDarkness.GameDatascript.Skill pData in pNormalSkillData)
		{
			// 기본스킬 범위중 제일 긴 사정거리를 찾는다
			if(pData.range > fMaxNormalAttackLength)
			{
				fMaxNormalAttackLength = pData.range;
			}
		}

		// Plain 3D distance with no allowance for target size, unlike IsTargetInRangeIn.
		float fLength = (eNearTarget.Position - entity.Position).magnitude;
		if (fLength <= fMaxNormalAttackLength)
			bSet = true;
				
		return bSet;
	}

	#endregion

	public void StopState()
	{
		state = eState.Stop;
	}

	/// <summary>
	/// Passing true turns auto mode on for good; without auto mode the state drops to None rather
	/// than Chase.
	/// </summary>
	public void SetChase( bool bAutoModeSet = false )
	{
		if (bAutoModeSet)
			m_bAutomode = true;
		if (m_bAutomode)
		{
			state = EodEntityBaseAIComponent.eState.Chase;
		}
		else
		{
			state = eState.None;
		}
	}

	private IEnumerator Stop()
	{
		while (state == eState.Stop)
		{
			yield return null;
		}
	}

	public enum eState
	{
		None,
		Stop,
		Rest,
		FollowPath,
		FollowLeader,
		Chase,
		Roaming,
		Go,
		Fear,
		Confuse,
		Disappear,
		ReviveReady,
		// names callers use for the members above
		NONE = None,
	}

	protected void StartFSM()
	{
		StartCoroutine(FSM());
	}
	/// <summary>
	/// Each pass starts the coroutine whose method name matches the current state name and waits
	/// for it to finish before reading the state again. A state coroutine must therefore return
	/// before a state change takes effect; Stop, for example, loops until the state leaves Stop.
	/// </summary>
	private IEnumerator FSM()
	{
		while(true)
		{
			yield return StartCoroutine(state.ToString());
		}
	}

	/// <summary>
	/// Tests the shared target field against selectSkill and is false unless both are set.
	/// </summary>
	protected bool IsTargetInRange()
	{
		Vector3 dummy = Vector3.zero;
		return IsTargetInRange(out dummy);
	}
	protected bool IsTargetInRange(out Vector3 direction)
	{
		direction = Vector3.zero;
	
		if (selectSkill == null)	return false;

		if (target == null)	return false;

		Vector3 dir = target.Position - entity.Position;
		dir.y = 0;
		float length = dir.magnitude;
		direction = dir.normalized;
		// Horizontal distance is compared with skill range plus target size; range 3 and size 0.5
		// accept a distance of 3.4.
		if (length > selectSkill.Data.range + target.Size )
		{
			return false;
		}		
		return true;
	}

	// 사전에 정의된 타겟이 아닌 체크대상으로 사정거리 범위내에 있는지 체크
	protected bool IsTargetInRangeIn( EodEntity pTarget )
	{
		Vector3 dummy = Vector3.zero;
		return IsTargetInRangeIn(out dummy, pTarget);
	}
	protected bool IsTargetInRangeIn(out Vector3 direction, EodEntity pTarget)
	{
		direction = Vector3.zero;

		if (selectSkill == null) return false;

		if (pTarget == null) return false;

		Vector3 dir = pTarget.Position - entity.Position;
		dir.y = 0;
		float length = dir.magnitude;
		direction = dir.normalized;
		if (length > selectSkill.Data.range + pTarget.Size)
		{
			return false;
		}
		return true;
	}

	protected virtual void OnDie()
	{
		// Stops every coroutine on this component, the FSM loop included.
		StopAllCoroutines();
	}

	protected void GuildPlayerDie()
	{
		// Marks the death in the guild battle UI by team and guild slot, for generals only.
		if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattle ||
			EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.GuildBattleTraining)
		{
			EodUIGuildBattle pGuildBattleUI = EodUIManager.Get.GenerateUIUnit("GuildBattle", null) as EodUIGuildBattle;
			if (pGuildBattleUI != null && entity.ClassKind == EClassKind.General)
			{
				switch (entity.ForceType)
				{
					case EodEntity.eForce.Blue:
						pGuildBattleUI.SetBlueTeamDie(entity.GuildSlotIndex);
						break;
					case EodEntity.eForce.Red:
						pGuildBattleUI.SetRedTeamDie(entity.GuildSlotIndex);
						break;
				}
			}
		}
	}

	protected virtual void OnUseAI(UseAI entityEvent)
	{
		m_bAutomode = entityEvent.flag;
	}
	protected void FindUsableSkill()
	{
		if (selectSkill != null)
			return;

		GetUsableSkill eventObj = GetUsableSkill.Create();
		entity.SendEvent(eventObj);
		selectSkill = eventObj.usableSkill;

		if (selectSkill != null)
			skillActionDuration = selectSkill.Data.skillActionTime / selectSkill.attackSpeedRatio;
	}

	/// <summary>
	/// selectSkill must be set. Combo skills send only the stamina cost; other skills also send the
	/// evasion flag, owner and skill code. Clearing the flag and the selection lets the next search
	/// choose afresh.
	/// </summary>
	protected void DoAttackBySkill(bool bOwner = false)
	{
		if (selectSkill.Data.isCombo)
		{
			DoBaseAttack attackData = DoBaseAttack.Create();
			attackData.m_UseStamina = selectSkill.m_fUseStamins;
			entity.SendEvent(attackData);
		}
		else
		{
			DoAttack attackData = DoAttack.Create();
			attackData.m_UseStamina = selectSkill.m_fUseStamins;
			attackData.m_bEvasionState = m_bEvasionState;
			attackData.Owner = bOwner;
			attackData.SkillCode = selectSkill.Data.generalTypeCode;

			entity.SendEvent(attackData);
		}

		m_bEvasionState = false;
		selectSkill = null;
	}

	/// <summary>
	/// Returns whether this entity can pay the stamina cost and stores the cost on pCheckSkill for
	/// DoAttackBySkill. The upgrade level and cost are looked up from selectSkill. Normal and
	/// monster skills use level 1; other skills use the character's skill upgrade level and fail
	/// when no skill info exists.
	/// </summary>
	protected bool IsUsableStamina(Skill pCheckSkill)
	{
		PelveBex.EvilOfDarkness.Data.SkillInfo pSkillInfo = null;
		int nUpgradeLv = 1;

		if (selectSkill.Data.skillType == TableEnum.eSkillType.NormalSkill || entity.ClassKind == EClassKind.Monster)
		{
			nUpgradeLv = 1;
		}
		else
		{
			pSkillInfo = null;

			pSkillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(entity.CharacterInfo, selectSkill.Data.generalTypeCode);

			if(pSkillInfo == null)
				return false;
			nUpgradeLv = (int)pSkillInfo.SkillUpgradeLv;
		}
		GameDatascript.SkillLevelUseData.LevelData useData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(selectSkill.Data.generalTypeCode, nUpgradeLv);
		if (!entity.GetCombateAblility().IsUseAbleStaminaCheck(useData.useStamina))
			return false;
		pCheckSkill.m_fUseStamins = useData.useStamina;
		
		return true;
	}

	/// <summary>
	/// Accumulates time scaled by TimeCtrlSpeed only while the flag is down, e.g. an interval of
	/// 1.0 at speed 0.5 takes 2 real seconds. Subtracting instead of zeroing carries any overshoot
	/// into the next interval.
	/// </summary>
	public void UpdateBattleTick()
	{
		if (!m_bBattleTickUse)
		{
			m_fBattleTick += Time.deltaTime * entity.GetCombateAblility().TimeCtrlSpeed; // 슬로우시 AI 속도 저하
			if (m_fBattleTick >= m_fBattleTime)
			{
				m_fBattleTick -= m_fBattleTime;
				m_bBattleTickUse = true;
			}
		}
	}
	
	/// <summary>
	/// Returns the flag and lowers it, so at most one caller per interval sees true.
	/// </summary>
	public bool IsBattleTick()
	{
		bool bUse = m_bBattleTickUse;
		if(m_bBattleTickUse)
			m_bBattleTickUse = false;
		return bUse;
	}

	/// <summary>
	/// rate is a percentage: 30 passes 30 of the 100 possible rolls, 0 never passes, and 100 or
	/// more always passes.
	/// </summary>
	public bool IsAiRate()
	{
		bool bApply = false;
		int nRate = UnityEngine.Random.Range(0,100);
		int nMaxAiRate = m_pPlayMainAi.m_pMainAIIndex.rate;
		if(nRate < nMaxAiRate )
			bApply = true;
		return bApply;
	}

	public bool m_bCheck_1;
	public bool m_bCheck_2;
	public bool m_bCheck_3;

	public void Update()
	{
	}

	public float m_fBaseMoveRange = 2f;

	private Vector3 m_vLastMovePosition = Vector3.zero;

	private bool bJudgeTypeCheck = true;


	/// <summary>
	/// Once the Fear_State option is gone the fear key is cleared and the entity returns to Chase.
	/// While m_fFearDuration is positive this returns without re-aiming; otherwise it sets a new
	/// 0.2 to 0.5 duration and walks horizontally straight away from the feared entity.
	/// </summary>
	public void FearState()
	{
		if (entity.ObjectFearKey != 0)
		{
			if (!entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Fear_State))
			{
				// FearState 체크
				m_fFearDuration = 0f;
				entity.ObjectFearKey = 0;
				entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			}
		}

		if (entity.ObjectFearKey == 0)
		{
			m_fFearDuration = 0f;
			state = eState.Chase;
			entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			return;
		}
		if (m_fFearDuration > 0f)
			return;

		m_fFearDuration = Random.Range(0.2f, 0.5f);
		target = EodEntityManager.Get.GetNearestEnemy(entity, entity.ObjectFearKey);
		if (target == null || target.IsDead)
		{
			entity.Idle();
			entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			return;
		}

		Vector3 fearDirection = entity.Position - target.Position;
		fearDirection.y = 0;
		fearDirection.Normalize();

		entity.Direction = fearDirection;
		entity.Move();
	}

	/// <summary>
	/// Once the Confuse_State option is gone the entity returns to Chase. Otherwise every 0.5 to 1
	/// seconds it idles with a 30% chance (rand &gt;= 0.7) or walks in a random horizontal
	/// direction.
	/// </summary>
	public void ConfuseSate()
	{
		if (!entity.GetCombateAblility().IsEnumOptionEquip(EOptionBase.Confuse_State))
		{
			// Confuse 체크
			m_fConfuseDuration = 0f;
			state = eState.Chase;
			entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
			return;
		}

		if (m_fConfuseDuration > 0f)
		{
			m_fConfuseDuration -= Time.deltaTime;
			return;
		}

		m_fConfuseDuration = Random.Range(0.5f, 1f);
		float rand = Random.Range(0f, 1f);
		bool stop = rand >= 0.7f;
		if (stop)
		{
			entity.Idle();
			entity.AiSelfStatus = EodEntity.eAiSelfStatus.Move;
		}
		else
		{
			Vector3 fearDirection = Random.onUnitSphere;
			fearDirection.y = 0;
			fearDirection.Normalize();

			entity.Direction = fearDirection;
			entity.Move();
		}
	}

	/// <summary>
	/// Same timing and 30% pause as ConfuseSate, but it never changes the state or the self status.
	/// </summary>
	public void RoamingState()
	{
		if (m_fRoamingDuration > 0f)
		{
			m_fRoamingDuration -= Time.deltaTime;
			return;
		}
		m_fRoamingDuration = Random.Range(0.5f, 1f);
		float rand = Random.Range(0f, 1f);
		bool stop = rand >= 0.7f;
		if (stop)
		{
			entity.Idle();
		}
		else
		{
			Vector3 fearDirection = Random.onUnitSphere;
			fearDirection.y = 0;
			fearDirection.Normalize();

			entity.Direction = fearDirection;
			entity.Move();
		}
	}
}
