/*
 * Stores an enchant row whose paired columns move together: each setter writes the value and then
 * recomputes its copy with DataPacking.Packing. Each getter passes value and copy to
 * DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication on a true result
 * before returning the value. Code that fills a row must use the setters rather than the backing
 * fields, or a pair is left holding the copy of an earlier value.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// A row of the enchant table. The integer and float columns are packed and checked. lorvitorItem,
    /// equipType and grade are plain fields with no packed copy, so they are never checked.
    /// </summary>
    [Serializable]
    public sealed class ItemLorvitorEnchant
    {
        /// <summary>
        /// Counts every public property, three unpaired and seven paired, for ten.
        /// </summary>
        public const int MemberCount = 10;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;
        private bool lorvitorItem_Original;
        private eEquipType equipType_Original;
        private Define.Item.eGrade grade_Original;
        /// <summary>
        /// Each int and float column below comes as an _Original and _Packing pair. A new column
        /// needs both fields plus a getter and setter of the same shape.
        /// </summary>
        private int valueFlag_Original;
        private int valueFlag_Packing;
        private float valueRecalculate_Original;
        private float valueRecalculate_Packing;
        private int valuePencentage_Original;
        private int valuePencentage_Packing;
        private float lorvitorGradeEnchantRate_Original;
        private float lorvitorGradeEnchantRate_Packing;
        private int enchantMaterialGtc_Original;
        private int enchantMaterialGtc_Packing;
        private int enchantMaterialCounts_Original;
        private int enchantMaterialCounts_Packing;

        public int generalTypeCode
        {
            get { 
                if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return generalTypeCode_Original;
            }
            // Order matters here: the copy is computed from the field just written, so it always
            // matches the value now stored.
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
            }
        }

        public bool lorvitorItem
        {
            get { return lorvitorItem_Original; }
            set { lorvitorItem_Original = value; }
        }

        public eEquipType equipType
        {
            get { return equipType_Original; }
            set { equipType_Original = value; }
        }

        public Define.Item.eGrade grade
        {
            get { return grade_Original; }
            set { grade_Original = value; }
        }

        public int valueFlag
        {
            // A true result from IsHacking leads only to the HackingQuitApplication call, and no
            // value other than the stored one is ever returned from here.
            get { 
                if(DataPacking.IsHacking(valueFlag_Original, valueFlag_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return valueFlag_Original;
            }
            set {
                valueFlag_Original = value;
                valueFlag_Packing = DataPacking.Packing( valueFlag_Original );
            }
        }

        /// <summary>
        /// Float columns use float pairs, so the packed copy keeps the float type of its value.
        /// </summary>
        public float valueRecalculate
        {
            get { 
                if(DataPacking.IsHacking(valueRecalculate_Original, valueRecalculate_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return valueRecalculate_Original;
            }
            set {
                valueRecalculate_Original = value;
                valueRecalculate_Packing = DataPacking.Packing( valueRecalculate_Original );
            }
        }

        /// <summary>
        /// Reading before the setter has run checks the pair as default-initialised, both 0, and
        /// whether that passes is decided in DataPacking.
        /// </summary>
        public int valuePencentage
        {
            get { 
                if(DataPacking.IsHacking(valuePencentage_Original, valuePencentage_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return valuePencentage_Original;
            }
            set {
                valuePencentage_Original = value;
                valuePencentage_Packing = DataPacking.Packing( valuePencentage_Original );
            }
        }

        public float lorvitorGradeEnchantRate
        {
            get { 
                if(DataPacking.IsHacking(lorvitorGradeEnchantRate_Original, lorvitorGradeEnchantRate_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return lorvitorGradeEnchantRate_Original;
            }
            set {
                lorvitorGradeEnchantRate_Original = value;
                lorvitorGradeEnchantRate_Packing = DataPacking.Packing( lorvitorGradeEnchantRate_Original );
            }
        }

        public int enchantMaterialGtc
        {
            get { 
                if(DataPacking.IsHacking(enchantMaterialGtc_Original, enchantMaterialGtc_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return enchantMaterialGtc_Original;
            }
            set {
                enchantMaterialGtc_Original = value;
                enchantMaterialGtc_Packing = DataPacking.Packing( enchantMaterialGtc_Original );
            }
        }

        /// <summary>
        /// As with every paired column, a write straight to enchantMaterialCounts_Original would
        /// leave enchantMaterialCounts_Packing holding the copy of the old value.
        /// </summary>
        public int enchantMaterialCounts
        {
            get { 
                if(DataPacking.IsHacking(enchantMaterialCounts_Original, enchantMaterialCounts_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return enchantMaterialCounts_Original;
            }
            set {
                enchantMaterialCounts_Original = value;
                enchantMaterialCounts_Packing = DataPacking.Packing( enchantMaterialCounts_Original );
            }
        }
    }
}
