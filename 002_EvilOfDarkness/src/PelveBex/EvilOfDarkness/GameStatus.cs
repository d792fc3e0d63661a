/*
 * Stores combat and bonus values as a grid of kind by value type and combines whole grids. Each
 * eKind has three slots, a flat constant, a percent and an ability amount, read and written
 * through the two-enum indexer. The + and - operators build new grids cell by cell, and Clear
 * zeroes one grid in place. CalculateStatus folds a kind's three slots into one number.
 */
using System;

namespace PelveBex.EvilOfDarkness
{
	[Serializable]
	public sealed class GameStatus
    {
		#region Type Definitions
        /// <summary>
        /// Members after Life take consecutive implicit values up to Over4WisdomRuneAllReduceHpUp
        /// at 57, so Length is 58. A new kind must go before Length, with Last moved to it;
        /// otherwise it gets no storage row and the loops skip it.
        /// </summary>
        public enum eKind
        {
			// 전투 능력
			Life = 0,
            Mana,
            RegenLifePer5Second,
            RegenManaPer5Second,

			PhysicalDamage,
			MagicalDamage,
			AllDamage,
			PhysicalDefense,
			MagicalDefense,
			AllDefense,
			Accuracy,
			Evasion,
			Critical,
			RegistCritical,
			CriticalDamage,
			RegistCriticalDamage,
			Penetration,
			RegistPenetration,
			IgnoreDefenceDamage,

			// 비율 체력-감
			LifePercent,
			ManaPercent,
			RegenLifePerSecondPercent,
			RegenManaPerSecondPercent,

			PhysicalDamagePercent,
			MagicalDamagePercent,
			AllDamagePercent,
			PhysicalDefensePercent,
			MagicalDefensePercent,
			AllDefensePercent,
			AttackSpeedPercent,
			MoveSpeedPercent,
			AbsorbLifePercent,
			AbsorbManaPercent,
			ToughnessPercent,

			NormalDamagePercent,
			SkillDamagePercent,

			ReduceNormalDamagePercent,
			ReduceSkillDamagePercent,

			ReduceSkillCoolTimePercent,

            DamageReflectPecent,

            // 보스 공격
            AddDamageToBossPercent,
            ReduceDamageForBossAttackPercent,

            // 유저 공격
            AddUserDamagePercent,
            ReduceUserDamagePercent,

            // 타이탄 글러브
            IncreaseHpPosionAbilityPercent,
            ReduceHpPosionCoolTimePercent,
            ReduceSkillMagicPointPercent,

			// 인스턴스맵 보상배율 
			ExtraGamePlayMoneyPercent,
			ExtraExperiencePercent,

			// 사냥도우미 전용
			DashAfterMoveSpeedUpPercent,

			// 도우미 전용 아이템
			ReduceapprenticeCoolTimePercent,
			AllSkillCoolingMoveSpeedUpPercent,
			AllSkillCoolingLifeLifePer5SecondUp,
			AllSkillCoolingLifeManaPer5SecondUp,
			AllSkillCoolingToughnessUpPercent,

			// 마법 나침반 룬
			Over4BraveRuneAllAttackUp,
			Over4GuardRuneAllDefenseUp,
			Over4WisdomRuneAllReduceHpUp,


			Length,
			First = Life,
			Last = Over4WisdomRuneAllReduceHpUp,
			None = -1,
        }

        public enum eValue
        {
            Constant = 0,
            Percent,
            Ability,

			Length,
			First = Constant,
			Last = Ability,
			Invalid = -1,
        }
        #endregion

		#region Variables
        /// <summary>
        /// Sized 58 by 3 from the two Length members, so each instance holds 174 floats, all
        /// starting at 0.
        /// </summary>
        private float[,] abilityPoints = new float[(int)eKind.Length, (int)eValue.Length];
		#endregion

        #region Properties & Operators
        /// <summary>
        /// Casts straight to array indices without checks, so None or Invalid (-1), or Length
        /// itself, throws IndexOutOfRangeException.
        /// </summary>
        public float this[eKind kindType, eValue valueType] 
        { 
            get { return abilityPoints[(int)kindType, (int)valueType]; }
            set { abilityPoints[(int)kindType, (int)valueType] = value; }
        }

        /// <summary>
        /// Returns a new instance and leaves both operands unchanged. A null operand throws
        /// NullReferenceException when its array is read.
        /// </summary>
        public static GameStatus operator +(GameStatus A, GameStatus B)
        {
            var addedStatus = new GameStatus();

            for (var kindIndex = 0; kindIndex < (int)eKind.Length; ++kindIndex)
            {
                for (var valueIndex = 0; valueIndex < (int)eValue.Length; ++valueIndex)
                {
                    addedStatus.abilityPoints[kindIndex, valueIndex] = A.abilityPoints[kindIndex, valueIndex] + B.abilityPoints[kindIndex, valueIndex];
                }
            }

            return addedStatus;
        }

        public static GameStatus operator -(GameStatus A, GameStatus B)
        {
            var subtractedStatus = new GameStatus();

            for (var kindIndex = 0; kindIndex < (int)eKind.Length; ++kindIndex)
            {
                for (var valueIndex = 0; valueIndex < (int)eValue.Length; ++valueIndex)
                {
                    subtractedStatus.abilityPoints[kindIndex, valueIndex] = A.abilityPoints[kindIndex, valueIndex] - B.abilityPoints[kindIndex, valueIndex];
                }
            }

            return subtractedStatus;
        }
        #endregion

		#region Methods
        /// <summary>
        /// Resets every slot of this instance to 0, unlike the operators, which allocate a new
        /// instance.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < (int)eKind.Length; ++i)
            {
                for (var j = 0; j < (int)eValue.Length; ++j)
                {
                    abilityPoints[i, j] = 0;
                }
            }
        }
		#endregion

        #region Implementation
        /// <summary>
        /// Applies the percent to the sum of constant and ability: result = (constant + ability) ×
        /// (1 + percent / 100). For example, 100 and 20 with 50 percent give 120 + 60 = 180.
        /// </summary>
        private float CalculateStatus(eKind kindType)
        {
            var kind					= (int)kindType;
            var constantKindType		= (int)eValue.Constant;
            var percentKindType			= (int)eValue.Percent;
            var abilityKindType			= (int)eValue.Ability;
            var basicValue		        = abilityPoints[kind, constantKindType];
            var percentValue	        = abilityPoints[kind, percentKindType] * 0.01f;
            var abilityValue	        = abilityPoints[kind, abilityKindType];
            var result			        = basicValue + abilityValue + ((basicValue + abilityValue) * percentValue);
            return result;
        }
        #endregion
    }
}
