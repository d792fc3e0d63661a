/*
 * Holds one servant achievement row of nine numbered columns: codes, text keys, a summon grade and
 * count, a reward code and count, an equip type and an item grade. Eight of them are int pairs.
 * Their setters store DataPacking.Packing of the value beside it, and their getters run
 * DataPacking.IsHacking on the pair, calling EodGameManager.Get.HackingQuitApplication on a true
 * result, before returning _Original. equipType is the only unchecked column.
 */
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class ServantAchievement {
        /// <summary>
        /// Counts the nine numbered columns, not the _Packing twins.
        /// </summary>
        public const int MemberCount = 9;
        private int generalTypeCode_Original; // 1
        private int generalTypeCode_Packing;
        private int nameTextKey_Original; // 2
        private int nameTextKey_Packing;
        private int descriptionKey_Original; // 3
        private int descriptionKey_Packing;
        /// <summary>
        /// A checked int pair here, while Servant keeps summonGrade as an unchecked
        /// TableEnum.eSummonGrade, so comparing the two needs a cast.
        /// </summary>
        private int summonGrade_Original; // 4
        private int summonGrade_Packing;
        private int summonCount_Original; // 5
        private int summonCount_Packing;
        private int rewardTypeCode_Original; // 6
        private int rewardTypeCode_Packing;
        private int rewardCount_Original; // 7
        private int rewardCount_Packing;
        /// <summary>
        /// Enum column with no twin, read and written directly.
        /// </summary>
        private eEquipType equipType_Original; // 8
        private int itemGrade_Original; // 9
        private int itemGrade_Packing;

        public int generalTypeCode {
            get {
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return generalTypeCode_Original;
            }
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int nameTextKey {
            get {
                if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return nameTextKey_Original;
            }
            set {
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }
        public int descriptionKey {
            get {
                if (DataPacking.IsHacking(descriptionKey_Original, descriptionKey_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return descriptionKey_Original;
            }
            set {
                descriptionKey_Original = value;
                descriptionKey_Packing = DataPacking.Packing(descriptionKey_Original);
            }
        }
        /// <summary>
        /// As a plain int, any value set here is returned as is, not only values that match a named
        /// grade.
        /// </summary>
        public int summonGrade {
            get {
                if (DataPacking.IsHacking(summonGrade_Original, summonGrade_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return summonGrade_Original;
            }
            set {
                summonGrade_Original = value;
                summonGrade_Packing = DataPacking.Packing(summonGrade_Original);
            }
        }
        public int summonCount {
            get {
                if (DataPacking.IsHacking(summonCount_Original, summonCount_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return summonCount_Original;
            }
            set {
                summonCount_Original = value;
                summonCount_Packing = DataPacking.Packing(summonCount_Original);
            }
        }
        /// <summary>
        /// The reward code and count, columns 6 and 7, are separate pairs, each checked only when
        /// its own getter runs.
        /// </summary>
        public int rewardTypeCode {
            get {
                if (DataPacking.IsHacking(rewardTypeCode_Original, rewardTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return rewardTypeCode_Original;
            }
            set {
                rewardTypeCode_Original = value;
                rewardTypeCode_Packing = DataPacking.Packing(rewardTypeCode_Original);
            }
        }
        public int rewardCount {
            get {
                if (DataPacking.IsHacking(rewardCount_Original, rewardCount_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return rewardCount_Original;
            }
            set {
                rewardCount_Original = value;
                rewardCount_Packing = DataPacking.Packing(rewardCount_Original);
            }
        }
        public eEquipType equipType {
            get {
                return equipType_Original;
            }
            set {
                equipType_Original = value;
            }
        }
        /// <summary>
        /// Column 9 and last, a checked int pair following the unchecked equipType.
        /// </summary>
        public int itemGrade {
            get {
                if (DataPacking.IsHacking(itemGrade_Original, itemGrade_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return itemGrade_Original;
            }
            set {
                itemGrade_Original = value;
                itemGrade_Packing = DataPacking.Packing(itemGrade_Original);
            }
        }
    }
}
