namespace PelveBex.EvilOfDarkness.Data
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using PelveBex.EvilOfDarkness.Define;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using Character = PelveBex.EvilOfDarkness.Define.Character;

    /// <summary>
    /// 아바타 정보
    /// </summary>
    [System.Serializable]
    public sealed class AvatarInfo
    {
        /// <summary>
        /// 서버 고유 번호
        /// </summary>
        public int ID;
        
        /// <summary>
        /// 장비 타입 General TypeCode
        /// </summary>
        public int		GeneralTypeCode;

        /// <summary>
        /// 캐릭터 클래스 타입
        /// </summary>
        public Character.eClass		ClassType;

        /// <summary>
        /// 장비 타입 eEquipType
        /// </summary>
        public eEquipType		EquipType;

        /// <summary>
        /// 아이템 수량
        /// </summary>
        public int		Count;

        /// <summary>
        /// 인첸트 단계
        /// </summary>
        public int		EnchantLevel;

        /// <summary>
        /// 느낌표 수치
        /// </summary>
        public int		OptionAbility;
        
        /// <summary>
        /// 느낌표 옵션 카테고리
        /// </summary>
        public int		OptionDivision;
        
        /// <summary>
        /// 착용 여부
        /// </summary>
        public bool		IsEquipCheck;
        
        /// <summary>
        /// 파츠에 추가할 모델링 코드
        /// </summary>
        public int		PartModelCode;
    }
}
