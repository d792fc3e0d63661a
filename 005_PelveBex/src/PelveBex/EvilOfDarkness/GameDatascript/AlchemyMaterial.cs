/*
 * Holds one alchemy material group: an alchemyMaterialGroupId and a list of Unit entries, each
 * naming a material item type code and a count. The int columns follow the plain-plus-packed
 * pattern, checked through DataPacking.IsHacking on every read, while unitList is stored once and
 * returned as the same List instance.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AlchemyMaterial
    /// </summary>
    [Serializable]
    public sealed class AlchemyMaterial
    {
        /// <summary>
        /// Literal 3 matches alchemyMaterialGroupId plus the two Unit columns; unitList itself is
        /// not counted, and the number is not computed.
        /// </summary>
        public const int MemberCount = 3;

        #region Members
        private int alchemyMaterialGroupId_Original = 0;

        private int alchemyMaterialGroupId_Packing;

        public int alchemyMaterialGroupId
        {
            get
            {
                if (DataPacking.IsHacking(this.alchemyMaterialGroupId_Original, this.alchemyMaterialGroupId_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.alchemyMaterialGroupId_Original;
            }
            set
            {
                this.alchemyMaterialGroupId_Original = value;
                this.alchemyMaterialGroupId_Packing = DataPacking.Packing(this.alchemyMaterialGroupId_Original);
            }
        }

        /// <summary>
        /// Null until assigned, and handed out by reference, so a caller's changes to the list
        /// alter this group directly.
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

        /// <summary>
        /// One material line; each setter refreshes its packed copy, and nothing stops
        /// materialItemCount from being zero or negative.
        /// </summary>
        [Serializable]
        public sealed class Unit
        {
        
            #region Members
            private int materialItemTypeCode_Original = 0;

            private int materialItemTypeCode_Packing;

            public int materialItemTypeCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.materialItemTypeCode_Original, this.materialItemTypeCode_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.materialItemTypeCode_Original;
                }
                set
                {
                    this.materialItemTypeCode_Original = value;
                    this.materialItemTypeCode_Packing = DataPacking.Packing(this.materialItemTypeCode_Original);
                }
            }

            private int materialItemCount_Original = 0;

            private int materialItemCount_Packing;

            public int materialItemCount
            {
                get
                {
                    if (DataPacking.IsHacking(this.materialItemCount_Original, this.materialItemCount_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.materialItemCount_Original;
                }
                set
                {
                    this.materialItemCount_Original = value;
                    this.materialItemCount_Packing = DataPacking.Packing(this.materialItemCount_Original);
                }
            }

            #endregion
        }
        

    }
}
