/*
 * Holds one row of six int values, each kept as a plain field and a DataPacking twin. None of the
 * members is stored plainly, so every read in this class goes through DataPacking.IsHacking. A
 * true result leads to a call to EodGameManager.Get.HackingQuitApplication(String.Empty) before
 * the plain value is returned. Setters store the value first and then pack it, so each member
 * should be assigned through its property before being read.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class CharacterGuardianLevel
    {
        /// <summary>
        /// Matches the six properties declared below.
        /// </summary>
        public const int MemberCount = 6;

        /// <summary>
        /// All six are int pairs, so only the int overloads of Packing and IsHacking are used in
        /// this class.
        /// </summary>
        private int guardianlevel_Original;private int guardianlevel_Packing;
        private int gAccumulationExp_Original;private int gAccumulationExp_Packing;
        private int gNeedNextExp_Original;private int gNeedNextExp_Packing;
        private int gSkillDision_Original;private int gSkillDision_Packing;
        private int gRewardSkillPoint_Original;private int gRewardSkillPoint_Packing;
        private int nicknameEmblem_Original;private int nicknameEmblem_Packing;

        public int guardianlevel
        {
            get
            {
                if (DataPacking.IsHacking(guardianlevel_Original, guardianlevel_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return guardianlevel_Original;
            }
            set
            {	
                guardianlevel_Original = value;
                guardianlevel_Packing = DataPacking.Packing(guardianlevel_Original);
            }
        }
        public int gAccumulationExp
        {
            get
            {
                // Each getter checks only its own pair; nothing here compares gAccumulationExp
                // with gNeedNextExp or any other member.
                if (DataPacking.IsHacking(gAccumulationExp_Original, gAccumulationExp_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return gAccumulationExp_Original;
            }
            set
            {	
                gAccumulationExp_Original = value;
                gAccumulationExp_Packing = DataPacking.Packing(gAccumulationExp_Original);
            }
        }
        public int gNeedNextExp
        {
            get
            {
                if (DataPacking.IsHacking(gNeedNextExp_Original, gNeedNextExp_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return gNeedNextExp_Original;
            }
            set
            {	
                // Example: setting gNeedNextExp to 100 stores 100, then stores
                // DataPacking.Packing(100) in the twin; a later read compares the two and returns
                // 100.
                gNeedNextExp_Original = value;
                gNeedNextExp_Packing = DataPacking.Packing(gNeedNextExp_Original);
            }
        }
        public int gSkillDision
        {
            get
            {
                if (DataPacking.IsHacking(gSkillDision_Original, gSkillDision_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return gSkillDision_Original;
            }
            set
            {	
                gSkillDision_Original = value;
                gSkillDision_Packing = DataPacking.Packing(gSkillDision_Original);
            }
        }
        public int gRewardSkillPoint
        {
            get
            {
                if (DataPacking.IsHacking(gRewardSkillPoint_Original, gRewardSkillPoint_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return gRewardSkillPoint_Original;
            }
            set
            {	
                gRewardSkillPoint_Original = value;
                gRewardSkillPoint_Packing = DataPacking.Packing(gRewardSkillPoint_Original);
            }
        }
        public int nicknameEmblem
        {
            get
            {
                if (DataPacking.IsHacking(nicknameEmblem_Original, nicknameEmblem_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                // Returned only after its own pair check, like every other member here.
                return nicknameEmblem_Original;
            }
            set
            {	
                nicknameEmblem_Original = value;
                nicknameEmblem_Packing = DataPacking.Packing(nicknameEmblem_Original);
            }
        }
    }
}
