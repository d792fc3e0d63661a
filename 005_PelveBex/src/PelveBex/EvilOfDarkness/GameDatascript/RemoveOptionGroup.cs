/*
 * Holds one removable option group: a 64-bit removeOptionGroup id and a list of Unit entries, each
 * an option division with a description string. The id and each optionDivision are stored with a
 * DataPacking.Packing shadow and checked by DataPacking.IsHacking on read, with
 * EodGameManager.Get.HackingQuitApplication called when the check reports true. tecDesc is a plain
 * string.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class RemoveOptionGroup
    {
        /// <summary>
        /// Three is Unit's optionDivision and tecDesc plus removeOptionGroup; unitList is not
        /// counted.
        /// </summary>
        public const int MemberCount = 3;

        [Serializable]
        public sealed class Unit
        {
            private int optionDivision_Original;
            private int optionDivision_Packing;

            private string tecDesc_Original;

            public int optionDivision
            {
                get
                {
                    if (DataPacking.IsHacking(this.optionDivision_Original, this.optionDivision_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.optionDivision_Original;
                }
                set
                {
                    this.optionDivision_Original = value;
                    this.optionDivision_Packing = DataPacking.Packing(this.optionDivision_Original);
                }
            }

            public string tecDesc
            {
                get { return this.tecDesc_Original; }
                set { this.tecDesc_Original = value; }
            }
        }

        /// <summary>
        /// Both halves are long, so the id goes through the long forms of Packing and IsHacking and
        /// keeps its full 64-bit range.
        /// </summary>
        private long removeOptionGroup_Original;
        private long removeOptionGroup_Packing;

        /// <summary>
        /// Null until assigned and returned by reference, so edits to the list are edits to this
        /// group.
        /// </summary>
        private List<Unit> unitList_Original;

        public long removeOptionGroup
        {
            get
            {
                if (DataPacking.IsHacking(this.removeOptionGroup_Original, this.removeOptionGroup_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.removeOptionGroup_Original;
            }
            set
            {
                this.removeOptionGroup_Original = value;
                this.removeOptionGroup_Packing = DataPacking.Packing(this.removeOptionGroup_Original);
            }
        }

        public List<Unit> unitList
        {
            get { return this.unitList_Original; }
            set { this.unitList_Original = value; }
        }
    }
}
