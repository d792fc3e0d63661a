/*
 * Holds one reward row tied to a stage: reward and stage codes, act and stage numbers, an item
 * count range, a drop rate, and enum values for class, equipment type and grade. The int and float
 * members use the same pairing as the stage record. Each setter stores a DataPacking.Packing
 * companion, and each getter checks the pair with DataPacking.IsHacking, calling
 * HackingQuitApplication on a mismatch before returning the value. The three enum members are
 * stored once and read without any check.
 */
using System;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class EliteStageReward
    {
        public const int MemberCount = 11;

        /// <summary>
        /// As in the stage record, each _Packing field is written only by its setter, from the
        /// matching _Original value.
        /// </summary>
        private int rewardGeneralCode_Original;
        private int rewardGeneralCode_Packing;
        private int stageGeneralCode_Original;
        private int stageGeneralCode_Packing;
        /// <summary>
        /// requiredClass has no companion. eClass is named without qualification because the using
        /// static import of Define.Character brings that class's nested types into scope.
        /// </summary>
        private eClass requiredClass_Original;
        private int act_Original;
        private int act_Packing;
        private int stageNo_Original;
        private int stageNo_Packing;
        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;
        /// <summary>
        /// itemMinCount and itemMaxCount are checked separately; nothing here requires the minimum
        /// to be at most the maximum.
        /// </summary>
        private int itemMinCount_Original;
        private int itemMinCount_Packing;
        private int itemMaxCount_Original;
        private int itemMaxCount_Packing;
        /// <summary>
        /// dropRate is a float pair with no range enforced, so any float, negative included, is
        /// stored and returned.
        /// </summary>
        private float dropRate_Original;
        private float dropRate_Packing;
        /// <summary>
        /// equipType and grade come through the Define.Item import and, like requiredClass, are
        /// unpaired.
        /// </summary>
        private eEquipType equipType_Original;
        private eGrade grade_Original;
        
        public int rewardGeneralCode
        {
            get
            {
                if ( DataPacking.IsHacking(rewardGeneralCode_Original, rewardGeneralCode_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return rewardGeneralCode_Original;
            }
            set
            {
                rewardGeneralCode_Original = value;
                rewardGeneralCode_Packing = DataPacking.Packing(rewardGeneralCode_Original);
            }
        }
        
        /// <summary>
        /// stageGeneralCode, act and stageNo are each checked independently. This class holds no
        /// reference to a stage record, so keeping them consistent with one is up to the code that
        /// fills them.
        /// </summary>
        public int stageGeneralCode
        {
            get
            {
                if ( DataPacking.IsHacking(stageGeneralCode_Original, stageGeneralCode_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return stageGeneralCode_Original;
            }
            set
            {
                stageGeneralCode_Original = value;
                stageGeneralCode_Packing = DataPacking.Packing(stageGeneralCode_Original);
            }
        }
        
        public eClass requiredClass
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
        
        public int act
        {
            get
            {
                // Same read check as the other paired members; a mismatch on act alone is enough
                // to trigger HackingQuitApplication.
                if ( DataPacking.IsHacking(act_Original, act_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return act_Original;
            }
            set
            {
                act_Original = value;
                act_Packing = DataPacking.Packing(act_Original);
            }
        }
        
        public int stageNo
        {
            get
            {
                if ( DataPacking.IsHacking(stageNo_Original, stageNo_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return stageNo_Original;
            }
            set
            {
                stageNo_Original = value;
                stageNo_Packing = DataPacking.Packing(stageNo_Original);
            }
        }
        
        public int generalTypeCode
        {
            get
            {
                if ( DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return generalTypeCode_Original;
            }
            set
            {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        
        public int itemMinCount
        {
            get
            {
                if ( DataPacking.IsHacking(itemMinCount_Original, itemMinCount_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return itemMinCount_Original;
            }
            set
            {
                itemMinCount_Original = value;
                itemMinCount_Packing = DataPacking.Packing(itemMinCount_Original);
            }
        }
        
        public int itemMaxCount
        {
            get
            {
                if ( DataPacking.IsHacking(itemMaxCount_Original, itemMaxCount_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return itemMaxCount_Original;
            }
            set
            {
                itemMaxCount_Original = value;
                itemMaxCount_Packing = DataPacking.Packing(itemMaxCount_Original);
            }
        }
        
        /// <summary>
        /// Called with two floats, so the float overloads of IsHacking and Packing are the ones in
        /// play for this member.
        /// </summary>
        public float dropRate
        {
            get
            {
                if ( DataPacking.IsHacking(dropRate_Original, dropRate_Packing) )
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return dropRate_Original;
            }
            set
            {
                dropRate_Original = value;
                dropRate_Packing = DataPacking.Packing(dropRate_Original);
            }
        }
        
        /// <summary>
        /// No IsHacking call here, because equipType has no companion field.
        /// </summary>
        public eEquipType equipType
        {
            get
            {
                return equipType_Original;
            }
            set
            {
                equipType_Original = value;
            }
        }
        
        /// <summary>
        /// grade is returned directly, with no check, as with the other enum members.
        /// </summary>
        public eGrade grade
        {
            get
            {
                return grade_Original;
            }
            set
            {
                grade_Original = value;
            }
        }
    }
}
