/*
 * Holds one mission row: ten integer values, each kept as a plain field plus a packed copy from
 * DataPacking.Packing, and two enums stored plainly. Each integer setter writes the plain field
 * first and then packs it. Each integer getter passes both fields to DataPacking.IsHacking and
 * calls EodGameManager.Get.HackingQuitApplication when that returns true. It then returns the
 * plain field. Because every read validates the pair as stored, the two fields of a pair must only
 * change together through their setter. periodType and equipType skip both the packing and the
 * check.
 */
using System;
using UnityEngine;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class Mission
    {
        /// <summary>
        /// Matches the twelve public properties: ten guarded integers and the two enums.
        /// </summary>
        public const int MemberCount = 12;
        /// <summary>
        /// In each pair, _Original holds the value callers see, and _Packing holds the result of
        /// DataPacking.Packing on it; only the matching setter writes either one.
        /// </summary>
        int generalTypeCode_Packing;
        int generalTypeCode_Original;

        /// <summary>
        /// An enum with no packed partner; its property is a plain passthrough.
        /// </summary>
        eMissionPeriodType periodType_Original;

        int missionType_Packing;
        int missionType_Original;

        int subMissionType_Packing;
        int subMissionType_Original;

        int clearType_Packing;
        int clearType_Original;

        int clearValue_Packing;
        int clearValue_Original;

        int rewardTypeCode_Packing;
        int rewardTypeCode_Original;

        int rewardCount_Packing;
        int rewardCount_Original;

        eEquipType equipType_Original;

        int nameTextKey_Packing;
        int nameTextKey_Original;

        int descriptionTextCode_Packing;
        int descriptionTextCode_Original;

        int iconImageCode_Packing;
        int iconImageCode_Original;

        /// <summary>
        /// Sets nothing, so every pair starts as 0 and 0 until its setter runs, and a getter called
        /// first hands that pair to IsHacking.
        /// </summary>
        public Mission()
        {

        }

        public int generalTypeCode
        {
            get
            {
                // Runs on every read, not once per object, so a caller reading in a loop repeats
                // the check each time.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                {
                    // The getter does not return early here; unless this call throws, control
                    // falls through to the return below.
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode_Original;
            }
            set
            {
                // The plain value must be written first, because the next line packs from this
                // field; swapping the two lines would pack the old value.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        /// <summary>
        /// No check and no packing: reads and writes go straight to the field.
        /// </summary>
        public eMissionPeriodType periodType
        {
            get { return this.periodType_Original; }
            set { this.periodType_Original = value; }
        }
        /// <summary>
        /// Same guarded read and ordered write as generalTypeCode, over the missionType pair.
        /// </summary>
        public int missionType
        {
            get
            {
                if (DataPacking.IsHacking(missionType_Original, missionType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return missionType_Original;
            }
            set
            {
                missionType_Original = value;
                missionType_Packing = DataPacking.Packing(missionType_Original);
            }
        }
        /// <summary>
        /// Guarded like missionType, with its own pair, so a mismatch in one pair does not involve
        /// the other.
        /// </summary>
        public int subMissionType
        {
            get
            {
                if (DataPacking.IsHacking(subMissionType_Original, subMissionType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return subMissionType_Original;
            }
            set
            {
                subMissionType_Original = value;
                subMissionType_Packing = DataPacking.Packing(subMissionType_Original);
            }
        }
        /// <summary>
        /// Integer pair with the usual check; no range is enforced, so any int is stored and
        /// packed.
        /// </summary>
        public int clearType
        {
            get
            {
                if (DataPacking.IsHacking(clearType_Original, clearType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return clearType_Original;
            }
            set
            {
                clearType_Original = value;
                clearType_Packing = DataPacking.Packing(clearType_Original);
            }
        }
        /// <summary>
        /// Accepts zero and negative values as given; the setter validates nothing before packing.
        /// </summary>
        public int clearValue
        {
            get
            {
                if (DataPacking.IsHacking(clearValue_Original, clearValue_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return clearValue_Original;
            }
            set
            {
                clearValue_Original = value;
                clearValue_Packing = DataPacking.Packing(clearValue_Original);
            }
        }
        /// <summary>
        /// Guarded integer code, read and written the same way as the other codes in this class.
        /// </summary>
        public int rewardTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(rewardTypeCode_Original, rewardTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return rewardTypeCode_Original;
            }
            set
            {
                rewardTypeCode_Original = value;
                rewardTypeCode_Packing = DataPacking.Packing(rewardTypeCode_Original);
            }
        }
        /// <summary>
        /// Guarded integer; whatever the setter receives is what later reads return, provided the
        /// pair still passes the check.
        /// </summary>
        public int rewardCount
        {
            get
            {
                if (DataPacking.IsHacking(rewardCount_Original, rewardCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return rewardCount_Original;
            }
            set
            {
                rewardCount_Original = value;
                rewardCount_Packing = DataPacking.Packing(rewardCount_Original);
            }
        }
        /// <summary>
        /// Stored without a packed copy, like periodType.
        /// </summary>
        public eEquipType equipType
        {
            get { return this.equipType_Original; }
            set { this.equipType_Original = value; }
        }
        /// <summary>
        /// Holds an integer key, not text; the getter returns the key itself after the check.
        /// </summary>
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return nameTextKey_Original;
            }
            set
            {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }
        /// <summary>
        /// Guarded integer code; its getter and setter follow the same two-step order as the
        /// others.
        /// </summary>
        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(descriptionTextCode_Original, descriptionTextCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return descriptionTextCode_Original;
            }
            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }
        /// <summary>
        /// Last guarded integer of the twelve members counted by MemberCount.
        /// </summary>
        public int iconImageCode
        {
            get
            {
                if (DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return iconImageCode_Original;
            }
            set
            {
                iconImageCode_Original = value;
                // Packs from iconImageCode_Original, which the line above has just set.
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }

    }
}
