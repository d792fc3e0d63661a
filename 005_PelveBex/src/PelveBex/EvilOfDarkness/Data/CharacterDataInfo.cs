namespace PelveBex.EvilOfDarkness.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using PelveBex.EvilOfDarkness.Define;
    using PelveBex.EvilOfDarkness.GameDatascript;

    /// <summary>
    /// [ 캐릭터 장착 장비 정보 ]
    /// </summary>
    [System.Serializable]
    public sealed class CharacterDataInfo
    {
        #region Variable
    
        /// <summary>
        /// Defaults to level 1 rather than 0.
        /// </summary>
        public int		m_nLevel = 1;
        // 장비 타입 General TypeCode
        public int		GeneralTypeCode = -1;

        /// <summary>
        /// 장비 타입 eEquipType
        /// </summary>
        public eEquipType		EquipType = eEquipType.Armor;
    
        /// <summary>
        /// 아이템 등급
        /// </summary>
        public Define.Item.eGrade		ItemGrade;
    
        /// <summary>
        /// 장착 여부
        /// </summary>
        public bool		IsEquipCheck;

        #endregion Variable
    }
}
