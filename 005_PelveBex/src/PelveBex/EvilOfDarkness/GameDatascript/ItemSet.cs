/*
 * Holds one set row: a type code, then three tiers each made of a set count, an option division
 * and an option value, then a name text key and an icon image code. All twelve are ints, each kept
 * as a plain value plus the packed copy DataPacking.Packing produces, and each setter writes both
 * together. Each getter checks its pair with DataPacking.IsHacking, calls
 * EodGameManager.Get.HackingQuitApplication if that returns true, and then returns the plain
 * value. The tiers are separate properties rather than a list, so reading all three tiers means
 * nine reads, each with its own check.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class ItemSet
    {
        /// <summary>
        /// Twelve, one per public property: the type code, three tiers of three, the name key and
        /// the icon code (1 + 9 + 2).
        /// </summary>
        public const int MemberCount = 12;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        /// <summary>
        /// These are the tier 1 fields. Tiers 2 and 3 repeat the same three pairs with suffix 2 and
        /// 3, and nothing here ties one tier's values to another's.
        /// </summary>
        private int setCount1_Original;
        private int setCount1_Packing;

        private int optionDivision1_Original;
        private int optionDivision1_Packing;

        private int optionValue1_Original;
        private int optionValue1_Packing;

        private int setCount2_Original;
        private int setCount2_Packing;

        private int optionDivision2_Original;
        private int optionDivision2_Packing;

        private int optionValue2_Original;
        private int optionValue2_Packing;

        private int setCount3_Original;
        private int setCount3_Packing;

        private int optionDivision3_Original;
        private int optionDivision3_Packing;

        private int optionValue3_Original;
        private int optionValue3_Packing;

        /// <summary>
        /// Kept as an int pair like the numeric columns, so the text key is checked on every read.
        /// </summary>
        private int nameTextKey_Original;
        private int nameTextKey_Packing;

        private int iconImageCode_Original;
        private int iconImageCode_Packing;

        public int generalTypeCode
        {
            get { 
                // IsHacking receives the plain value first and the packed copy second, the same
                // order every getter in this file uses.
                if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return generalTypeCode_Original;
            }
            // Writes the value before packing it. Swapping the two lines would pack the previous
            // value and leave the pair mismatched.
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
            }
        }

        public int setCount1
        {
            get { 
                if(DataPacking.IsHacking(setCount1_Original, setCount1_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return setCount1_Original;
            }
            // Each assignment replaces both halves, so the pair reflects only the latest value.
            set {
                setCount1_Original = value;
                setCount1_Packing = DataPacking.Packing( setCount1_Original );
            }
        }

        public int optionDivision1
        {
            get { 
                if(DataPacking.IsHacking(optionDivision1_Original, optionDivision1_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionDivision1_Original;
            }
            set {
                optionDivision1_Original = value;
                optionDivision1_Packing = DataPacking.Packing( optionDivision1_Original );
            }
        }

        public int optionValue1
        {
            get { 
                if(DataPacking.IsHacking(optionValue1_Original, optionValue1_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionValue1_Original;
            }
            set {
                optionValue1_Original = value;
                optionValue1_Packing = DataPacking.Packing( optionValue1_Original );
            }
        }

        public int setCount2
        {
            get { 
                if(DataPacking.IsHacking(setCount2_Original, setCount2_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return setCount2_Original;
            }
            set {
                setCount2_Original = value;
                setCount2_Packing = DataPacking.Packing( setCount2_Original );
            }
        }

        public int optionDivision2
        {
            get { 
                if(DataPacking.IsHacking(optionDivision2_Original, optionDivision2_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionDivision2_Original;
            }
            set {
                optionDivision2_Original = value;
                optionDivision2_Packing = DataPacking.Packing( optionDivision2_Original );
            }
        }

        public int optionValue2
        {
            get { 
                if(DataPacking.IsHacking(optionValue2_Original, optionValue2_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionValue2_Original;
            }
            // Like the other setters, this keeps tier 2's value and packed copy in step only when
            // it is called. Direct field writes skip it.
            set {
                optionValue2_Original = value;
                optionValue2_Packing = DataPacking.Packing( optionValue2_Original );
            }
        }

        public int setCount3
        {
            get { 
                if(DataPacking.IsHacking(setCount3_Original, setCount3_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return setCount3_Original;
            }
            set {
                setCount3_Original = value;
                setCount3_Packing = DataPacking.Packing( setCount3_Original );
            }
        }

        public int optionDivision3
        {
            get { 
                if(DataPacking.IsHacking(optionDivision3_Original, optionDivision3_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionDivision3_Original;
            }
            set {
                optionDivision3_Original = value;
                optionDivision3_Packing = DataPacking.Packing( optionDivision3_Original );
            }
        }

        public int optionValue3
        {
            get { 
                if(DataPacking.IsHacking(optionValue3_Original, optionValue3_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return optionValue3_Original;
            }
            set {
                optionValue3_Original = value;
                optionValue3_Packing = DataPacking.Packing( optionValue3_Original );
            }
        }

        /// <summary>
        /// Both nameTextKey and iconImageCode are ints here, so they get the same pair and check as
        /// the numeric columns.
        /// </summary>
        public int nameTextKey
        {
            get { 
                if(DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return nameTextKey_Original;
            }
            set {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing( nameTextKey_Original );
            }
        }

        /// <summary>
        /// A new column added after this one would leave MemberCount at 12, one short of the
        /// property count.
        /// </summary>
        public int iconImageCode
        {
            // Reading before any set runs checks the default 0 and 0 pair, and what IsHacking says
            // about it is decided in DataPacking.
            get { 
                if(DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return iconImageCode_Original;
            }
            set {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing( iconImageCode_Original );
            }
        }
    }
}
