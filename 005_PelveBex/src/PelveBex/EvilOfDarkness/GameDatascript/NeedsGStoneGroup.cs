/*
 * Holds one stone requirement: a type code and an upgrade level. Each is stored beside a packed
 * copy from DataPacking and checked on every read.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class NeedsGStoneGroup
    {
        /// <summary>
        /// Equals the two public properties below.
        /// </summary>
        public const int MemberCount = 2;

        /// <summary>
        /// _Original holds the code in use, and _Packing its packed form; both are written only by
        /// the setter.
        /// </summary>
        int gStoneTypeCode_Packing;
        int gStoneTypeCode_Original;

        int gStoneUpgradeLevel_Packing;
        int gStoneUpgradeLevel_Original;

        /// <summary>
        /// Both pairs start at 0 and 0 until their setters run.
        /// </summary>
        public NeedsGStoneGroup()
        {

        }

        public int gStoneTypeCode
        {
            get
            {
                // Checks the pair on every read, then returns the plain code unless the quit call
                // throws.
                if (DataPacking.IsHacking(gStoneTypeCode_Original, gStoneTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return gStoneTypeCode_Original;
            }
            set
            {
                // Written before packing, because the next line reads this field.
                gStoneTypeCode_Original = value;
                gStoneTypeCode_Packing = DataPacking.Packing(gStoneTypeCode_Original);
            }
        }
        public int gStoneUpgradeLevel
        {
            get
            {
                // Guarded like gStoneTypeCode; any int, zero or negative, is stored and packed.
                if (DataPacking.IsHacking(gStoneUpgradeLevel_Original, gStoneUpgradeLevel_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return gStoneUpgradeLevel_Original;
            }
            set
            {
                gStoneUpgradeLevel_Original = value;
                // Packs the level just assigned, keeping the pair consistent.
                gStoneUpgradeLevel_Packing = DataPacking.Packing(gStoneUpgradeLevel_Original);
            }
        }
    }
}
