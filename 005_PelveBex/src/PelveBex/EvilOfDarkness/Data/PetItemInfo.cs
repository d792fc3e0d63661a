namespace PelveBex.EvilOfDarkness.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using static TableEnum;

    /// <summary>
    /// 펫 장비 아이템 정보
    /// </summary>
    [System.Serializable]
    public sealed class PetItemInfo 
    {
        /// <summary>
        /// 고유 ID
        /// </summary>
        public ulong ID;
        
        /// <summary>
        /// 펫 베이스 아이템 코드 (PetInven Table)
        /// </summary>
        public int PetBaseGeneralTypeCode;
        
        /// <summary>
        /// 펫 스킬 코드 (PetInven Table)
        /// </summary>
        public int PetSkillGeneralTypeCode;
        
        /// <summary>
        /// 펫 리소스 프리팹 이름 (PetUI.x Table)
        /// </summary>
        public int PetResourcePrefab;

        /// <summary>
        /// 아이템 장비 타입
        /// </summary>
        public eEquipType EquipType = eEquipType.PetBaseItem;

        /// <summary>
        /// 착용 유무
        /// </summary>
        public bool IsEquip;
    }
}
