/*
 * Tracks the guardian stones equipped on one entity and decides, per hit or event, whether each
 * stone's base or sub ability fires. AddGuardianStone builds a stone entity, stores it by kind and
 * then runs the base and sub setup that fill the per-kind counters and limits kept here.
 * IsInvokeAbility applies per-kind gates such as health, stamina, target grade and level, then
 * rolls a per-mille chance, and returns the stone's level value through its out parameter. Update
 * ticks every stone and sways the aura effect made by CreateMagerGuardianStone. ClearDataAll
 * releases effects and empties both the stone table and the bombbit list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
	[System.Serializable]
	public class CGuardianStoneMng
	{
		/// <summary>
		/// Exposed as UseSpecialAbility, but no method here reads it, so setting it changes nothing
		/// inside this class.
		/// </summary>
		private bool m_bUseSpecialAbility = true;
		public bool UseSpecialAbility
		{
			get { return m_bUseSpecialAbility; }
			set { m_bUseSpecialAbility = value; }
		}
		
		/// <summary>
		/// Owner entity, assigned in AddGuardianStone. InitSubGuardianStone and the update and
		/// invoke paths need it, so a stone must be added before those run.
		/// </summary>
		private EodEntity m_pMyEntity;
		public EodEntity MyEntity {
			get { return m_pMyEntity; }
		}
		/// <summary>
		/// The target from the most recent IsInvokeAbility call that passed the equip check. The
		/// Judge and Control grade gates read it.
		/// </summary>
		private EodEntity m_pTargetEntity;
		public EodEntity TargetEntity{
			get { return m_pTargetEntity; }
		}
		
		/// <summary>
		/// Set once CreateMagerGuardianStone has placed the aura effect. Update_GuardianStoneUI
		/// does nothing until then, because m_UIEffect and m_trUI are unset before that.
		/// </summary>
		private bool m_bCreatedUI = false;
		private Transform m_trUI;
		private EodEffect m_UIEffect;
		private bool m_bGuardianStoneUIRightMove = true;
		/// <summary>
		/// Half-width of the idle sway along the entity's right axis. At 0.8 units per second, one
		/// full sweep from -0.3 to 0.3 takes 0.75 seconds.
		/// </summary>
		private float m_fUIMoveCheckLength = 0.3f;
		/// <summary>
		/// Current signed sway offset. While the entity is not idle the offset is kept, so the aura
		/// holds its position instead of snapping back to the centre.
		/// </summary>
		private float m_fUIMove;
		private float m_fUIMoveSpeed = 0.8f;
		/// <summary>
		/// Shield amount. The Shield setter releases the shield effect once this reaches zero or
		/// below.
		/// </summary>
		private float m_fShield;
		private int m_nComboCount;
		private float m_fComboPer5Time;
		private int m_nAttackCount;
		/// <summary>
		/// Cap for AttackCount. It is set only by Swift base setup and stays 0 otherwise, which
		/// pins AttackCount at 0 or lower.
		/// </summary>
		private int m_nMaxAttackCount;
		private int m_nCriticalCount;
		/// <summary>
		/// Cap for CriticalCount. It is set by Mirror or Swift sub setup.
		/// </summary>
		private int m_nMaxCriticalCount;
		private EodEffect m_pEffect;
		private float m_fSilenceDuration;
		private PelveBex.EvilOfDarkness.GameDatascript.BombbitTable m_pBumbbitTable;
		private int m_nMaxBumbitCount;
		private bool m_bUsableGraceState = false;
		private bool m_bUsableResurrectState = false;
		private bool m_bUseSkill = false;
		/// <summary>
		/// Counts consecutive skill uses through IsUsedSkill. It is compared against the yang stack
		/// limit in IsInvokeAbility.
		/// </summary>
		private int m_nYangStack = 0;
		
		/// <summary>
		/// Maps each equipped stone, keyed by its kind cast to int, to its entity. It holds one
		/// stone per kind, and a later add of the same kind replaces the earlier one.
		/// </summary>
		public Dictionary<int, CGuardianStroneEntity> dic_GuardinalStone = new Dictionary<int, CGuardianStroneEntity>();
		
		/// <summary>
		/// Bombbit entities currently alive. AddBombbitEntity caps the count at m_nMaxBumbitCount.
		/// </summary>
		List<EodBombbitEntity> m_lstBombbitEntity = new List<EodBombbitEntity>();
		
		
		public int Combo
		{
			get { return m_nComboCount; }
			set { m_nComboCount = value; }
		}
		
		public float GetComboPer5Time
		{
			get { 
				// Divides the combo count by the Pain stone's param1 and truncates the result. For
				// example, a combo of 17 with param1 5 gives 3.4, which is returned as 3.
				int nSetTime = (int)(m_nComboCount / m_fComboPer5Time);
				return nSetTime;
			}
			set { m_fComboPer5Time = value; }
		}

		public float Shield
		{
			get { return m_fShield; }
			// Assigning zero or less with an active shield effect releases that effect. In
			// party-transcendence or occupation mode it also tells the network to remove the
			// effect for this entity's key.
			set
			{
                m_fShield = value;
                if (m_fShield <= 0f && m_pEffect != null)
                {
                    EodEffectManager.Get.Release(m_pEffect);
                    m_pEffect = null;
                    if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                    {
                        EodPartyClientManager.Get.SendRemoveNetEffect(m_pMyEntity._EntityKey);
                    }
                    else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
                    {
                        EodOccupationManager.Get.SendRemoveNetEffect(m_pMyEntity._EntityKey);
                    }
                }
			}
		}
		
		public EodEffect ShieldEffect
		{
			get { return m_pEffect; }
			set {m_pEffect = value; }
		}
		
		public int AttackCount
		{
			get { return m_nAttackCount; }
			set {
				m_nAttackCount = value;
				// Clamps only from above, so values above m_nMaxAttackCount become the cap while
				// negative values pass through unchanged.
				m_nAttackCount = (m_nAttackCount > m_nMaxAttackCount) ? m_nMaxAttackCount : m_nAttackCount;
			}
		}
		
		public int CriticalCount
		{
			get { return m_nCriticalCount; }
			set { 
				m_nCriticalCount = value;
				m_nCriticalCount = (m_nCriticalCount > m_nMaxCriticalCount) ? m_nMaxCriticalCount : m_nCriticalCount;
			}
		}
		
		public float SilenceTime
		{
			get { return m_fSilenceDuration; }
		}
		
		public PelveBex.EvilOfDarkness.GameDatascript.BombbitTable BumbbitTable
		{
			get { return m_pBumbbitTable; }
		}
		
		public int BombbitMaxCount
		{
			get { return m_nMaxBumbitCount; }
		}
		
		public int BombbitSize
		{
			get { return m_lstBombbitEntity.Count; }
		}
		
		public bool IsUsableGraceState
		{
			get { return m_bUsableGraceState; }
            set { m_bUsableGraceState = value; }
		}
		
		public bool IsUsableResurrectState
		{
			get { return m_bUsableResurrectState; }
            set { m_bUsableResurrectState = value; }
		}
		
		/// <summary>
		/// Setting true adds one to the yang stack and setting false resets it to 0. Either way,
		/// the flag keeps the assigned value.
		/// </summary>
		public bool IsUsedSkill {
            get { return m_bUseSkill; }
            set {
                m_bUseSkill = value;
                if (m_bUseSkill)
                {
                    m_nYangStack++;
                }
                else
                {
                    m_nYangStack = 0;
                }
            }
		}
		
		/// <summary>
		/// Sets the skill flag without touching the stack. IsInvokeAbility uses this once the stack
		/// has hit its limit, so the count stops growing.
		/// </summary>
		public bool SetLimiteYangStack {
			set { m_bUseSkill = value; }
		}
		
		public int YangStack {
			get { return m_nYangStack; }
		}
		
		public void ClearDataAll()
		{
			CelarEffect();
			ClearBombit();
		}
		
		public void CelarEffect()
		{
			if (m_UIEffect != null){
				EodEffectManager.Get.Release(m_UIEffect);
				m_UIEffect = null;
			}
			
			if (m_pEffect != null){
				EodEffectManager.Get.Release(m_pEffect);
				m_pEffect = null;
			}
		}
		
		public void ClearBombit()
		{
			// Clears the equipped-stone table as well as the bombbits. After this call
			// IsEquipStone is false for every kind until stones are added again.
			if (dic_GuardinalStone != null){
				dic_GuardinalStone.Clear();
			}
				
			// Releases each bombbit's effect and collects the entities first, then removes them in
			// a second loop. Removing during the first foreach would invalidate the enumerator.
			List<EodBombbitEntity> _DelEntity = new List<EodBombbitEntity>();
			foreach(EodBombbitEntity pEntity in m_lstBombbitEntity)
			{
				EodEffect pEffect = pEntity.transform.GetComponent<EodEffect>();
				if (pEffect != null){
					EodEffectManager.Get.Release(pEffect);
				}
				
				_DelEntity.Add(pEntity);
			}
				
			foreach(EodBombbitEntity pEntity in _DelEntity)
			{
				RemoveBombbitEntity(pEntity);
			}
		}
		
		public void AddBombbitEntity(EodBombbitEntity pEntity)
		{
			// Extra bombbits past the cap are dropped silently. The cap is 0 until Assist setup
			// runs, so no bombbit is tracked before then.
			if (m_lstBombbitEntity.Count >= m_nMaxBumbitCount){
				return;
			}
			m_lstBombbitEntity.Add(pEntity);
		}
		
		public void RemoveBombbitEntity(EodBombbitEntity pEntity)
		{
			EodBombbitEntity pReleaseEntity = null;
			
			if (m_lstBombbitEntity == null) {
				return;
			}
			
			// Removes the first entry that is the same reference. The break is required because
			// List.Remove inside foreach invalidates the enumerator on the next step.
			foreach(EodBombbitEntity bombbitEntity in m_lstBombbitEntity)
			{
				if (bombbitEntity == pEntity)
				{
					pReleaseEntity = bombbitEntity;
					m_lstBombbitEntity.Remove(bombbitEntity);
					pReleaseEntity = null;
					break;
				}
			}
		}
		
		public void CreateMagerGuardianStone(string strEffect)
		{
			EodEntityModelComponent pEntityModel = m_pMyEntity.GetComponent<EodEntityModelComponent>();
			if (pEntityModel == null || pEntityModel.GuardianStoneOffset == null) {
				//type_yang 오라 이펙트 오프셋이 없다면 그냥 리턴
				return;
			}
			// The offset transform becomes the anchor for the aura. Any aura from an earlier call
			// is released before a new one is activated, so at most one exists at a time.
			m_trUI = m_pMyEntity.GetComponent<EodEntityModelComponent>().GuardianStoneOffset;
			
			if (m_UIEffect != null){
				EodEffectManager.Get.Release(m_UIEffect);
				m_UIEffect = null;
			}
			m_UIEffect = EodEffectManager.Get.ActivateEffect(strEffect, m_pMyEntity, m_trUI, 0.0f);
			m_UIEffect.transform.localPosition = Vector3.zero;
			m_UIEffect.transform.position = m_trUI.position;
			m_bCreatedUI = true;
		}
		
		
		public void InitGuardianStone(CGuardianStroneEntity pEnity, PelveBex.EvilOfDarkness.GameDatascript.GuardianStone pTable, int nLevel)
		{
			// Per-kind base setup. It sets the counters and limits that IsInvokeAbility and the
			// properties read later, and kinds with no case here need no base state.
			switch((eGuardianStone)pTable.guardianStoneKind)
			{
				case eGuardianStone.Suspend:
					pEnity.BaseAbilityUse = true;
				break;
				case eGuardianStone.Pain:
					// Pain keeps param1 as the divisor for GetComboPer5Time and, when the combo UI
					// exists, hands param3 to it as the combo duration.
					m_fComboPer5Time = pTable.param1;
					
					EodUIComboHit pComboHitUI = EodUIManager.Get.GetUIUnit("ComboHit") as EodUIComboHit;
					if (pComboHitUI != null)
					{
						pComboHitUI.ComboDuration = pTable.param3;
					}
					else
					{
					}
				break;
				case eGuardianStone.Invincible:
				break;
				case eGuardianStone.Mirror:
				break;
				case eGuardianStone.Swift:
					m_nMaxAttackCount = (int)pTable.param1;
				break;
				case eGuardianStone.Poison:
				break;
				case eGuardianStone.Tenacity:
				break;
				case eGuardianStone.Sacred:
					// param1 is truncated to int before it is stored, so 2.5 becomes a silence of
					// 2.
					m_fSilenceDuration = (int)pTable.param1;
				break;
				case eGuardianStone.Assist:
					m_pBumbbitTable = EodGameDatascriptManager.Get.BombbitTable;
					// Assist fixes the bombbit cap from param3, which is truncated to int.
					m_nMaxBumbitCount = (int)pTable.param3;
				break;
				case eGuardianStone.Grace:
					m_bUsableGraceState = true;
				break;
				case eGuardianStone.Resurrect:
					m_bUsableResurrectState = true;
				break;
				case eGuardianStone.yang:
					m_bUseSkill = false;
					m_nYangStack = 0;
				break;
				case eGuardianStone.Judge:
				break;
				case eGuardianStone.Protect:
					pEnity.SubInvoikTick = pTable.param3;
				break;
				case eGuardianStone.Control:
					pEnity.BaseAbilityUse = true;
				break;
			}
		}
		
		public void InitSubGuardianStone(CGuardianStroneEntity pEnity, PelveBex.EvilOfDarkness.GameDatascript.GuardianStone pTable, int nLevel)
		{
			// Below the table's sub-ability level, the sub ability is marked unusable and no sub
			// setup runs.
			if (nLevel < pTable.preconditionAbilityLevel) {
				//추가 어빌리티 사용불가능 레벨
				pEnity.SubAbilityUse = false;
				return;
			}
			pEnity.SubAbilityUse = true;
			
			switch((eGuardianStone)pTable.guardianStoneKind)
			{
				case eGuardianStone.Suspend:
				break;
				case eGuardianStone.Pain:
				if (nLevel >= pTable.preconditionAbilityLevel)
				{
					if(m_pMyEntity != null)
					{
						// Pain's sub ability registers an option on the owner's combat ability,
						// using preconditionAbility as the value. That is why m_pMyEntity must
						// already be set.
						m_pMyEntity.GetCombateAblility().GetOptMngSum.SetEctOption(pTable, EOptionBase.GuardianStone_DvFrcPercent,
						                                                           pTable.preconditionAbility, 0f, false);
					}
				}
				break;
				case eGuardianStone.Invincible:
					pEnity.SubInvoikTick = pTable.param3;
				break;
				// Mirror falls through into Swift, so both kinds set the critical-count cap from
				// param2.
				case eGuardianStone.Mirror:
				case eGuardianStone.Swift:
					m_nMaxCriticalCount = (int)pTable.param2;
				break;
				case eGuardianStone.Poison:
				break;
				case eGuardianStone.Tenacity:
				break;
				case eGuardianStone.Sacred:
				break;
				case eGuardianStone.Assist:
				break;
				case eGuardianStone.Grace:
				break;
				case eGuardianStone.Resurrect:
				break;
				case eGuardianStone.yang:
				break;
				case eGuardianStone.Judge:
				break;
				case eGuardianStone.Protect:
				break;
				case eGuardianStone.Control:
				break;
			}
		}
		
		public void AddGuardianStone(PelveBex.EvilOfDarkness.GameDatascript.GuardianStone pTable, int nLevel, EodEntity pMyEntity)
		{
			CGuardianStroneEntity pEntity = new CGuardianStroneEntity();
			// The owner is stored before base and sub setup, because sub setup for Pain reads it.
			pEntity.InitGuardianStoneEntity(this, pTable, nLevel, pMyEntity);
			m_pMyEntity = pMyEntity;
			
			// The stone is stored before setup, so a stone added twice with the same kind replaces
			// the earlier entry and its setup runs again.
			dic_GuardinalStone[pTable.guardianStoneKind] = pEntity;
			InitGuardianStone(pEntity, pTable, nLevel);
			InitSubGuardianStone(pEntity, pTable, nLevel);
			
		}
		
		/// <summary>
		/// Returns true only when the stone is equipped, its gates pass and the chance roll
		/// succeeds. On success, fValue is the stone's per-level base or sub value; otherwise it
		/// stays 0. bBaseAbilityInvoke picks which ability is tested.
		/// </summary>
		public bool IsInvokeAbility(eGuardianStone checkGuardianStone,bool bBaseAbilityInvoke,  out float fValue, EodEntity pTargetEntity)
		{		
			fValue = 0f;
			bool _IsInvoke = false;
			
			if (IsEquipStone(checkGuardianStone) == false) return false;
			
			// The target is recorded even if a later gate fails.
			m_pTargetEntity = pTargetEntity;
			
			if (bBaseAbilityInvoke)
			{
				switch (checkGuardianStone)
				{
					case eGuardianStone.Swift:
					break;
					case eGuardianStone.Grace:
					if (m_bUsableGraceState == false) return false;
					break;
					case eGuardianStone.Resurrect:
					if (m_bUsableResurrectState == false) return false;
					break;
					case eGuardianStone.yang:
                    {
					float param2 = dic_GuardinalStone[(int)checkGuardianStone].GetTable.param2;
					float lv = dic_GuardinalStone[(int)checkGuardianStone].Level;
					// The stamina threshold is param1 plus param2 × level, with the level term
					// reset to 0 when it falls below -100. For example, param1 50, param2 -2 and
					// level 10 give a need of 30% stamina.
					float fEctValue = param2 * (lv);
					
					if (fEctValue < -100){
						fEctValue = 0f;
					}
					
					float checkStamina = dic_GuardinalStone[(int)checkGuardianStone].GetTable.param1 + fEctValue;
					
					float fNowValue = m_pMyEntity.GetCombateAblility().StaminaPercent;
					if (fNowValue < checkStamina) return false;
					
					int _Yangstack = YangStack;
					// The stack limit grows by param5 every three levels. With level 10, param4 2
					// and param5 1, the limit is 2 + 3×1 = 5. Reaching it freezes the stack;
					// otherwise the stack grows by one. Neither outcome blocks the roll.
					int nAddStack = (int)(lv / 3f);
					int checkValue = (int)dic_GuardinalStone[(int)checkGuardianStone].GetTable.param4 + (nAddStack * (int)dic_GuardinalStone[(int)checkGuardianStone].GetTable.param5);
					if (_Yangstack >= checkValue)
					{
						SetLimiteYangStack = true;
					}
					else
					{
						IsUsedSkill = true;
					}
					}
					break;
					case eGuardianStone.Suspend:
					break;
					case eGuardianStone.Invincible:
					break;
					case eGuardianStone.Mirror:
					break;
					case eGuardianStone.Pain:
					break;
					
					case eGuardianStone.Assist:
					break;
					case eGuardianStone.Protect:
					float checkHPPercnet = m_pMyEntity.GetCombateAblility().LifePercent;
					// Protect's base ability fires only while health is strictly above param1
					// percent.
					if ((checkHPPercnet <= dic_GuardinalStone[(int)checkGuardianStone].GetTable.param1)) return false;
					break;
					case eGuardianStone.Judge:
					// Only targets graded from Elite up to, but not including, Servant qualify;
					// the target must be non-null here.
					if ((int)m_pTargetEntity.eGrade < (int)TableEnum.eMonsterGrade.Elite || (int)m_pTargetEntity.eGrade >= (int)TableEnum.eMonsterGrade.Servant) return false;
					break;
				}

				if (IsSuccessRate(dic_GuardinalStone[(int)checkGuardianStone], true) == true)
				{
					fValue = dic_GuardinalStone[(int)checkGuardianStone].LevelPerBaseAbility;
					_IsInvoke = true;
					
					// A successful Swift base roll adds one to the clamped attack count and resets
					// the stone's base tick.
					if (checkGuardianStone == eGuardianStone.Swift)
					{
						int nNextAttackCount = AttackCount + 1;
						AttackCount = nNextAttackCount;
						dic_GuardinalStone[(int)checkGuardianStone].BaseInvokeTick = 0f;
					}
				}
				
			}
			else
			{
				switch (checkGuardianStone)
				{
					case eGuardianStone.Invincible:
					float checkHPPercnet = m_pMyEntity.GetCombateAblility().LifePercent;
					// Invincible's sub ability fires only at or below param2 percent health.
					if (checkHPPercnet > dic_GuardinalStone[(int)checkGuardianStone].GetTable.param2) return false;
					break;
					case eGuardianStone.Mirror:
					break;
					case eGuardianStone.Swift:
					// The Swift critical count and tick reset happen here, before the level check
					// and the roll, so they apply even when the sub ability then fails.
					int nNextCriticalCount = CriticalCount + 1;
					CriticalCount = nNextCriticalCount;
					dic_GuardinalStone[(int)checkGuardianStone].SubInvoikTick = 0f;
					break;
					case eGuardianStone.Grace:
					break;
					case eGuardianStone.Sacred:
					break;
					case eGuardianStone.Tenacity:
					dic_GuardinalStone[(int)checkGuardianStone].SubInvoikTick = 0f;
					break;
					case eGuardianStone.Poison:
					break;
					case eGuardianStone.Judge:
					if ((int)m_pTargetEntity.eGrade < (int)TableEnum.eMonsterGrade.Elite || (int)m_pTargetEntity.eGrade >= (int)TableEnum.eMonsterGrade.Servant) return false;
					break;
					case eGuardianStone.Control:
					if ((int)m_pTargetEntity.eGrade < (int)TableEnum.eMonsterGrade.Elite || (int)m_pTargetEntity.eGrade >= (int)TableEnum.eMonsterGrade.Servant) return false;
					break;
					case eGuardianStone.Protect:
					break;
				}

				// The sub ability needs the stone's level to reach the table's precondition level,
				// the same gate InitSubGuardianStone uses.
				if (dic_GuardinalStone[(int)checkGuardianStone].Level < dic_GuardinalStone[(int)checkGuardianStone].GetTable.preconditionAbilityLevel) return false;
				
				
				if (IsSuccessRate(dic_GuardinalStone[(int)checkGuardianStone], false) == true)
				{
					fValue = dic_GuardinalStone[(int)checkGuardianStone].LevelPerSubAbility;
					_IsInvoke = true;
				}
			}
			
			return _IsInvoke;
		}
		
		public bool IsEquipStone(eGuardianStone checkGuardianStone)
		{
			bool bEquip = false;
			
			if (!dic_GuardinalStone.ContainsKey((int)checkGuardianStone)) return false;
			
			bEquip = true;
			
			return bEquip;
		}
		
		public int GetGuardianStoneLevel(eGuardianStone checkGuardianStone)
		{
			int nLevel = 0;
			
			if (!dic_GuardinalStone.ContainsKey((int)checkGuardianStone)) return nLevel;
			
			nLevel = dic_GuardinalStone[(int)checkGuardianStone].Level;
			
			return nLevel;
		}
		
		private bool IsSuccessRate(CGuardianStroneEntity pEntity, bool bBase)
		{	
			bool _IsInvoke = false;
			float fSuccessInvoeRate = 0f;
			
			if (bBase)
			{
				// Table rates are percentages, and multiplying by 10 turns them into per-mille.
				// For example, base 5 plus 0.5 per level at level 10 gives (5+5)×10 = 100, a 10%
				// chance.
				fSuccessInvoeRate = (pEntity.GetTable.baseAbilityInvokeRate + (pEntity.GetTable.levelPerBaseInvokeRate * pEntity.Level)) * 10f;
			}
			else
			{
				fSuccessInvoeRate = pEntity.GetTable.preconditionAbilityInvokeRate * 10f;
			}
			
			// Caps the rate at 1000, a certain success. A rate of exactly 0 is also treated as
			// certain success rather than as never.
			fSuccessInvoeRate = (fSuccessInvoeRate > 1000) ? 1000 : fSuccessInvoeRate;
			
			if (fSuccessInvoeRate == 0f) return true;
			
			int nInvokeRate = (int)fSuccessInvoeRate;
			int checkRate = 0;
			// Random.Range with int arguments excludes the upper bound, so checkRate runs from 1
			// to 1000. A rate of 100 then passes on 100 of the 1000 values.
			checkRate = UnityEngine.Random.Range(0,1000) + 1;
			if (checkRate <= nInvokeRate)
			{
				_IsInvoke = true;
			}
			
			return _IsInvoke;
		}
		
		public void Update()
		{
			// Everything is paused while the last-monster camera is playing: stone ticks and the
			// aura sway both stop.
			if (EodCamera.Get.LastMonsterCameraPlaying == true) return;
			
			foreach(CGuardianStroneEntity pEntity in dic_GuardinalStone.Values)
			{
				pEntity.Update();
			}

			if (dic_GuardinalStone.Count > 0)
			{
				Update_GuardianStoneUI();
			}
		}
		
		private void Update_GuardianStoneUI()
		{
			if (m_bCreatedUI == false)
			{
				return;
			}
			
			if (m_pMyEntity == null || m_pMyEntity.IsDead) return;
				
			Vector3 vcDir;
			vcDir = Vector3.zero;
			Vector3 vcRight = m_pMyEntity.transform.right;
			vcRight.Normalize();
			
			// Away from idle, the aura keeps its last offset from the anchor and the sway does not
			// advance.
			if (m_pMyEntity.ActiveState != (int)EodEntity.eState.Idle)
			{
				vcDir = vcRight * m_fUIMove;
				m_UIEffect.transform.position = m_trUI.position + vcDir;
				return;
			}
			
			// Ping-pongs the offset between the negative and positive half-width, clamping at each
			// end and reversing direction there.
			if (m_bGuardianStoneUIRightMove)
			{
				m_fUIMove += (Time.deltaTime * m_fUIMoveSpeed);
				if (m_fUIMove >= m_fUIMoveCheckLength)
				{
					m_fUIMove = m_fUIMoveCheckLength;
					m_bGuardianStoneUIRightMove = false;
				}
			}		
			else
			{
				m_fUIMove -= (Time.deltaTime * m_fUIMoveSpeed);
				if (m_fUIMove <= -m_fUIMoveCheckLength)
				{
					m_fUIMove = -m_fUIMoveCheckLength;
					m_bGuardianStoneUIRightMove = true;
				}
			}
			
			vcDir = vcRight * m_fUIMove;
			m_UIEffect.transform.position = m_trUI.position + vcDir;
		}
	}
}
