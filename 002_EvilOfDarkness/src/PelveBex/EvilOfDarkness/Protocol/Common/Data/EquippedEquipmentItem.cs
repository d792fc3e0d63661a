using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장착된 장비
	// </summary>
    public class EquippedEquipmentItem
	{
		// <summary>
		// 장비 슬롯 유형
		// </summary>
		public SByte equipSlotType;
		
		// <summary>
		// 장비 식별자
		// </summary>
		public UInt64 itemId;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquippedEquipmentItem() { }

        // <summary>
        // 생성자
        // </summary>
        public EquippedEquipmentItem(
			eEquipType equipSlotType,
			UInt64 itemId
            )
        {
            // The equip slot enum is narrowed to SByte without a check.
            this.equipSlotType = (SByte)equipSlotType;
            this.itemId = itemId;
        }
	}
}
