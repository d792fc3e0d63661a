namespace PelveBex.EvilOfDarkness
{
    /// <summary>
    /// 游戏基本属性
    /// </summary>
    [System.Serializable]
    public sealed class GameStatusInfo
    {
        #region Player General

        #region Life

        /// <summary>
        /// 生命值
        /// </summary>
        public float Life { get; set; }

        /// <summary>
        /// 生命回复速度
        /// </summary>
        public float LifeRegeneration { get; set; }

        /// <summary>
        /// 生命偷取
        /// </summary>
        public float LifeSteal { get; set; }

        #endregion

        #region Magic

        /// <summary>
        /// 魔法
        /// </summary>
        public float Magic { get; set; }

        /// <summary>
        /// 魔法回复速度
        /// </summary>
        public float MagicRegeneration { get; set; }

        /// <summary>
        /// 魔法偷取
        /// </summary>
        public float MagicSteal { get; set; }

        #endregion

        #region Stamina

        /// <summary>
        /// 体力
        /// </summary>
        public float Stamina { get; set; }

        /// <summary>
        /// 体力回复速度
        /// </summary>
        public float StaminaRegeneration { get; set; }

        #endregion

        #endregion

        #region Player Defence

        #region Universal

        /// <summary>
        /// 万能攻击属性最小值
        /// </summary>
        public float UniversalDamageMin { get; set; }

        /// <summary>
        /// 万能攻击属性最大值
        /// </summary>
        public float UniversalDamageMax { get; set; }

        /// <summary>
        /// 万能防御
        /// </summary>
        public float UniversalDefence { get; set; }

        /// <summary>
        /// 万能贯穿
        /// </summary>
        public float UniversalPenetration { get; set; }

        /// <summary>
        /// 万能伤害吸收(减免)
        /// </summary>
        public float UniversalDamageAbsorption { get; set; }

        #endregion

        #region Physical

        /// <summary>
        /// 物理攻击属性最小值
        /// </summary>
        public float PhysicalDamageMin { get; set; }

        /// <summary>
        /// 物理攻击属性最大值
        /// </summary>
        public float PhysicalDamageMax { get; set; }

        /// <summary>
        /// 物理防御值
        /// </summary>
        public float PhysicalDefence { get; set; }

        /// <summary>
        /// 物理贯穿
        /// </summary>
        public float PhysicalPenetration { get; set; }

        /// <summary>
        /// 物理伤害吸收(减免)
        /// </summary>
        public float PhysicalDamageAbsorption { get; set; }

        #endregion

        #region Magical

        /// <summary>
        /// 魔法攻击属性最小值
        /// </summary>
        public float MagicalDamageMin { get; set; }

        /// <summary>
        /// 魔法攻击属性最大值
        /// </summary>
        public float MagicalDamageMax { get; set; }

        /// <summary>
        /// 魔法防御值
        /// </summary>
        public float MagicalDefence { get; set; }

        /// <summary>
        /// 魔法贯穿
        /// </summary>
        public float MagicalPenetration { get; set; }

        /// <summary>
        /// 魔法伤害吸收(减免)
        /// </summary>
        public float MagicalDamageAbsorption { get; set; }

        #endregion

        #region Fire

        /// <summary>
        /// 火属性攻击最小值
        /// </summary>
        public float FireDamageMin { get; set; }
        
        /// <summary>
        /// 火属性攻击最大值
        /// </summary>
        public float FireDamageMax { get; set; }

        /// <summary>
        /// 火属性防御
        /// </summary>
        public float FireDefence { get; set; }

        /// <summary>
        /// 火属性贯穿
        /// </summary>
        public float FirePenetration { get; set; }
        
        /// <summary>
        /// 火属性伤害吸收(减免)
        /// </summary>
        public float FireDamageAbsorption { get; set; }

        #endregion

        #region Ice

        /// <summary>
        /// 冰属性攻击最小值
        /// </summary>
        public float IceDamageMin { get; set; }

        /// <summary>
        /// 冰属性攻击最大值
        /// </summary>
        public float IceDamageMax { get; set; }

        /// <summary>
        /// 冰属性防御
        /// </summary>
        public float IceDefence { get; set; }

        /// <summary>
        /// 冰属性贯穿
        /// </summary>
        public float IcePenetration { get; set; }

        /// <summary>
        /// 冰属性伤害吸收(减免)
        /// </summary>
        public float IceDamageAbsorption { get; set; }

        #endregion

        #region Lightning

        /// <summary>
        /// 雷属性攻击最小值
        /// </summary>
        public float LightningDamageMin { get; set; }

        /// <summary>
        /// 雷属性攻击最大值
        /// </summary>
        public float LightningDamageMax { get; set; }

        /// <summary>
        /// 雷属性防御
        /// </summary>
        public float LightningDefence { get; set; }

        /// <summary>
        /// 雷属性贯穿
        /// </summary>
        public float LightningPenetration { get; set; }

        /// <summary>
        /// 雷属性伤害吸收(减免)
        /// </summary>
        public float LightningDamageAbsorption { get; set; }

        #endregion

        #region Poison

        /// <summary>
        /// 毒属性攻击最小值
        /// </summary>
        public float PoisonDamageMin { get; set; }

        /// <summary>
        /// 毒属性攻击最大值
        /// </summary>
        public float PoisonDamageMax { get; set; }

        /// <summary>
        /// 毒属性防御
        /// </summary>
        public float PoisonDefence { get; set; }

        /// <summary>
        /// 毒属性贯穿
        /// </summary>
        public float PoisonPenetration { get; set; }

        /// <summary>
        /// 毒属性伤害吸收(减免)
        /// </summary>
        public float PoisonDamageAbsorption { get; set; }

        #endregion

        #region Attack

        /// <summary>
        /// 暴击时 倍数
        /// </summary>
        public float CriticalStrikeFactor { get; set; }
        /// <summary>
        /// 暴击率
        /// </summary>
        public float CriticalStrikeHit { get; set; }
        /// <summary>
        /// 命中率
        /// </summary>
        public float Accuracy { get; set; }

        #endregion

        #region Deferment
        /// <summary>
        /// 闪避率
        /// </summary>
        public float Evasion { get; set; }
        /// <summary>
        /// 格挡
        /// </summary>
        public float Blocking { get; set; }
        #endregion

        #endregion

        #region Player Motion

        /// <summary>
        /// 攻击速度
        /// </summary>
        public float AttackSpeed { get; set; }
        /// <summary>
        /// 攻击距离
        /// </summary>
        public float AttackRange { get; set; }
        /// <summary>
        /// 伤害范围
        /// </summary>
        public float DamageRadius { get; set; }
        /// <summary>
        /// 伤害放大
        /// </summary>
        public float Amplification { get; set; }
        /// <summary>
        /// 技能咏唱速度
        /// </summary>
        public float CastingSpeed { get; set; }
        /// <summary>
        /// 减少技能冷却时间
        /// </summary>
        public float CooldownTimeReduce { get; set; }
        /// <summary>
        /// 技能魔法/体力消耗降低
        /// </summary>
        public float UsingCostReduce { get; set; }
        /// <summary>
        /// 降低有害状态持续时间
        /// </summary>
        public float HarmfulEffectDurationReduce { get; set; }
        /// <summary>
        /// 移动速度
        /// </summary>
        public float MoveSpeed { get; set; }
        #endregion

        #region Player Common
        /// <summary>
        /// 额外游戏内货币
        /// </summary>
        public float ExtraGamePlayMoney { get; set; }
        /// <summary>
        /// 额外经验
        /// </summary>
        public float ExtraExperience { get; set; }
        /// <summary>
        /// 收获范围
        /// </summary>
        public float GatherObjectRadius { get; set; }
        /// <summary>
        /// 宝物掉落几率
        /// </summary>
        public float TreasureChance { get; set; }
        #endregion
    }
}
