/*
 * Holds one random option change row. It stores its code, an option random group id, an equipment
 * type, an item division and item grade, a grade enum, a gem item with its count, a charge cost,
 * and three rune items with their counts. Thirteen of the fifteen values are stored next to a
 * DataPacking.Packing shadow. Setters refresh the shadow, and getters check the pair with
 * DataPacking.IsHacking, calling EodGameManager.Get.HackingQuitApplication when the check reports
 * true. optionRandomGroupId is a long whose shadow is also a long. equipType and grade are enums
 * kept without a shadow.
 */
using System;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class RandomOptionChange
    {
        /// <summary>
        /// Fifteen counts every public property: the thirteen guarded values plus the two enums.
        /// </summary>
        public const int MemberCount = 15;

        private int randomOptionChangeCode_Original;
        private int randomOptionChangeCode_Packing;

        /// <summary>
        /// The shadow for this 64-bit id is itself a long, so neither the value nor its packed copy
        /// is narrowed to int.
        /// </summary>
        private long optionRandomGroupId_Original;
        private long optionRandomGroupId_Packing;

        /// <summary>
        /// global:: resolves eEquipType from the global namespace, bypassing any type of the same
        /// name brought into scope by this namespace or the using directives.
        /// </summary>
        private global::eEquipType equipType_Original;

        private int itemDivision_Original;
        private int itemDivision_Packing;

        private int itemGrade_Original;
        private int itemGrade_Packing;

        /// <summary>
        /// itemGrade is a guarded int and grade an unguarded enum; they are separate fields, so
        /// setting one does not update the other.
        /// </summary>
        private eGrade grade_Original;

        /// <summary>
        /// Item ids and counts come in matched pairs, the gem pair and the three rune pairs; each
        /// half is guarded separately, and nothing ties a nonzero item to a nonzero count.
        /// </summary>
        private int gemNeedItem1_Original;
        private int gemNeedItem1_Packing;

        private int gemItemCount1_Original;
        private int gemItemCount1_Packing;

        private int chargeCost_Original;
        private int chargeCost_Packing;

        private int runeNeedItem1_Original;
        private int runeNeedItem1_Packing;

        private int runeItemCount1_Original;
        private int runeItemCount1_Packing;

        private int runeNeedItem2_Original;
        private int runeNeedItem2_Packing;

        private int runeItemCount2_Original;
        private int runeItemCount2_Packing;

        private int runeNeedItem3_Original;
        private int runeNeedItem3_Packing;

        private int runeItemCount3_Original;
        private int runeItemCount3_Packing;

        public int randomOptionChangeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.randomOptionChangeCode_Original, this.randomOptionChangeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.randomOptionChangeCode_Original;
            }
            set
            {
                this.randomOptionChangeCode_Original = value;
                this.randomOptionChangeCode_Packing = DataPacking.Packing(this.randomOptionChangeCode_Original);
            }
        }

        public long optionRandomGroupId
        {
            get
            {
                // Binds to the long form of IsHacking, comparing the 64-bit value with its 64-bit
                // shadow.
                if (DataPacking.IsHacking(this.optionRandomGroupId_Original, this.optionRandomGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.optionRandomGroupId_Original;
            }
            set
            {
                this.optionRandomGroupId_Original = value;
                this.optionRandomGroupId_Packing = DataPacking.Packing(this.optionRandomGroupId_Original);
            }
        }

        public global::eEquipType equipType
        {
            get { return this.equipType_Original; }
            set { this.equipType_Original = value; }
        }

        public int itemDivision
        {
            get
            {
                if (DataPacking.IsHacking(this.itemDivision_Original, this.itemDivision_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.itemDivision_Original;
            }
            set
            {
                this.itemDivision_Original = value;
                this.itemDivision_Packing = DataPacking.Packing(this.itemDivision_Original);
            }
        }

        public int itemGrade
        {
            get
            {
                if (DataPacking.IsHacking(this.itemGrade_Original, this.itemGrade_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.itemGrade_Original;
            }
            set
            {
                this.itemGrade_Original = value;
                this.itemGrade_Packing = DataPacking.Packing(this.itemGrade_Original);
            }
        }

        public eGrade grade
        {
            get { return this.grade_Original; }
            set { this.grade_Original = value; }
        }

        public int gemNeedItem1
        {
            get
            {
                if (DataPacking.IsHacking(this.gemNeedItem1_Original, this.gemNeedItem1_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.gemNeedItem1_Original;
            }
            set
            {
                this.gemNeedItem1_Original = value;
                this.gemNeedItem1_Packing = DataPacking.Packing(this.gemNeedItem1_Original);
            }
        }

        public int gemItemCount1
        {
            get
            {
                if (DataPacking.IsHacking(this.gemItemCount1_Original, this.gemItemCount1_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.gemItemCount1_Original;
            }
            set
            {
                this.gemItemCount1_Original = value;
                this.gemItemCount1_Packing = DataPacking.Packing(this.gemItemCount1_Original);
            }
        }

        /// <summary>
        /// Accepts any int, including zero or negative; the getter checks only that the stored pair
        /// still agrees, not the amount.
        /// </summary>
        public int chargeCost
        {
            get
            {
                // When the check reports true, the quit call is made; the getter still returns
                // chargeCost_Original if that call comes back.
                if (DataPacking.IsHacking(this.chargeCost_Original, this.chargeCost_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.chargeCost_Original;
            }
            set
            {
                this.chargeCost_Original = value;
                this.chargeCost_Packing = DataPacking.Packing(this.chargeCost_Original);
            }
        }

        public int runeNeedItem1
        {
            get
            {
                if (DataPacking.IsHacking(this.runeNeedItem1_Original, this.runeNeedItem1_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.runeNeedItem1_Original;
            }
            set
            {
                // Value first, then shadow: Packing reads runeNeedItem1_Original, so the order of
                // these two statements decides which value the shadow reflects.
                this.runeNeedItem1_Original = value;
                this.runeNeedItem1_Packing = DataPacking.Packing(this.runeNeedItem1_Original);
            }
        }

        public int runeItemCount1
        {
            get
            {
                if (DataPacking.IsHacking(this.runeItemCount1_Original, this.runeItemCount1_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.runeItemCount1_Original;
            }
            set
            {
                this.runeItemCount1_Original = value;
                this.runeItemCount1_Packing = DataPacking.Packing(this.runeItemCount1_Original);
            }
        }

        public int runeNeedItem2
        {
            get
            {
                if (DataPacking.IsHacking(this.runeNeedItem2_Original, this.runeNeedItem2_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.runeNeedItem2_Original;
            }
            set
            {
                this.runeNeedItem2_Original = value;
                this.runeNeedItem2_Packing = DataPacking.Packing(this.runeNeedItem2_Original);
            }
        }

        public int runeItemCount2
        {
            get
            {
                if (DataPacking.IsHacking(this.runeItemCount2_Original, this.runeItemCount2_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.runeItemCount2_Original;
            }
            set
            {
                this.runeItemCount2_Original = value;
                this.runeItemCount2_Packing = DataPacking.Packing(this.runeItemCount2_Original);
            }
        }

        public int runeNeedItem3
        {
            get
            {
                if (DataPacking.IsHacking(this.runeNeedItem3_Original, this.runeNeedItem3_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.runeNeedItem3_Original;
            }
            set
            {
                this.runeNeedItem3_Original = value;
                this.runeNeedItem3_Packing = DataPacking.Packing(this.runeNeedItem3_Original);
            }
        }

        /// <summary>
        /// Last guarded field; adding a fourth rune pair means two new _Original/_Packing pairs,
        /// setters that pack after storing, getter checks, and MemberCount raised from 15 to 17.
        /// </summary>
        public int runeItemCount3
        {
            get
            {
                if (DataPacking.IsHacking(this.runeItemCount3_Original, this.runeItemCount3_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                return this.runeItemCount3_Original;
            }
            set
            {
                this.runeItemCount3_Original = value;
                this.runeItemCount3_Packing = DataPacking.Packing(this.runeItemCount3_Original);
            }
        }
    }
}
