/*
 * Holds one data-table row with an integer code and a list of file names. The code is stored
 * beside a packed copy and checked through DataPacking on every read; the list is stored as given.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class MapTrigger
    {
        /// <summary>
        /// Equals the two public properties below, generalTypeCode and fileName.
        /// </summary>
        public const int MemberCount = 2;
        int generalTypeCode_Packing;
        int generalTypeCode_Original;

        /// <summary>
        /// Null until assigned, and never given a packed copy or a check.
        /// </summary>
        List<string> fileName_Original;

        public MapTrigger()
        {

        }

        public int generalTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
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
        public List<string> fileName
        {
            get { return this.fileName_Original; }
            // Stores the caller's list reference itself, so later changes made through that
            // reference show up here.
            set { this.fileName_Original = value; }
        }
    }
}
