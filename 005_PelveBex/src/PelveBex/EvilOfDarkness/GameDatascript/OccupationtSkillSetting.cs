/*
 * Stores a skill setting record laid out like OccupationSkillSetting but without
 * System.Serializable. skillCode and occupationSkillSettingLv keep a plain value plus a
 * DataPacking.Packing companion, checked through DataPacking.IsHacking on every read. skillType
 * and requiredClass are single enum fields read and written directly.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    public sealed class OccupationtSkillSetting
    {		
        public const int MemberCount = 4;
		
		int skillCode_Original;
		int skillCode_Packing;
		TableEnum.eSkillType skillType_Original;
		/// <summary>
		/// The enum members skip both the pair and the check, so their getters cannot call
		/// HackingQuitApplication.
		/// </summary>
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
        /// <summary>
        /// The level is an unchecked int, so zero or negative levels are stored as given.
        /// </summary>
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
