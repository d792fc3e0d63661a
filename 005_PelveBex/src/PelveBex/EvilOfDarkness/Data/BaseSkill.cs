namespace PelveBex.EvilOfDarkness.Data
{
    /// <summary>
    /// 스킬 정보
    /// </summary>
    [System.Serializable]
    public sealed class BaseSkill
    {
        /// <summary>
        /// 스킬 타입
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 스킬 계열
        /// </summary>
        public int Class { get; set; }

        /// <summary>
        /// 스킬 설명
        /// </summary>
        public string Description { get; set; }
    }
}
