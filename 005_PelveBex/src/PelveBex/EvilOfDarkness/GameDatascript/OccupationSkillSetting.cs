/*
 * Stores one skill setting record. skillCode and occupationSkillSettingLv use the packed-pair
 * pattern: the setter stores DataPacking.Packing of the value, and the getter checks the pair
 * through DataPacking.IsHacking before returning. skillType and requiredClass are enum values kept
 * in a single field each.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [System.Serializable]
    public sealed class OccupationSkillSetting
    {		
        /// <summary>
        /// Counts all four properties, including the two unpacked enum ones.
        /// </summary>
        public const int MemberCount = 4;
		
		int skillCode_Original;
		int skillCode_Packing;
		/// <summary>
		/// Unlike the int members, the two enum members have no _Packing companion, so their
		/// getters return the field directly with no IsHacking check and can never trigger
		/// HackingQuitApplication.
		/// </summary>
		TableEnum.eSkillType skillType_Original;
		Define.Character.eClass requiredClass_Original;
		int occupationSkillSettingLv_Original;
		int occupationSkillSettingLv_Packing;
		
        public int skillCode
        {
            get 
            {
				if (DataPacking.IsHacking(skillCode_Original, skillCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return skillCode_Original;
            }
			set
			{
                skillCode_Original = value;
                skillCode_Packing = DataPacking.Packing(skillCode_Original);
			}
        }
        public TableEnum.eSkillType skillType
        {
            get 
            {
                return skillType_Original;
            }
			set
			{
                skillType_Original = value;
			}
        }
        public Define.Character.eClass requiredClass
        {
            get 
            {
                return requiredClass_Original;
            }
			set
			{
                requiredClass_Original = value;
			}
        }
        public int occupationSkillSettingLv
        {
            get 
            {
				if (DataPacking.IsHacking(occupationSkillSettingLv_Original, occupationSkillSettingLv_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return occupationSkillSettingLv_Original;
            }
			set
			{
                occupationSkillSettingLv_Original = value;
                occupationSkillSettingLv_Packing = DataPacking.Packing(occupationSkillSettingLv_Original);
			}
        }
    }
}
