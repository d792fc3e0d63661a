/*
 * Holds one alchemy recipe row: an id, item filters such as type, equip slot, set, inventory
 * target and grade, an upgrade level, a gold cost, a material group id, guardian stone
 * requirements and a result item group id. Each int column keeps a plain field plus a packed copy
 * from DataPacking.Packing; the setter fills both, and the getter hands the pair to
 * DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication when it returns true.
 * Links to other rows are plain int codes, so the row holds no object references and any lookup is
 * left to callers.
 */
using System;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AlchemyData
    /// </summary>
    [Serializable]
    public sealed class AlchemyData
    {
        /// <summary>
        /// Literal 15 equals the fifteen public properties below, counting the List&lt;int&gt;
        /// possibleConversionType as one column; it is not computed, so it must be edited by hand
        /// when a column is added or removed.
        /// </summary>
        public const int MemberCount = 15;

        #region Members
        /// <summary>
        /// Plain side of the pair; the packed twin is filled only by the setter, so a freshly
        /// constructed row holds 0 in both fields.
        /// </summary>
        private int alchemyId_Original = 0;

        private int alchemyId_Packing;

        public int alchemyId
        {
            get
            {
                // Checked on every get; whatever the check returns, the value handed back is
                // always alchemyId_Original.
                if (DataPacking.IsHacking(this.alchemyId_Original, this.alchemyId_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.alchemyId_Original;
            }
            set
            {
                // Assign before packing: the next line reads the field, so swapping the two lines
                // would pack the old value and leave the pair out of step for the next read.
                this.alchemyId_Original = value;
                this.alchemyId_Packing = DataPacking.Packing(this.alchemyId_Original);
            }
        }

        /// <summary>
        /// Enum, bool and list columns in this class (alchemyType, equipType, itemSetType,
        /// inventoryType, lorvitorItem, grade, possibleConversionType) are stored once and never
        /// checked.
        /// </summary>
        private eAlchemyType alchemyType_Original;

        public eAlchemyType alchemyType
        {
            get
            { 
                return this.alchemyType_Original;
            }
            set
            {
                this.alchemyType_Original = value;
            }
        }

        /// <summary>
        /// Starts null; the getter returns the stored list itself, so callers that add codes change
        /// this row, and its entries never go through DataPacking.
        /// </summary>
        private List<int> possibleConversionType_Original = null;

        public List<int> possibleConversionType
        {
            get
            { 
                return this.possibleConversionType_Original;
            }
            set
            {
                this.possibleConversionType_Original = value;
            }
        }

        /// <summary>
        /// Same plain-plus-packed pair as alchemyId; the same check and quit call repeat in every
        /// int getter below.
        /// </summary>
        private int itemDivision_Original = 0;

        private int itemDivision_Packing;

        public int itemDivision
        {
            get
            {
                if (DataPacking.IsHacking(this.itemDivision_Original, this.itemDivision_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.itemDivision_Original;
            }
            set
            {
                this.itemDivision_Original = value;
                this.itemDivision_Packing = DataPacking.Packing(this.itemDivision_Original);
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

        private eSetItemType itemSetType_Original;

        public eSetItemType itemSetType
        {
            get
            { 
                return this.itemSetType_Original;
            }
            set
            {
                this.itemSetType_Original = value;
            }
        }

        private TableEnum.eTargetInventoryType inventoryType_Original;

        public TableEnum.eTargetInventoryType inventoryType
        {
            get
            { 
                return this.inventoryType_Original;
            }
            set
            {
                this.inventoryType_Original = value;
            }
        }

        private bool lorvitorItem_Original = false;

        public bool lorvitorItem
        {
            get
            { 
                return this.lorvitorItem_Original;
            }
            set
            {
                this.lorvitorItem_Original = value;
            }
        }

        private eGrade grade_Original;

        public eGrade grade
        {
            get
            { 
                return this.grade_Original;
            }
            set
            {
                this.grade_Original = value;
            }
        }

        private int itemUpgradeLevel_Original = 0;

        private int itemUpgradeLevel_Packing;

        public int itemUpgradeLevel
        {
            get
            {
                if (DataPacking.IsHacking(this.itemUpgradeLevel_Original, this.itemUpgradeLevel_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.itemUpgradeLevel_Original;
            }
            set
            {
                this.itemUpgradeLevel_Original = value;
                this.itemUpgradeLevel_Packing = DataPacking.Packing(this.itemUpgradeLevel_Original);
            }
        }

        /// <summary>
        /// The packed copy is recomputed each time a cost is assigned; no range is enforced, so a
        /// zero or negative cost is stored and returned as given.
        /// </summary>
        private int alchemyGoldCost_Original = 0;

        private int alchemyGoldCost_Packing;

        public int alchemyGoldCost
        {
            get
            {
                if (DataPacking.IsHacking(this.alchemyGoldCost_Original, this.alchemyGoldCost_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.alchemyGoldCost_Original;
            }
            set
            {
                this.alchemyGoldCost_Original = value;
                this.alchemyGoldCost_Packing = DataPacking.Packing(this.alchemyGoldCost_Original);
            }
        }

        /// <summary>
        /// Int code with the same name as the key column of AlchemyMaterial; the row keeps no
        /// reference to that object, so any matching is done by callers.
        /// </summary>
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
        /// No rule here ties needGuardianStoneCount to guardianStoneLv; each pair is set and
        /// checked independently.
        /// </summary>
        private int needGuardianStoneCount_Original = 0;

        private int needGuardianStoneCount_Packing;

        public int needGuardianStoneCount
        {
            get
            {
                if (DataPacking.IsHacking(this.needGuardianStoneCount_Original, this.needGuardianStoneCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.needGuardianStoneCount_Original;
            }
            set
            {
                this.needGuardianStoneCount_Original = value;
                this.needGuardianStoneCount_Packing = DataPacking.Packing(this.needGuardianStoneCount_Original);
            }
        }

        private int guardianStoneLv_Original = 0;

        private int guardianStoneLv_Packing;

        public int guardianStoneLv
        {
            get
            {
                if (DataPacking.IsHacking(this.guardianStoneLv_Original, this.guardianStoneLv_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.guardianStoneLv_Original;
            }
            set
            {
                this.guardianStoneLv_Original = value;
                this.guardianStoneLv_Packing = DataPacking.Packing(this.guardianStoneLv_Original);
            }
        }

        /// <summary>
        /// Stored as an int code only; nothing here checks it against any other table.
        /// </summary>
        private int resultItemGroupId_Original = 0;

        private int resultItemGroupId_Packing;

        public int resultItemGroupId
        {
            get
            {
                if (DataPacking.IsHacking(this.resultItemGroupId_Original, this.resultItemGroupId_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.resultItemGroupId_Original;
            }
            set
            {
                this.resultItemGroupId_Original = value;
                this.resultItemGroupId_Packing = DataPacking.Packing(this.resultItemGroupId_Original);
            }
        }

        #endregion
    }
}
