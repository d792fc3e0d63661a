namespace PelveBex.EvilOfDarkness.Data
{
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// [ 캐릭터 아바타, 장착 장비 ]
    /// </summary>
    [System.Serializable]
    public sealed class CharacterItemData
    {
        // 캐릭터 코드
        public int		CharacterGeneralTypeCode;
        /// <summary>
        /// Level starts at 1 and title at empty so an unset record shows a valid level and no
        /// title.
        /// </summary>
        public int		m_nLevel = 1;
        public string		m_strTitle = string.Empty;
        /// <summary>
        /// Zero when the field is not sent.
        /// </summary>
        public int		m_nGuardianLevel;

        /// <summary>
        /// 정령 상태
        /// enum eCombat_AnimState
        /// </summary>
        public int m_userState;

        /// <summary>
        /// 길드 칭호 색깔
        /// </summary>
        public int m_nTitleColor;
    
        /// <summary>
        /// 아바타 장착 슬롯
        /// </summary>
        public List<CharacterDataInfo> AvatarRack = new List<CharacterDataInfo>();

        /// <summary>
        /// 아이템 장착 슬롯
        /// </summary>
        public List<CharacterDataInfo> ItemRack = new List<CharacterDataInfo>();
    }
}
