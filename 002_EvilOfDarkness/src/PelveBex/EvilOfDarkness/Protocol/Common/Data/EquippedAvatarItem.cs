using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장착된 개인 아바타 장비
	// </summary>
    public sealed class EquippedAvatarItem
	{
		// <summary>
		// 장비 슬롯 유형
		// </summary>
		public SByte equipSlotType;

		// <summary>
		// 개별 아바타 장비 식별 코드
		// </summary>
		public Int32 avatarItemCode;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquippedAvatarItem() { }

        // <summary>
        // 생성자
        // </summary>
        public EquippedAvatarItem(
			eEquipType equipSlotType,
			Int32 avatarItemCode
            )
        {
            // The eEquipType value is narrowed to SByte with an unchecked cast. Values above 127
            // wrap negative, for example 128 becomes -128.
            this.equipSlotType = (SByte)equipSlotType;
            this.avatarItemCode = avatarItemCode;
        }
	}
}
