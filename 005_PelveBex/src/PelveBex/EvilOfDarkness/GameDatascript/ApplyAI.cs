/*
 * Holds one AI rule set keyed by applyAiCode, with a list of ApplyCode entries that each carry an
 * AI type, a skill index, a skill type, a radius, a count, a count type, a value and a condition
 * rate. All int columns keep a plain field beside a packed copy: the setter assigns the plain
 * field and then packs it, and the getter passes both to DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication when it returns true. The skill type enum and the list
 * are stored once and read without a check.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : ApplyAI
    /// </summary>
    [Serializable]
    public sealed class ApplyAI
    {
        /// <summary>
        /// Literal 9 matches applyAiCode plus the eight ApplyCode columns; applyCodeList is not
        /// counted, and the number is not computed.
        /// </summary>
        public const int MemberCount = 9;

        #region Members
        private int applyAiCode_Original = 0;

        private int applyAiCode_Packing;

        public int applyAiCode
        {
            get
            {
                if (DataPacking.IsHacking(this.applyAiCode_Original, this.applyAiCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.applyAiCode_Original;
            }
            set
            {
                this.applyAiCode_Original = value;
                this.applyAiCode_Packing = DataPacking.Packing(this.applyAiCode_Original);
            }
        }

        /// <summary>
        /// Null until assigned, so readers iterating it must handle null; its entries are shared
        /// with whoever else holds the list.
        /// </summary>
        private List<ApplyCode> applyCodeList_Original = null;

        public List<ApplyCode> applyCodeList
        {
            get
            { 
                return this.applyCodeList_Original;
            }
            set
            {
                this.applyCodeList_Original = value;
            }
        }

        #endregion

        /// <summary>
        /// One rule entry; each of its seven int columns repeats the same get-check and set-pack
        /// sequence, so changing the pattern means editing all seven.
        /// </summary>
        [Serializable]
        public sealed class ApplyCode
        {
        
            #region Members
            private int applyAItype_Original = 0;

            private int applyAItype_Packing;

            public int applyAItype
            {
                get
                {
                    if (DataPacking.IsHacking(this.applyAItype_Original, this.applyAItype_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.applyAItype_Original;
                }
                set
                {
                    this.applyAItype_Original = value;
                    this.applyAItype_Packing = DataPacking.Packing(this.applyAItype_Original);
                }
            }

            private int useSkillIndex_Original = 0;

            private int useSkillIndex_Packing;

            public int useSkillIndex
            {
                get
                {
                    if (DataPacking.IsHacking(this.useSkillIndex_Original, this.useSkillIndex_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.useSkillIndex_Original;
                }
                set
                {
                    this.useSkillIndex_Original = value;
                    this.useSkillIndex_Packing = DataPacking.Packing(this.useSkillIndex_Original);
                }
            }

            /// <summary>
            /// Enum column with no packed twin, so it is read straight from the field.
            /// </summary>
            private TableEnum.eSkillType applyAiSkillType_Original;

            public TableEnum.eSkillType applyAiSkillType
            {
                get
                { 
                    return this.applyAiSkillType_Original;
                }
                set
                {
                    this.applyAiSkillType_Original = value;
                }
            }

            /// <summary>
            /// No range is enforced: a zero or negative radius is stored and returned as given.
            /// </summary>
            private int applyRadius_Original = 0;

            private int applyRadius_Packing;

            public int applyRadius
            {
                get
                {
                    if (DataPacking.IsHacking(this.applyRadius_Original, this.applyRadius_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.applyRadius_Original;
                }
                set
                {
                    this.applyRadius_Original = value;
                    this.applyRadius_Packing = DataPacking.Packing(this.applyRadius_Original);
                }
            }

            private int applyCount_Original = 0;

            private int applyCount_Packing;

            public int applyCount
            {
                get
                {
                    if (DataPacking.IsHacking(this.applyCount_Original, this.applyCount_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.applyCount_Original;
                }
                set
                {
                    this.applyCount_Original = value;
                    this.applyCount_Packing = DataPacking.Packing(this.applyCount_Original);
                }
            }

            private int countType_Original = 0;

            private int countType_Packing;

            public int countType
            {
                get
                {
                    if (DataPacking.IsHacking(this.countType_Original, this.countType_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.countType_Original;
                }
                set
                {
                    this.countType_Original = value;
                    this.countType_Packing = DataPacking.Packing(this.countType_Original);
                }
            }

            /// <summary>
            /// Holds a single int despite its name, packed and checked like the other columns.
            /// </summary>
            private int values_Original = 0;

            private int values_Packing;

            public int values
            {
                get
                {
                    if (DataPacking.IsHacking(this.values_Original, this.values_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.values_Original;
                }
                set
                {
                    this.values_Original = value;
                    this.values_Packing = DataPacking.Packing(this.values_Original);
                }
            }

            /// <summary>
            /// Stored as a plain int; nothing here limits it to any percentage range.
            /// </summary>
            private int conditionRate_Original = 0;

            private int conditionRate_Packing;

            public int conditionRate
            {
                get
                {
                    if (DataPacking.IsHacking(this.conditionRate_Original, this.conditionRate_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }
                    return this.conditionRate_Original;
                }
                set
                {
                    this.conditionRate_Original = value;
                    this.conditionRate_Packing = DataPacking.Packing(this.conditionRate_Original);
                }
            }

            #endregion
        }
        

    }
}
