/*
 * Holds one alchemy result group keyed by gachaItemGroupCode, with a list of Unit entries that
 * give an item code, a count, a required class, an equip type and a float groupRate. Int and float
 * columns each keep a plain field and a packed copy from DataPacking.Packing, checked by
 * DataPacking.IsHacking on every read, with EodGameManager.Get.HackingQuitApplication called when
 * it returns true. Enum columns and the list are stored once and not checked.
 */
using System;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AlchemyResultItemGroup
    /// </summary>
    [Serializable]
    public sealed class AlchemyResultItemGroup
    {
        /// <summary>
        /// Literal 6 matches gachaItemGroupCode plus the five Unit columns, leaving unitList out;
        /// update it by hand when columns change.
        /// </summary>
        public const int MemberCount = 6;

        #region Members
        private int gachaItemGroupCode_Original = 0;

        private int gachaItemGroupCode_Packing;

        public int gachaItemGroupCode
        {
            get
            {
                if (DataPacking.IsHacking(this.gachaItemGroupCode_Original, this.gachaItemGroupCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.gachaItemGroupCode_Original;
            }
            set
            {
                this.gachaItemGroupCode_Original = value;
                this.gachaItemGroupCode_Packing = DataPacking.Packing(this.gachaItemGroupCode_Original);
            }
        }

        /// <summary>
        /// Null until assigned; returned as the stored instance, so entries added by callers are
        /// not checked.
        /// </summary>
        private List<Unit> unitList_Original = null;

        public List<Unit> unitList
        {
            get
            { 
                return this.unitList_Original;
            }
            set
            {
                this.unitList_Original = value;
            }
        }

        #endregion

        [Serializable]
        public sealed class Unit
        {
        
            #region Members
            private int itemCode_Original = 0;

            private int itemCode_Packing;

            public int itemCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.itemCode_Original, this.itemCode_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.itemCode_Original;
                }
                set
                {
                    this.itemCode_Original = value;
                    this.itemCode_Packing = DataPacking.Packing(this.itemCode_Original);
                }
            }

            private int itemCount_Original = 0;

            private int itemCount_Packing;

            public int itemCount
            {
                get
                {
                    if (DataPacking.IsHacking(this.itemCount_Original, this.itemCount_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.itemCount_Original;
                }
                set
                {
                    this.itemCount_Original = value;
                    this.itemCount_Packing = DataPacking.Packing(this.itemCount_Original);
                }
            }

            private eClass requiredClass_Original;

            public eClass requiredClass
            {
                get
                { 
                    return this.requiredClass_Original;
                }
                set
                {
                    this.requiredClass_Original = value;
                }
            }

            private eEquipType equipType_Original;

            public eEquipType equipType
            {
                get
                { 
                    return this.equipType_Original;
                }
                set
                {
                    this.equipType_Original = value;
                }
            }

            /// <summary>
            /// Unlike the int columns, the packed field here is a float too, so DataPacking.Packing
            /// and DataPacking.IsHacking are called with float arguments for this column.
            /// </summary>
            private float groupRate_Original = 0f;

            private float groupRate_Packing;

            /// <summary>
            /// Nothing here requires the groupRate values of a group's units to add up to any
            /// total; each unit's rate is stored as given.
            /// </summary>
            public float groupRate
            {
                get
                {
                    if (DataPacking.IsHacking(this.groupRate_Original, this.groupRate_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.groupRate_Original;
                }
                set
                {
                    this.groupRate_Original = value;
                    this.groupRate_Packing = DataPacking.Packing(this.groupRate_Original);
                }
            }

            #endregion
        }
        

    }
}
