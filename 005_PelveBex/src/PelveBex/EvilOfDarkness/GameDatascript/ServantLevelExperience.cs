/*
 * Holds one servant level row of three int columns: the level and two experience figures. The
 * setter stores each as an _Original value and a _Packing twin built by DataPacking.Packing. Each
 * getter checks its pair with DataPacking.IsHacking, calls
 * EodGameManager.Get.HackingQuitApplication when that returns true, and returns _Original.
 */
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class ServantLevelExperience {
        /// <summary>
        /// One per numbered column; the _Packing twins are not counted.
        /// </summary>
        public const int MemberCount = 3;
        private int level_Original; // 1
        private int level_Packing;
        private int needExperience_Original; // 2
        private int needExperience_Packing;
        private int needExperienceToNextLevel_Original; // 3
        private int needExperienceToNextLevel_Packing;

        public int level {
            get {
                if (DataPacking.IsHacking(level_Original, level_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return level_Original;
            }
            set {
                level_Original = value;
                level_Packing = DataPacking.Packing(level_Original);
            }
        }
        public int needExperience {
            get {
                if (DataPacking.IsHacking(needExperience_Original, needExperience_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return needExperience_Original;
            }
            set {
                needExperience_Original = value;
                needExperience_Packing = DataPacking.Packing(needExperience_Original);
            }
        }
        public int needExperienceToNextLevel {
            get {
                if (DataPacking.IsHacking(needExperienceToNextLevel_Original, needExperienceToNextLevel_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return needExperienceToNextLevel_Original;
            }
            set {
                needExperienceToNextLevel_Original = value;
                needExperienceToNextLevel_Packing = DataPacking.Packing(needExperienceToNextLevel_Original);
            }
        }
    }
}
