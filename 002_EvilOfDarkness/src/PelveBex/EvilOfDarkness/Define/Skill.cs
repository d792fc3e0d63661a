/*
 * Holds fixed skill values: the level range, the damage type indices, the lane enum, the equip
 * counts, and the enhance point price and purchase range.
 */
namespace PelveBex.EvilOfDarkness.Define
{
    public static class Skill
    {
        public const int SkillLevelMinimum = 1;
        public const int SkillLevelMaximum = 20;


        public static class DamageType
        {
            /// <summary>
            /// Indices run from First to Last, 0 to 6, so an array of Length slots holds one entry
            /// per damage type; Poison lands on 6, which is Last.
            /// </summary>
            public const int Length = 7;
            public const int First = 0;
            public const int Last = Length - 1;

            public const int Universal = First; // 통합
            public const int Physical = Universal + 1; // 물리
            public const int Magical = Physical + 1; // 마법
            public const int Fire = Magical + 1; // 불
            public const int Ice = Fire + 1; // 얼음
            public const int Lightning = Ice + 1; // 번개
            public const int Poison = Lightning + 1; // 독
        }

        [System.Obsolete("This type is obsoleted. Use eSkillLane enum instead.")]
        public enum eLane : int
        {
            None,
            Active,
            Sequence,

            /// <summary>
            /// Begin and End share the values of Active and Sequence, so a loop from Begin to End
            /// covers both lanes and skips None.
            /// </summary>
            Begin = Active,
            End = Sequence,
            Length = 4,
        }

        public const int ActiveSkillButtonCount = 7;
        public const int EnableToEquipActiveSkillCount = 4;
        public const int EnableToEquipPassiveSkillCount = 4;
        public const int EnableToEquipSequenceSkillCount = 4;
        public const int EnableToEquipGuardianSkillCount = 4;
        public const int MaxSelectedAllSkillCount = 16;

        public const int EnhancePointPrice = 300;
        public const int PurchaseEnhancePointUnitMinimum = 1;
        public const int PurchaseEnhancePointUnitMaximum = 50;
    }
}
