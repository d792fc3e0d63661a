/*
 * Holds one full set of game stats as floats: current and maximum pools with their regeneration
 * and steal, four arrays indexed by seven damage types, and a run of ratio and motion values.
 * Whole sets combine through +, -, * and /, which apply the operation field by field into a new
 * instance. Copy overwrites an existing instance in place. The current pool ratios and the summed
 * attack damage are computed on read from the stored fields, so they never need combining or
 * copying. All four arrays share the damage-type index 0 to 6, and every loop here assumes that
 * length.
 */
namespace PelveBex.EvilOfDarkness
{
    [System.Serializable]
    public sealed class MeasuringStatus
    {
        #region static operators

        /// <summary>
        /// Adds every stored field of B to the same field of A in a new instance and leaves both
        /// operands unchanged. For example, life 80 plus life 20 gives 100. Because every field
        /// starts at 0, adding a fresh instance returns a copy of A's values. Both operands must be
        /// non-null.
        /// </summary>
        public static MeasuringStatus operator +(MeasuringStatus A, MeasuringStatus B)
        {
            // new MeasuringStatus runs the field initializers, so result already owns zeroed
            // arrays of the right sizes for the loops below to fill.
            MeasuringStatus result = new MeasuringStatus();

            result.life = A.life + B.life;
            result.lifeMax = A.lifeMax + B.lifeMax;
            result.lifeRegeneration = A.lifeRegeneration + B.lifeRegeneration;
            result.lifeSteal = A.lifeSteal + B.lifeSteal;
            result.magic = A.magic + B.magic;
            result.magicMax = A.magicMax + B.magicMax;
            result.magicRegeneration = A.magicRegeneration + B.magicRegeneration;
            result.magicSteal = A.magicSteal + B.magicSteal;
            result.stamina = A.stamina + B.stamina;
            result.staminaMax = A.staminaMax + B.staminaMax;
            result.staminaRegeneration = A.staminaRegeneration + B.staminaRegeneration;
            // The outer loop walks the seven damage-type rows shared by all four arrays, and the
            // inner loop covers the minimum and maximum columns of damages. The bound 7 must match
            // the array sizes given at the fields.
            for (int i = 0; i < 7; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    result.damages[i, j] = A.damages[i, j] + B.damages[i, j];
                }
                result.damageReduceRatios[i] = A.damageReduceRatios[i] + B.damageReduceRatios[i];
                result.penetrations[i] = A.penetrations[i] + B.penetrations[i];
                result.damageAbsorptions[i] = A.damageAbsorptions[i] + B.damageAbsorptions[i];
            }
            result.criticalStrikeFactor = A.criticalStrikeFactor + B.criticalStrikeFactor;
            result.criticalStrikeHitRatio = A.criticalStrikeHitRatio + B.criticalStrikeHitRatio;
            result.accuracyRatio = A.accuracyRatio + B.accuracyRatio;
            result.evasionRatio = A.evasionRatio + B.evasionRatio;
            result.blockingRatio = A.blockingRatio + B.blockingRatio;
            result.attackSpeedRatio = A.attackSpeedRatio + B.attackSpeedRatio;
            result.attackRangeRatio = A.attackRangeRatio + B.attackRangeRatio;
            result.damageRadiusRatio = A.damageRadiusRatio + B.damageRadiusRatio;
            result.amplificationRatio = A.amplificationRatio + B.amplificationRatio;
            result.skillCastingSpeedRatio = A.skillCastingSpeedRatio + B.skillCastingSpeedRatio;
            result.reduceSkillCooldownTimeRatio = A.reduceSkillCooldownTimeRatio + B.reduceSkillCooldownTimeRatio;
            result.reduceSkillUsingCostRatio = A.reduceSkillUsingCostRatio + B.reduceSkillUsingCostRatio;
            result.reduceHarmfulEffectDurationRatio = A.reduceHarmfulEffectDurationRatio + B.reduceHarmfulEffectDurationRatio;
            result.moveSpeed = A.moveSpeed + B.moveSpeed;
            result.extraGameMoneyRatio = A.extraGameMoneyRatio + B.extraGameMoneyRatio;
            result.extraExperienceRatio = A.extraExperienceRatio + B.extraExperienceRatio;
            result.gatherObjectRadius = A.gatherObjectRadius + B.gatherObjectRadius;
            result.treasureChance = A.treasureChance + B.treasureChance;

            return result;
        }
        /// <summary>
        /// Subtracts field by field into a new instance, so (A + B) - B gives back A's values up to
        /// float rounding. Nothing clamps the results, so life 10 minus 25 gives -15.
        /// </summary>
        public static MeasuringStatus operator -(MeasuringStatus A, MeasuringStatus B)
        {
            MeasuringStatus result = new MeasuringStatus();

            result.life = A.life - B.life;
            result.lifeMax = A.lifeMax - B.lifeMax;
            result.lifeRegeneration = A.lifeRegeneration - B.lifeRegeneration;
            result.lifeSteal = A.lifeSteal - B.lifeSteal;
            result.magic = A.magic - B.magic;
            result.magicMax = A.magicMax - B.magicMax;
            result.magicRegeneration = A.magicRegeneration - B.magicRegeneration;
            result.magicSteal = A.magicSteal - B.magicSteal;
            result.stamina = A.stamina - B.stamina;
            result.staminaMax = A.staminaMax - B.staminaMax;
            result.staminaRegeneration = A.staminaRegeneration - B.staminaRegeneration;
            for (int i = 0; i < 7; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    result.damages[i, j] = A.damages[i, j] - B.damages[i, j];
                }
                result.damageReduceRatios[i] = A.damageReduceRatios[i] - B.damageReduceRatios[i];
                result.penetrations[i] = A.penetrations[i] - B.penetrations[i];
                result.damageAbsorptions[i] = A.damageAbsorptions[i] - B.damageAbsorptions[i];
            }
            result.criticalStrikeFactor = A.criticalStrikeFactor - B.criticalStrikeFactor;
            result.criticalStrikeHitRatio = A.criticalStrikeHitRatio - B.criticalStrikeHitRatio;
            result.accuracyRatio = A.accuracyRatio - B.accuracyRatio;
            result.evasionRatio = A.evasionRatio - B.evasionRatio;
            result.blockingRatio = A.blockingRatio - B.blockingRatio;
            result.attackSpeedRatio = A.attackSpeedRatio - B.attackSpeedRatio;
            result.attackRangeRatio = A.attackRangeRatio - B.attackRangeRatio;
            result.damageRadiusRatio = A.damageRadiusRatio - B.damageRadiusRatio;
            result.amplificationRatio = A.amplificationRatio - B.amplificationRatio;
            result.skillCastingSpeedRatio = A.skillCastingSpeedRatio - B.skillCastingSpeedRatio;
            result.reduceSkillCooldownTimeRatio = A.reduceSkillCooldownTimeRatio - B.reduceSkillCooldownTimeRatio;
            result.reduceSkillUsingCostRatio = A.reduceSkillUsingCostRatio - B.reduceSkillUsingCostRatio;
            result.reduceHarmfulEffectDurationRatio = A.reduceHarmfulEffectDurationRatio - B.reduceHarmfulEffectDurationRatio;
            result.moveSpeed = A.moveSpeed - B.moveSpeed;
            result.extraGameMoneyRatio = A.extraGameMoneyRatio - B.extraGameMoneyRatio;
            result.extraExperienceRatio = A.extraExperienceRatio - B.extraExperienceRatio;
            result.gatherObjectRadius = A.gatherObjectRadius - B.gatherObjectRadius;
            result.treasureChance = A.treasureChance - B.treasureChance;

            return result;
        }
        /// <summary>
        /// Multiplies field by field rather than by one scalar, so B must hold a factor in every
        /// field that should keep its value. A fresh instance has zeros everywhere and turns the
        /// whole product into zeros. For example, attackSpeedRatio 0.5 times 1.2 gives 0.6.
        /// </summary>
        public static MeasuringStatus operator *(MeasuringStatus A, MeasuringStatus B)
        {
            MeasuringStatus result = new MeasuringStatus();

            result.life = A.life * B.life;
            result.lifeMax = A.lifeMax * B.lifeMax;
            result.lifeRegeneration = A.lifeRegeneration * B.lifeRegeneration;
            result.lifeSteal = A.lifeSteal * B.lifeSteal;
            result.magic = A.magic * B.magic;
            result.magicMax = A.magicMax * B.magicMax;
            result.magicRegeneration = A.magicRegeneration * B.magicRegeneration;
            result.magicSteal = A.magicSteal * B.magicSteal;
            result.stamina = A.stamina * B.stamina;
            result.staminaMax = A.staminaMax * B.staminaMax;
            result.staminaRegeneration = A.staminaRegeneration * B.staminaRegeneration;
            // The arrays are multiplied element by element as well, so scaling by damage type
            // needs every entry of B's arrays set. For example, damages[2,1] of 10 times 1.5 gives
            // 15.
            for (int i = 0; i < 7; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    result.damages[i, j] = A.damages[i, j] * B.damages[i, j];
                }
                result.damageReduceRatios[i] = A.damageReduceRatios[i] * B.damageReduceRatios[i];
                result.penetrations[i] = A.penetrations[i] * B.penetrations[i];
                result.damageAbsorptions[i] = A.damageAbsorptions[i] * B.damageAbsorptions[i];
            }
            result.criticalStrikeFactor = A.criticalStrikeFactor * B.criticalStrikeFactor;
            result.criticalStrikeHitRatio = A.criticalStrikeHitRatio * B.criticalStrikeHitRatio;
            result.accuracyRatio = A.accuracyRatio * B.accuracyRatio;
            result.evasionRatio = A.evasionRatio * B.evasionRatio;
            result.blockingRatio = A.blockingRatio * B.blockingRatio;
            result.attackSpeedRatio = A.attackSpeedRatio * B.attackSpeedRatio;
            result.attackRangeRatio = A.attackRangeRatio * B.attackRangeRatio;
            result.damageRadiusRatio = A.damageRadiusRatio * B.damageRadiusRatio;
            result.amplificationRatio = A.amplificationRatio * B.amplificationRatio;
            result.skillCastingSpeedRatio = A.skillCastingSpeedRatio * B.skillCastingSpeedRatio;
            result.reduceSkillCooldownTimeRatio = A.reduceSkillCooldownTimeRatio * B.reduceSkillCooldownTimeRatio;
            result.reduceSkillUsingCostRatio = A.reduceSkillUsingCostRatio * B.reduceSkillUsingCostRatio;
            result.reduceHarmfulEffectDurationRatio = A.reduceHarmfulEffectDurationRatio * B.reduceHarmfulEffectDurationRatio;
            result.moveSpeed = A.moveSpeed * B.moveSpeed;
            result.extraGameMoneyRatio = A.extraGameMoneyRatio * B.extraGameMoneyRatio;
            result.extraExperienceRatio = A.extraExperienceRatio * B.extraExperienceRatio;
            result.gatherObjectRadius = A.gatherObjectRadius * B.gatherObjectRadius;
            result.treasureChance = A.treasureChance * B.treasureChance;

            return result;
        }
        /// <summary>
        /// Divides field by field with float arithmetic, which never throws on a zero divisor. 5 /
        /// 0 gives positive infinity and 0 / 0 gives NaN, and since fields default to 0, dividing
        /// by a mostly empty instance fills the result with such values.
        /// </summary>
        public static MeasuringStatus operator /(MeasuringStatus A, MeasuringStatus B)
        {
            MeasuringStatus result = new MeasuringStatus();

            result.life = A.life / B.life;
            result.lifeMax = A.lifeMax / B.lifeMax;
            result.lifeRegeneration = A.lifeRegeneration / B.lifeRegeneration;
            result.lifeSteal = A.lifeSteal / B.lifeSteal;
            result.magic = A.magic / B.magic;
            result.magicMax = A.magicMax / B.magicMax;
            result.magicRegeneration = A.magicRegeneration / B.magicRegeneration;
            result.magicSteal = A.magicSteal / B.magicSteal;
            result.stamina = A.stamina / B.stamina;
            result.staminaMax = A.staminaMax / B.staminaMax;
            result.staminaRegeneration = A.staminaRegeneration / B.staminaRegeneration;
            // A zero in any slot of B's arrays gives infinity or NaN in the matching slot of the
            // result.
            for (int i = 0; i < 7; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    result.damages[i, j] = A.damages[i, j] / B.damages[i, j];
                }
                result.damageReduceRatios[i] = A.damageReduceRatios[i] / B.damageReduceRatios[i];
                result.penetrations[i] = A.penetrations[i] / B.penetrations[i];
                result.damageAbsorptions[i] = A.damageAbsorptions[i] / B.damageAbsorptions[i];
            }
            result.criticalStrikeFactor = A.criticalStrikeFactor / B.criticalStrikeFactor;
            result.criticalStrikeHitRatio = A.criticalStrikeHitRatio / B.criticalStrikeHitRatio;
            result.accuracyRatio = A.accuracyRatio / B.accuracyRatio;
            result.evasionRatio = A.evasionRatio / B.evasionRatio;
            result.blockingRatio = A.blockingRatio / B.blockingRatio;
            result.attackSpeedRatio = A.attackSpeedRatio / B.attackSpeedRatio;
            result.attackRangeRatio = A.attackRangeRatio / B.attackRangeRatio;
            result.damageRadiusRatio = A.damageRadiusRatio / B.damageRadiusRatio;
            result.amplificationRatio = A.amplificationRatio / B.amplificationRatio;
            result.skillCastingSpeedRatio = A.skillCastingSpeedRatio / B.skillCastingSpeedRatio;
            result.reduceSkillCooldownTimeRatio = A.reduceSkillCooldownTimeRatio / B.reduceSkillCooldownTimeRatio;
            result.reduceSkillUsingCostRatio = A.reduceSkillUsingCostRatio / B.reduceSkillUsingCostRatio;
            result.reduceHarmfulEffectDurationRatio = A.reduceHarmfulEffectDurationRatio / B.reduceHarmfulEffectDurationRatio;
            result.moveSpeed = A.moveSpeed / B.moveSpeed;
            result.extraGameMoneyRatio = A.extraGameMoneyRatio / B.extraGameMoneyRatio;
            result.extraExperienceRatio = A.extraExperienceRatio / B.extraExperienceRatio;
            result.gatherObjectRadius = A.gatherObjectRadius / B.gatherObjectRadius;
            result.treasureChance = A.treasureChance / B.treasureChance;

            return result;
        }

        #endregion /static operators

        #region Player General

        #region Life

        /// <summary>
        /// 当前生命
        /// </summary>
        public float Life
        {
            get { return (this.life); }
            set { this.life = value; }
        }
        /// <summary>
        /// No setter clamps Life against LifeMax, so Life 150 with LifeMax 100 is stored as given
        /// and CurrentLifeRatio reads 1.5.
        /// </summary>
        float life = 0.0f;

        /// <summary>
        /// 生命上限
        /// </summary>
        public float LifeMax
        {
            get { return (this.lifeMax); }
            set { this.lifeMax = value; }
        }
        /// <summary>
        /// LifeMax is the divisor for CurrentLifeRatio, and a value of 0 or below switches that
        /// ratio to its fallback of 1.
        /// </summary>
        float lifeMax = 0.0f;

        /// <summary>
        /// 当前生命比率
        /// </summary>
        public float CurrentLifeRatio
        {
            get
            {
                // Recomputed on every read rather than stored, so it always follows Life and
                // LifeMax. For example, Life 30 with LifeMax 120 gives 0.25, and LifeMax 0 returns
                // 1 instead of dividing by zero.
                if (0 < (this.LifeMax))
                {
                    return (this.Life / this.LifeMax);
                }

                return (1);
            }
        }

        /// <summary>
        /// 生命回复速度
        /// </summary>
        public float LifeRegeneration
        {
            get { return(this.lifeRegeneration);}
            set { this.lifeRegeneration = value;}
        }
        /// <summary>
        /// Like every other stat it starts at 0, which leaves values unchanged under + and -, so a
        /// fresh instance is a neutral operand for those two operators.
        /// </summary>
        float lifeRegeneration = 0.0f;

        /// <summary>
        /// 生命偷取
        /// </summary>
        public float LifeSteal
        {
            get { return (this.lifeSteal); }
            set { this.lifeSteal = value; }
        }
        float lifeSteal = 0.0f;

        #endregion

        #region Magic

        /// <summary>
        /// 当前魔法
        /// </summary>
        public float Magic
        {
            get { return (this.magic); }
            set { this.magic = value; }
        }
        float magic = 0.0f;

        /// <summary>
        /// 魔法上限
        /// </summary>
        public float MagicMax
        {
            get { return (this.magicMax); }
            set { this.magicMax = value; }
        }
        float magicMax = 0.0f;

        /// <summary>
        /// 当前魔法比率
        /// </summary>
        public float CurrentMagicRatio
        {
            get
            {
                // Same rule as the life ratio: Magic 45 of MagicMax 60 gives 0.75, and a MagicMax
                // of 0 or below returns 1.
                if (0 < (this.MagicMax))
                {
                    return (this.Magic / this.MagicMax);
                }

                return (1);
            }
        }

        /// <summary>
        /// 魔法回复速度
        /// </summary>
        public float MagicRegeneration
        {
            get { return (this.magicRegeneration); }
            set { this.magicRegeneration = value; }
        }
        float magicRegeneration = 0.0f;

        /// <summary>
        /// 魔法偷取
        /// </summary>
        public float MagicSteal
        {
            get { return (this.magicSteal); }
            set { this.magicSteal = value; }
        }
        float magicSteal = 0.0f;

        #endregion

        #region Stamina

        /// <summary>
        /// 当前体力
        /// </summary>
        public float Stamina
        {
            get { return (this.stamina); }
            set { this.stamina = value; }
        }
        float stamina = 0.0f;

        /// <summary>
        /// 体力上限
        /// </summary>
        public float StaminaMax
        {
            get { return (this.staminaMax); }
            set { this.staminaMax = value; }
        }
        float staminaMax = 0.0f;

        /// <summary>
        /// 当前体力比率
        /// </summary>
        public float CurrentStaminaRatio
        {
            get
            {
                // Stamina 0 of StaminaMax 50 gives 0, but StaminaMax 0 gives 1, so an empty pool
                // with no maximum reads as full.
                if (0 < (this.StaminaMax))
                {
                    return (this.Stamina / this.StaminaMax);
                }

                return (1);
            }
        }

        /// <summary>
        /// 体力回复速度
        /// </summary>
        public float StaminaRegeneration
        {
            get { return (this.staminaRegeneration); }
            set { this.staminaRegeneration = value; }
        }
        float staminaRegeneration = 0.0f;

        #endregion

        #endregion

        #region Player Defence

        #region Attacks

        /// <summary>
        /// Rows are damage types 0 to 6, and the two columns are the minimum and maximum, indexed
        /// by the eMinMax value cast to int. Each instance allocates its own array, and the
        /// operators and Copy fill it element by element instead of sharing the reference.
        /// </summary>
        float[,] damages = new float[7,2];

        /// <summary>
        /// 当前攻击属性最小值
        /// </summary>
        public float CurrentAttackDamageMin
        {
            get
            {
                return (CurrentAttackDamage(MathUtility.ValueScope.eMinMax.Minimum));
            }
        }

        /// <summary>
        /// 当前攻击属性最大值
        /// </summary>
        public float CurrentAttackDamageMax
        {
            get
            {
                return (CurrentAttackDamage(MathUtility.ValueScope.eMinMax.Maximum));
            }
        }

        public float CurrentAttackDamage(MathUtility.ValueScope.eMinMax scopeType)
        {
            float value = 0.0f;
            // Sums one column over all seven damage types, with no weighting and no type skipped.
            // For example, a minimum of 5 for type 0, 2 for type 3 and 0 elsewhere gives 7.
            for (int damageType = 0; damageType < 7; ++damageType)
            {
                value += this.GetDamage(damageType, scopeType);
            }
            return (value);
        }

        public float GetDamage(int damageType , MathUtility.ValueScope.eMinMax scopeType)
        {
            // The cast scope value is the column index, so only 0 and 1 fit. Any other value, or a
            // damageType outside 0 to 6, throws IndexOutOfRangeException.
            return (this.damages[damageType , (int)scopeType]);
        }
        public void SetDamage(int damageType , int scopeType , float value)
        {
            // Unlike GetDamage, this takes the column as a plain int, so callers pass the number
            // that the eMinMax value casts to. Indexes outside the array throw.
            this.damages[damageType, scopeType] = value;
        }

        #endregion /Attacks

        #region Defences
        
        /// <summary>
        /// 伤害减免
        /// </summary>
        float[] damageReduceRatios = new float[7];
        /// <summary>
        /// Uses the same damage-type index 0 to 6 as the damages rows and the other two defence
        /// arrays. An index outside that range throws IndexOutOfRangeException.
        /// </summary>
        public float GetDamageReduceRatio(int damageType)
        {
            return (this.damageReduceRatios[damageType]);
        }
        public void SetDamageReduceRatio(int damageType , float value)
        {
            this.damageReduceRatios[damageType] = value;
        }
        
        /// <summary>
        /// 伤害贯穿
        /// </summary>
        float[] penetrations = new float[7];
        /// <summary>
        /// Stored per damage type only. No member of this class combines penetration with damage or
        /// reduction; it is only stored and combined field by field by the operators.
        /// </summary>
        public float GetDamagePenetration(int damageType)
        {
            return (this.penetrations[damageType]);
        }
        public void SetDamagePenetration(int damageType, float value)
        {
            this.penetrations[damageType] = value;
        }

        /// <summary>
        /// 伤害吸收
        /// </summary>
        float[] damageAbsorptions = new float[7];
        /// <summary>
        /// Uses the same 0 to 6 index, and its length of 7 is what the operator and Copy loops
        /// assume.
        /// </summary>
        public float GetDamageAbsorption(int damageType)
        {
            return (this.damageAbsorptions[damageType]);
        }
        public void SetDamageAbsorption(int damageType , float value)
        {
            this.damageAbsorptions[damageType] = value;
        }


        #endregion /Defences

        #region Attack

        #region BackUp
        /// <summary>
        /// 暴击时伤害倍数
        /// </summary>
        public float CriticalStrikeFactor
        {
            get { return (this.criticalStrikeFactor); }
            set { this.criticalStrikeFactor = value; }
        }
        /// <summary>
        /// Starts at 0 like every field, so multiplying by a default instance zeroes it. Under +, a
        /// factor of 2 plus a bonus of 0.5 gives 2.5.
        /// </summary>
        float criticalStrikeFactor = 0.0f;

        /// <summary>
        /// 暴击率
        /// </summary>
        public float CriticalStrikeHitRatio
        {
            get { return (this.criticalStrikeHitRatio); }
            set { this.criticalStrikeHitRatio = value; }
        }
        /// <summary>
        /// This setter and the ones below assign without any range check, so a sum from + is kept
        /// as is. For example, 0.3 plus 0.8 gives 1.1.
        /// </summary>
        float criticalStrikeHitRatio = 0.0f;
        /// <summary>
        /// 命中率
        /// </summary>
        public float AccuracyRatio
        {
            get { return (this.accuracyRatio); }
            set { this.accuracyRatio = value; }
        }
        float accuracyRatio = 0.0f;
        #endregion

        #endregion /Attack

        #region Deferment

        /// <summary>
        /// 闪避率
        /// </summary>
        public float EvasionRatio
        {
            get { return (this.evasionRatio); }
            set { this.evasionRatio = value; }
        }
        float evasionRatio = 0.0f;
        /// <summary>
        /// 格挡
        /// </summary>
        public float BlockingRatio
        {
            get { return (this.blockingRatio); }
            set { this.blockingRatio = value; }
        }
        float blockingRatio = 0.0f;

        #endregion /Deferment

        #endregion /Player Defence

        #region Player Motion

        /// <summary>
        /// 攻击速度
        /// </summary>
        public float AttackSpeedRatio
        {
            get { return (this.attackSpeedRatio); }
            set { this.attackSpeedRatio = value; }
        }
        float attackSpeedRatio = 0.0f;

        /// <summary>
        /// 攻击距离
        /// </summary>
        public float AttackRangeRatio
        {
            get { return (this.attackRangeRatio); }
            set { this.attackRangeRatio = value; }
        }
        float attackRangeRatio = 0.0f;

        /// <summary>
        /// 伤害范围
        /// </summary>
        public float DamageRadiusRatio
        {
            get { return (this.damageRadiusRatio); }
            set { this.damageRadiusRatio = value; }
        }
        float damageRadiusRatio = 0.0f;

        /// <summary>
        /// 伤害放大
        /// </summary>
        public float AmplificationRatio
        {
            get { return (this.amplificationRatio); }
            set { this.amplificationRatio = value; }
        }
        float amplificationRatio = 0.0f;

        /// <summary>
        /// 技能咏唱速度
        /// </summary>
        public float SkillCastingSpeedRatio
        {
            get { return (this.skillCastingSpeedRatio); }
            set { this.skillCastingSpeedRatio = value; }
        }
        float skillCastingSpeedRatio = 0.0f;

        /// <summary>
        /// 减少技能冷却时间
        /// </summary>
        public float ReduceSkillCooldownTimeRatio
        {
            get { return (this.reduceSkillCooldownTimeRatio); }
            set { this.reduceSkillCooldownTimeRatio = value; }
        }
        float reduceSkillCooldownTimeRatio = 0.0f;

        /// <summary>
        /// 技能魔法/体力消耗降低
        /// </summary>
        public float ReduceSkillUsingCostRatio
        {
            get { return (this.reduceSkillUsingCostRatio); }
            set { this.reduceSkillUsingCostRatio = value; }
        }
        float reduceSkillUsingCostRatio = 0.0f;

        /// <summary>
        /// 降低有害状态持续时间
        /// </summary>
        public float ReduceHarmfulEffectDurationRatio
        {
            get { return (this.reduceHarmfulEffectDurationRatio); }
            set { this.reduceHarmfulEffectDurationRatio = value; }
        }
        float reduceHarmfulEffectDurationRatio = 0.0f;

        /// <summary>
        /// 移动速度
        /// </summary>
        public float MoveSpeed
        {
            get { return (this.moveSpeed); }
            set { this.moveSpeed = value; }
        }
        float moveSpeed = 0.0f;

        #endregion

        #region Player Common

        /// <summary>
        /// 额外游戏内货币
        /// </summary>
        public float ExtraGameMoneyRatio
        {
            get { return (this.extraGameMoneyRatio); }
            set { this.extraGameMoneyRatio = value; }
        }
        float extraGameMoneyRatio = 0.0f;

        /// <summary>
        /// 额外经验
        /// </summary>
        public float ExtraExperienceRatio
        {
            get { return (this.extraExperienceRatio); }
            set { this.extraExperienceRatio = value; }
        }
        float extraExperienceRatio = 0.0f;

        /// <summary>
        /// 收获范围
        /// </summary>
        public float GatherObjectRadius
        {
            get { return (this.gatherObjectRadius); }
            set { this.gatherObjectRadius = value; }
        }
        float gatherObjectRadius = 0.0f;

        /// <summary>
        /// 宝物掉落几率
        /// </summary>
        public float TreasureChance
        {
            get { return (this.treasureChance); }
            set { this.treasureChance = value; }
        }
        float treasureChance = 0.0f;

        #region Copy
        /// <summary>
        /// Writes this instance's values into target, which must be non-null. target keeps its own
        /// arrays and only receives their elements, so a later change to either instance does not
        /// reach the other. The current pool ratios need no copying because they are recomputed
        /// from the copied pools.
        /// </summary>
        public void Copy(MeasuringStatus target)
        {
            target.life = this.life;
            target.lifeMax = this.lifeMax;
            target.lifeRegeneration = this.lifeRegeneration;
            target.lifeSteal = this.lifeSteal;
            target.magic = this.magic;
            target.magicMax = this.magicMax;
            target.magicRegeneration = this.magicRegeneration;
            target.magicSteal = this.magicSteal;
            target.stamina = this.stamina;
            target.staminaMax = this.staminaMax;
            target.staminaRegeneration = this.staminaRegeneration;
            // Uses the same seven-row bound as the operators, so the target's arrays must have the
            // standard sizes.
            for (int i = 0; i < 7; ++i)
            {
                for (int j = 0; j < 2; ++j)
                {
                    target.damages[i, j] = this.damages[i, j];
                }
                target.damageReduceRatios[i] = this.damageReduceRatios[i];
                target.penetrations[i] = this.penetrations[i];
                target.damageAbsorptions[i] = this.damageAbsorptions[i];
            }
            target.criticalStrikeFactor = this.criticalStrikeFactor;
            target.criticalStrikeHitRatio = this.criticalStrikeHitRatio;
            target.accuracyRatio = this.accuracyRatio;
            target.evasionRatio = this.evasionRatio;
            target.blockingRatio = this.blockingRatio;
            target.attackSpeedRatio = this.attackSpeedRatio;
            target.attackRangeRatio = this.attackRangeRatio;
            target.damageRadiusRatio = this.damageRadiusRatio;
            target.amplificationRatio = this.amplificationRatio;
            target.skillCastingSpeedRatio = this.skillCastingSpeedRatio;
            target.reduceSkillCooldownTimeRatio = this.reduceSkillCooldownTimeRatio;
            target.reduceSkillUsingCostRatio = this.reduceSkillUsingCostRatio;
            target.reduceHarmfulEffectDurationRatio = this.reduceHarmfulEffectDurationRatio;
            target.moveSpeed = this.moveSpeed;
            target.extraGameMoneyRatio = this.extraGameMoneyRatio;
            target.extraExperienceRatio = this.extraExperienceRatio;
            target.gatherObjectRadius = this.gatherObjectRadius;
            target.treasureChance = this.treasureChance;
        }

        #endregion

        #region Setup

        public void Setup(GameStatus status)
        {
        }

        #endregion /Setup

        #endregion /Player Common
    }
}
