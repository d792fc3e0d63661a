/*
 * Holds one passive skill row: identity and text codes, character and icon codes, unlock and level
 * limits, a skill point cost, and an option code with a float base value and step. All twelve
 * values use paired fields: the setter stores the value and its DataPacking.Packing copy. The
 * getter checks them with DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication on a mismatch before returning the original. Nothing
 * here combines optionBaseValue with optionUpAdd; the class only holds them.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
    public sealed class PassiveSkill
    {
        /// <summary>
        /// Each getter here does the same work, checking first and then returning the original, so
        /// every read costs one IsHacking call.
        /// </summary>
        public int skillCode
		{
			get
			{
				if( DataPacking.IsHacking(skillCode_Original, skillCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return skillCode_Original;
			}
			set
			{
				skillCode_Original = value;
				// Packing reads skillCode_Original after it is assigned, so the copy is derived
				// from the new value, not the old one.
				skillCode_Packing = DataPacking.Packing(skillCode_Original);
			}
		}
		
        public int skillNameTextCode
		{
			get
			{
				if( DataPacking.IsHacking(skillNameTextCode_Original, skillNameTextCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return skillNameTextCode_Original;
			}
			set
			{
				skillNameTextCode_Original = value;
				skillNameTextCode_Packing = DataPacking.Packing(skillNameTextCode_Original);
			}
		}
		
        public int skillDescTextCode
		{
			get
			{
				if( DataPacking.IsHacking(skillDescTextCode_Original, skillDescTextCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return skillDescTextCode_Original;
			}
			set
			{
				skillDescTextCode_Original = value;
				skillDescTextCode_Packing = DataPacking.Packing(skillDescTextCode_Original);
			}
		}
		
        /// <summary>
        /// characterCode is stored as given and not validated here.
        /// </summary>
        public int characterCode
		{
			get
			{
				if( DataPacking.IsHacking(characterCode_Original, characterCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return characterCode_Original;
			}
			set
			{
				characterCode_Original = value;
				characterCode_Packing = DataPacking.Packing(characterCode_Original);
			}
		}
		
        /// <summary>
        /// iconImageCode repeats the int pair scheme, and the value is not checked against any
        /// range.
        /// </summary>
        public int iconImageCode
		{
			get
			{
				if( DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return iconImageCode_Original;
			}
			set
			{
				iconImageCode_Original = value;
				iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
			}
		}
		
        /// <summary>
        /// openLevel and skillLevelLimit are separate pairs, and the class neither relates them nor
        /// bounds them.
        /// </summary>
        public int openLevel
		{
			get
			{
				if( DataPacking.IsHacking(openLevel_Original, openLevel_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return openLevel_Original;
			}
			set
			{
				openLevel_Original = value;
				openLevel_Packing = DataPacking.Packing(openLevel_Original);
			}
		}
		
        public int skillLevelLimit
		{
			get
			{
				if( DataPacking.IsHacking(skillLevelLimit_Original, skillLevelLimit_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return skillLevelLimit_Original;
			}
			set
			{
				skillLevelLimit_Original = value;
				skillLevelLimit_Packing = DataPacking.Packing(skillLevelLimit_Original);
			}
		}
		
        /// <summary>
        /// needSkillPointType and needSkillPoint are stored apart, so setting one leaves the
        /// other's pair untouched.
        /// </summary>
        public int needSkillPointType
		{
			get
			{
				if( DataPacking.IsHacking(needSkillPointType_Original, needSkillPointType_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return needSkillPointType_Original;
			}
			set
			{
				needSkillPointType_Original = value;
				needSkillPointType_Packing = DataPacking.Packing(needSkillPointType_Original);
			}
		}
		
        public int needSkillPoint
		{
			get
			{
				if( DataPacking.IsHacking(needSkillPoint_Original, needSkillPoint_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return needSkillPoint_Original;
			}
			set
			{
				needSkillPoint_Original = value;
				needSkillPoint_Packing = DataPacking.Packing(needSkillPoint_Original);
			}
		}
		
        /// <summary>
        /// optionCode is kept as a plain int pair and is not resolved against any option table
        /// here.
        /// </summary>
        public int optionCode
		{
			get
			{
				if( DataPacking.IsHacking(optionCode_Original, optionCode_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionCode_Original;
			}
			set
			{
				optionCode_Original = value;
				optionCode_Packing = DataPacking.Packing(optionCode_Original);
			}
		}
		
        /// <summary>
        /// This float pair is packed through the float overload of DataPacking.Packing into a float
        /// field.
        /// </summary>
        public float optionBaseValue
		{
			get
			{
				if( DataPacking.IsHacking(optionBaseValue_Original, optionBaseValue_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionBaseValue_Original;
			}
			set
			{
				optionBaseValue_Original = value;
				optionBaseValue_Packing = DataPacking.Packing(optionBaseValue_Original);
			}
		}
		
        /// <summary>
        /// Stored on its own; the class applies no formula to it.
        /// </summary>
        public float optionUpAdd
		{
			get
			{
				if( DataPacking.IsHacking(optionUpAdd_Original, optionUpAdd_Packing) )
				{
					EodGameManager.Get.HackingQuitApplication( String.Empty );
				}
                return optionUpAdd_Original;
			}
			set
			{
				optionUpAdd_Original = value;
				optionUpAdd_Packing = DataPacking.Packing(optionUpAdd_Original);
			}
		}
		
		/// <summary>
		/// Twelve plain-and-packed pairs, one per property. Writing either half directly, without
		/// the setter, leaves the pair out of step for the next get.
		/// </summary>
		private int skillCode_Original;
		private int skillCode_Packing;
		private int skillNameTextCode_Original;
		private int skillNameTextCode_Packing;
		private int skillDescTextCode_Original;
		private int skillDescTextCode_Packing;
		private int characterCode_Original;
		private int characterCode_Packing;
		private int iconImageCode_Original;
		private int iconImageCode_Packing;
		private int openLevel_Original;
		private int openLevel_Packing;
		private int skillLevelLimit_Original;
		private int skillLevelLimit_Packing;
		private int needSkillPointType_Original;
		private int needSkillPointType_Packing;
		private int needSkillPoint_Original;
		private int needSkillPoint_Packing;
		private int optionCode_Original;
		private int optionCode_Packing;
		private float optionBaseValue_Original;
		private float optionBaseValue_Packing;
		private float optionUpAdd_Original;
		private float optionUpAdd_Packing;

        /// <summary>
        /// Equals the twelve public properties, skillCode through optionUpAdd.
        /// </summary>
        public const int MemberCount = 12;
    }
}
