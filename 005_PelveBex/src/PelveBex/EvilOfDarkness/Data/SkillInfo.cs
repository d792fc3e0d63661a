namespace PelveBex.EvilOfDarkness.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using static TableEnum;
    using UnityEngine;

    /// <summary>
    /// [ 스킬 정보 ]
    /// </summary>
    [System.Serializable]
    public sealed class SkillInfo
    {
        #region Variable

        /// <summary>
        /// 스킬 타입 코드
        /// </summary>
        public int GeneralTypeCode;

        /// <summary>
        /// 스킬 장착 레인
        /// </summary>
        public int SkillLaneIndex = -1;

        /// <summary>
        /// 스킬 장착 레인
        /// </summary>
        public int SkillEquipeLane;

        /// <summary>
        /// 오픈 레벨
        /// </summary>
        public int OpenLevel;

        /// <summary>
        /// 스킬 레벨
        /// </summary>
        public ObscuredInt SkillUpgradeLv;

        /// <summary>
        /// 스킬 유형 enum
        /// </summary>
        public eSkillType SkillType;

        /// <summary>
        /// 장착 여부
        /// </summary>
        public bool IsEquip;

        #endregion Variable
    }
}
