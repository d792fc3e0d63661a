/*
 * Names numeric option codes with hand-set values, plus the on/off graphics enums, the level enum
 * and the target enum. Most stats are grouped as base, adjust and factor members, while states and
 * effects are grouped by hundreds. Because every value is set by hand, the codes are not
 * contiguous, and an int cast to EOptionBase may match no named member.
 */
using UnityEngine;

/// <summary>
/// None is zero, so default(EOptionBase) and unset fields read as None.
/// </summary>
public enum EOptionBase
{
    None = 0,

    GuardianStone_AttkSpd_Percent = 2000,
    GuardianStone_LastDamageRegstPercent = 2001,
    GuardianStone_DvFrcPercent = 2002,
    GuardianStone_Invincible = 2003,

    /// <summary>
    /// RemaintainState shares the 3000 range with Fear_Factor and Prvk_Factor at 3001 and 3002.
    /// </summary>
    RemaintainState = 3000,

    /// { 13 : AttackPower
    AttkPow_Base   = 13,
    AttkPow_Adjust = 16,
    AttkPow_Factor = 17,
    /// }

    /// { 19 : AttackSpeed
    AttkSpd_Base   = 19,
    AttkSpd_Factor = 20,
    /// }

    /// { 22 : Def
    DfsPow_Base   = 22,
    DfsPow_Adjust = 23,
    DfsPow_Factor = 24,
    /// }

    /// { 27 : HP
    HP_Base   = 27,
    HP_Adjust = 28,
    HP_Factor = 29,
    /// }
    HpRgn_Base = 31,
    HpRgn_Factor = 32,

    /// { 34 : CriticalRate
    CrtRt_Base     = 34,
    /// <summary>
    /// The adjust code 94 lies outside the 34 to 35 pair, so critical rate's members are not
    /// consecutive.
    /// </summary>
    CrtRt_Adjust   = 94,
    CrtRt_Factor   = 35,
    /// }

    /// { 37 : CriticalPower
    CtrPow_Base            = 37,
    CtrPow_Adjust          = 38,
    /// }

    /// { 40 : DecreaseCriticalPower
    CrtPowDecr_Base      = 40,
    CrtPowDecr_Adjust    = 41,
    /// }

    /// { 43 : DecreaseDamage
    DmgDecr_Base         = 43,
    DmgDecr_Adjust       = 44,
    /// }

    /// { 46 : StaminaRecovery
    StmChrg_Base         = 46,
    StmChrg_Factor       = 47,
    /// }

    /// { 49 : AvoidRate
    AvdRt_Base      = 49,
    /// <summary>
    /// Like CrtRt_Adjust, avoid rate's adjust value 95 sits apart from its base 49 and factor 50.
    /// </summary>
    AvdRt_Adjust    = 95,
    AvdRt_Factor    = 50,
    /// }

    /// { 52 : SpellPower
    Accr_Base            = 52,
    Accr_Factor          = 53,
    /// }

    /// { 55 : Resist
    StReg_Base           = 55,
    StReg_Adjust         = 56,
    /// }

    /// { 58 : ReduceCooldown
    CoolDecr_Base        = 58,
    CoolDecr_Adjust      = 59,
    /// }

    /// { 61 : MoveSpeed
    MvSpd_Base           = 61,
    MvSpd_Factor         = 62,
    /// }

    /// { 98 : DovineForce
    DvFrc_Base           = 98,
    /// <summary>
    /// Here the adjust is 63, lower than its own base of 98.
    /// </summary>
    DvFrc_Adjust         = 63,
    /// }

    DkFrc_Adjust         = 64,  /// DakForce

    /// { 65, 66 : growthpoint
    Money_Add            = 65,
    EXP_Add              = 66,
    /// }

    Range                = 67,  /// Range

    Aggro                = 68,  /// Aggro

    MatrixTime_Adjust    = 69,  /// 매트릭스 지속시간

    MatrixCoolDecr_Adjust = 70, /// 매트릭스 쿨타임 감소

    /// { 101 : 
    Blood_State          = 101,  /// 출혈
    Poison_State         = 102,  /// 독
    Burning_State        = 103,  /// 화상
    /// }

    /// { 201 : Counter
    Reflect_Factor       = 201, /// 반사
    Vamp_Factor          = 202, /// 흡혈
    /// }

    /// { 301 : AilmentEffect
    Silence_State        = 301, /// 침묵
    Blind_State          = 302, /// 실명
    Provoke_State        = 303, /// 도발
    Fear_State           = 304, /// 공포
    Confuse_State        = 305, /// 혼란
    Slow_State           = 306, /// 슬로우
    Stun_State           = 307, /// 스턴
    /// }

    /// { 401 : AbnormalState
    Invincible_State     = 401, /// 무적
    Stealth_State        = 402, /// 은신
    /// }

    Summon               = 501, /// 소환

    /// { 601 : MorphState
    Morph_State          = 601, /// 변신
    
    /// { 1003, 1004, 1005, 1006, 1007, 1008 : AttackEffect
    FixDMG_Factor        = 1003,
    skDMG                = 1004,
    DMG                  = 1005,
    tDMG                 = 1006,
    CrtDMG               = 1007,
    DvDMG                = 1008,

    LastDMG_Factor       = 1009,   /// 히트 직전 데미지 계수(보정)

    Heal                 = 1010,     /// 타겟에 회복

    GlobalHeal           = 1011,     /// 파티에 회복
    /// <summary>
    /// These two come after GlobalHeal in the source, but their values follow RemaintainState at
    /// 3000.
    /// </summary>
    Fear_Factor = 3001,
    Prvk_Factor = 3002,
}

/// <summary>
/// On is zero, so an unset value of these on/off enums defaults to On.
/// </summary>
public enum EOptionBloomOnOff
{
    On,
    Off
}

public enum EOptionLayerOnOff
{
    On,
    Off
}

/// <summary>
/// High is zero, so an unset level defaults to High.
/// </summary>
public enum EOptionLevel
{
    High,
    Middle,
    Low
}

public enum EOptionShadowOnOff
{
    On,
    Off
}

/// _BaseData.xml, _Condition.Xml 같은 룰이랑 맞춰줌.
public enum EOptionTarget
{
    /// <summary>
    /// The values skip zero and four, so default(EOptionTarget) is zero, which has no name.
    /// </summary>
    SelfOnly = 1,
    Enemy    = 2,
    MyTeam   = 3,
    All      = 5,
}
