/*
 * Holds one row of servant stat values with a generalTypeCode column, followed by the same fifteen
 * stats, in the same order, that Servant stores as its columns 15 to 29. Every column is a pair of
 * an _Original value and a _Packing twin. Setters write the value and then its
 * DataPacking.Packing. Getters test the pair with DataPacking.IsHacking and call
 * EodGameManager.Get.HackingQuitApplication when that is true, before returning _Original.
 */
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class ServantLevelUPStatus {
        /// <summary>
        /// Sixteen numbered columns, generalTypeCode plus fifteen stats, all of them checked pairs,
        /// unlike Servant, which also has unchecked enum and list columns.
        /// </summary>
        public const int MemberCount = 16;
        /// <summary>
        /// The only int column; every stat after it is a float pair.
        /// </summary>
        private int generalTypeCode_Original; // 1
        private int generalTypeCode_Packing;
        /// <summary>
        /// Stat columns 2 to 16 match Servant's columns 15 to 29 name for name.
        /// </summary>
        private float hp_Original; // 2
        private float hp_Packing;
        private float hpRegenerationPer5Sec_Original; // 3
        private float hpRegenerationPer5Sec_Packing;
        private float stmChrg_Original; // 4
        private float stmChrg_Packing;
        private float attkPow_Original; // 5
        private float attkPow_Packing;
        private float attkSpd_Original; // 6
        private float attkSpd_Packing;
        private float crtRt_Original; // 7
        private float crtRt_Packing;
        private float ctrPow_Original; // 8
        private float ctrPow_Packing;
        private float crtPowDecr_Original; // 9
        private float crtPowDecr_Packing;
        private float dmgDecr_Original; // 10
        private float dmgDecr_Packing;
        private float dfsPow_Original; // 11
        private float dfsPow_Packing;
        private float avdRt_Original; // 12
        private float avdRt_Packing;
        private float accr_Original; // 13
        private float accr_Packing;
        private float stReg_Original; // 14
        private float stReg_Packing;
        private float mvSpd_Original; // 15
        private float mvSpd_Packing;
        private float dkFrc_Original; // 16
        private float dkFrc_Packing;

        /// <summary>
        /// Same checked read and paired write as in Servant; after a true IsHacking result triggers
        /// the quit call, the getter still returns _Original if control comes back.
        /// </summary>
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
        /// <summary>
        /// A separate pair from Servant.hp; a check on one never covers the other.
        /// </summary>
        public float hp {
            get {
                if (DataPacking.IsHacking(hp_Original, hp_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return hp_Original;
            }
            // Value first, then its twin from the stored value, so the two stay in step only when
            // written through this property.
            set {
                hp_Original = value;
                hp_Packing = DataPacking.Packing(hp_Original);
            }
        }
        public float hpRegenerationPer5Sec {
            get {
                if (DataPacking.IsHacking(hpRegenerationPer5Sec_Original, hpRegenerationPer5Sec_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return hpRegenerationPer5Sec_Original;
            }
            set {
                hpRegenerationPer5Sec_Original = value;
                hpRegenerationPer5Sec_Packing = DataPacking.Packing(hpRegenerationPer5Sec_Original);
            }
        }
        public float stmChrg {
            get {
                if (DataPacking.IsHacking(stmChrg_Original, stmChrg_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return stmChrg_Original;
            }
            set {
                stmChrg_Original = value;
                stmChrg_Packing = DataPacking.Packing(stmChrg_Original);
            }
        }
        public float attkPow {
            get {
                if (DataPacking.IsHacking(attkPow_Original, attkPow_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return attkPow_Original;
            }
            set {
                attkPow_Original = value;
                attkPow_Packing = DataPacking.Packing(attkPow_Original);
            }
        }
        public float attkSpd {
            get {
                if (DataPacking.IsHacking(attkSpd_Original, attkSpd_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return attkSpd_Original;
            }
            set {
                attkSpd_Original = value;
                attkSpd_Packing = DataPacking.Packing(attkSpd_Original);
            }
        }
        /// <summary>
        /// crtRt, ctrPow and crtPowDecr are three distinct columns with their own pairs, columns 7,
        /// 8 and 9.
        /// </summary>
        public float crtRt {
            get {
                if (DataPacking.IsHacking(crtRt_Original, crtRt_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return crtRt_Original;
            }
            set {
                crtRt_Original = value;
                crtRt_Packing = DataPacking.Packing(crtRt_Original);
            }
        }
        public float ctrPow {
            get {
                if (DataPacking.IsHacking(ctrPow_Original, ctrPow_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return ctrPow_Original;
            }
            set {
                ctrPow_Original = value;
                ctrPow_Packing = DataPacking.Packing(ctrPow_Original);
            }
        }
        /// <summary>
        /// Each stat getter tests only its own pair, so a bad pair is noticed only when that stat
        /// is read.
        /// </summary>
        public float crtPowDecr {
            get {
                if (DataPacking.IsHacking(crtPowDecr_Original, crtPowDecr_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return crtPowDecr_Original;
            }
            set {
                crtPowDecr_Original = value;
                crtPowDecr_Packing = DataPacking.Packing(crtPowDecr_Original);
            }
        }
        public float dmgDecr {
            get {
                if (DataPacking.IsHacking(dmgDecr_Original, dmgDecr_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return dmgDecr_Original;
            }
            set {
                dmgDecr_Original = value;
                dmgDecr_Packing = DataPacking.Packing(dmgDecr_Original);
            }
        }
        public float dfsPow {
            get {
                if (DataPacking.IsHacking(dfsPow_Original, dfsPow_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return dfsPow_Original;
            }
            set {
                dfsPow_Original = value;
                dfsPow_Packing = DataPacking.Packing(dfsPow_Original);
            }
        }
        /// <summary>
        /// Float pair like the rest; the getter returns the stored float as set.
        /// </summary>
        public float avdRt {
            get {
                if (DataPacking.IsHacking(avdRt_Original, avdRt_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return avdRt_Original;
            }
            set {
                avdRt_Original = value;
                avdRt_Packing = DataPacking.Packing(avdRt_Original);
            }
        }
        public float accr {
            get {
                if (DataPacking.IsHacking(accr_Original, accr_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return accr_Original;
            }
            set {
                accr_Original = value;
                accr_Packing = DataPacking.Packing(accr_Original);
            }
        }
        public float stReg {
            get {
                if (DataPacking.IsHacking(stReg_Original, stReg_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return stReg_Original;
            }
            set {
                stReg_Original = value;
                stReg_Packing = DataPacking.Packing(stReg_Original);
            }
        }
        public float mvSpd {
            get {
                if (DataPacking.IsHacking(mvSpd_Original, mvSpd_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return mvSpd_Original;
            }
            set {
                mvSpd_Original = value;
                mvSpd_Packing = DataPacking.Packing(mvSpd_Original);
            }
        }
        /// <summary>
        /// Column 16, the last, matching MemberCount.
        /// </summary>
        public float dkFrc {
            get {
                if (DataPacking.IsHacking(dkFrc_Original, dkFrc_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return dkFrc_Original;
            }
            set {
                dkFrc_Original = value;
                dkFrc_Packing = DataPacking.Packing(dkFrc_Original);
            }
        }
    }
}
