/*
 * Holds one servant row of 29 numbered columns: codes, text and icon keys, summon data and a block
 * of combat stats, plus the computed pieceCounts. Most int and float columns are kept as an
 * _Original value with a _Packing twin. Each setter stores the value and then DataPacking.Packing
 * of it. Each getter passes the pair to DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication when that returns true, then hands back _Original. The
 * list and enum columns have no twin and are plain get/set, while pieceCounts reads maxGrade and
 * queries EodGameDatascriptManager's DefaultValueTable on every read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class Servant {
        /// <summary>
        /// Equals the count of numbered columns, the // 1 to // 29 markers; the _Packing twins and
        /// the computed pieceCounts are not counted, so a new numbered column raises it by one.
        /// </summary>
        public const int MemberCount = 29;
        /// <summary>
        /// Each checked column is a pair: _Original is the value handed out, and _Packing is
        /// written only by the setter, from that value, and read only by the getter's check.
        /// </summary>
        private int generalTypeCode_Original; // 1
        private int generalTypeCode_Packing;
        private int targetTypeCode_Original; // 2
        private int targetTypeCode_Packing;
        private int nameTextKey_Original; // 3
        private int nameTextKey_Packing;
        private int servantDescriptionKey_Original; // 4
        private int servantDescriptionKey_Packing;
        private int iconImageCode_Original; // 5
        private int iconImageCode_Packing;
        private int pieceTypeCode_Original; // 6
        private int pieceTypeCode_Packing;
        /// <summary>
        /// No _Packing twin: the setter keeps the caller's List reference itself, so later changes
        /// to that list's contents show up here without any check, and the field stays null until
        /// something is assigned.
        /// </summary>
        private List<int> pieceGainRoot_Original; // 7
        /// <summary>
        /// Enum column with no twin, read and written directly with no check.
        /// </summary>
        private TableEnum.eSummonGrade summonGrade_Original; // 8
        /// <summary>
        /// Float pairs go through the same DataPacking calls as the int pairs, with the float value
        /// passed in.
        /// </summary>
        private float coolTime_Original; // 9
        private float coolTime_Packing;
        private int summonCount_Original; // 10
        private int summonCount_Packing;
        /// <summary>
        /// Exclusive upper bound of the grade walk in pieceCounts; being unpaired, it is read there
        /// without any check.
        /// </summary>
        private TableEnum.eSummonGrade maxGrade_Original; // 11
        private int iconImageCodeBig_Original; // 12
        private int iconImageCodeBig_Packing;
        private int iconImageCodeNormal_Original; // 13
        private int iconImageCodeNormal_Packing;
        private int iconImageCodeIngame_Original; // 14
        private int iconImageCodeIngame_Packing;
        /// <summary>
        /// Columns 15 to 29 are the same stat names, in the same order, as columns 2 to 16 of
        /// ServantLevelUPStatus.
        /// </summary>
        private float hp_Original; // 15
        private float hp_Packing;
        private float hpRegenerationPer5Sec_Original; // 16
        private float hpRegenerationPer5Sec_Packing;
        private float stmChrg_Original; // 17
        private float stmChrg_Packing;
        private float attkPow_Original; // 18
        private float attkPow_Packing;
        private float attkSpd_Original; // 19
        private float attkSpd_Packing;
        private float crtRt_Original; // 20
        private float crtRt_Packing;
        private float ctrPow_Original; // 21
        private float ctrPow_Packing;
        private float crtPowDecr_Original; // 22
        private float crtPowDecr_Packing;
        private float dmgDecr_Original; // 23
        private float dmgDecr_Packing;
        private float dfsPow_Original; // 24
        private float dfsPow_Packing;
        private float avdRt_Original; // 25
        private float avdRt_Packing;
        private float accr_Original; // 26
        private float accr_Packing;
        private float stReg_Original; // 27
        private float stReg_Packing;
        private float mvSpd_Original; // 28
        private float mvSpd_Packing;
        private float dkFrc_Original; // 29
        private float dkFrc_Packing;

        /// <summary>
        /// Checked read: the pair is tested on every get, so each read costs one IsHacking call,
        /// and a true result on any read triggers HackingQuitApplication with an empty string.
        /// </summary>
        public int generalTypeCode {
            get {
                // The check does not change what is returned; if HackingQuitApplication returns,
                // control falls through and _Original is still handed back.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return generalTypeCode_Original;
            }
            set {
                // _Original is stored first so the next line computes the twin from the new value;
                // writing _Original elsewhere without that line would leave _Packing built from
                // the old value.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int targetTypeCode {
            get {
                if (DataPacking.IsHacking(targetTypeCode_Original, targetTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return targetTypeCode_Original;
            }
            set {
                targetTypeCode_Original = value;
                targetTypeCode_Packing = DataPacking.Packing(targetTypeCode_Original);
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
        public int servantDescriptionKey {
            get {
                if (DataPacking.IsHacking(servantDescriptionKey_Original, servantDescriptionKey_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return servantDescriptionKey_Original;
            }
            set {
                servantDescriptionKey_Original = value;
                servantDescriptionKey_Packing = DataPacking.Packing(servantDescriptionKey_Original);
            }
        }
        public int iconImageCode {
            get {
                if (DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return iconImageCode_Original;
            }
            set {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }
        public int pieceTypeCode {
            get {
                if (DataPacking.IsHacking(pieceTypeCode_Original, pieceTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return pieceTypeCode_Original;
            }
            set {
                pieceTypeCode_Original = value;
                pieceTypeCode_Packing = DataPacking.Packing(pieceTypeCode_Original);
            }
        }
        /// <summary>
        /// Plain pass-through with no check; nothing in this class creates the list.
        /// </summary>
        public List<int> pieceGainRoot {
            get {
                return pieceGainRoot_Original;
            }
            set {
                pieceGainRoot_Original = value;
            }
        }
        /// <summary>
        /// Pieces needed to promote from each grade below maxGrade, indexed by the current grade: the DefaultValue row that the
        /// promotion pop-up charges for that grade (EodUIServantPromotionPopup.SetPieceItemValue), 0 for a grade it names none for.
        /// </summary>
        public List<int> pieceCounts {
            // A new code map and a new result list are built on every read, so each caller gets
            // its own list and every read repeats all table lookups.
            get {
                // Maps five grades to the row codes passed to DefaultValueTable.GetData below; any
                // grade missing from this map, None included, yields 0.
                var codes = new Dictionary<TableEnum.eSummonGrade, int> { { TableEnum.eSummonGrade.Normal, 1005001 }, { TableEnum.eSummonGrade.Rare, 1005002 },
                    { TableEnum.eSummonGrade.Epic, 1005003 }, { TableEnum.eSummonGrade.Hero, 1005004 }, { TableEnum.eSummonGrade.Legend, 1005021 } };
                var counts = new List<int>();
                // Steps the enum's underlying value one at a time from None up to, but not
                // including, maxGrade, so unnamed values in between are visited too and give 0. If
                // maxGrade is None or lower, the body never runs and the list is empty. Example:
                // with maxGrade two steps above None, the list holds two entries, and the first is
                // 0 because None has no code.
                for (var grade = TableEnum.eSummonGrade.None; grade < maxGrade; grade++) {
                    int code;
                    // A grade in the map fetches its row through DefaultValueTable.GetData; a
                    // grade outside it skips the lookup and leaves row null.
                    DefaultValue row = codes.TryGetValue(grade, out code) ? global::EodGameDatascriptManager.Get.DefaultValueTable.GetData(code) : null;
                    // A null row, from an unmapped grade or from GetData returning null, becomes
                    // 0; otherwise row.value is cast to int. One entry is added per step, so a
                    // grade's index equals its offset from None.
                    counts.Add(row != null ? (int)row.value : 0);
                }
                // The list length equals the number of grade steps walked.
                return counts;
            }
        }
        /// <summary>
        /// Unchecked enum here, unlike summonGrade in ServantAchievement, which is a checked int
        /// pair.
        /// </summary>
        public TableEnum.eSummonGrade summonGrade {
            get {
                return summonGrade_Original;
            }
            set {
                summonGrade_Original = value;
            }
        }
        public float coolTime {
            get {
                if (DataPacking.IsHacking(coolTime_Original, coolTime_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return coolTime_Original;
            }
            set {
                coolTime_Original = value;
                coolTime_Packing = DataPacking.Packing(coolTime_Original);
            }
        }
        /// <summary>
        /// Checked int pair, column 10; like the other ints, a true IsHacking result on read
        /// triggers the quit call.
        /// </summary>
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
        /// Setting this changes the length of the next pieceCounts result; no relation to
        /// summonGrade is enforced here.
        /// </summary>
        public TableEnum.eSummonGrade maxGrade {
            get {
                return maxGrade_Original;
            }
            set {
                maxGrade_Original = value;
            }
        }
        /// <summary>
        /// One of three extra icon codes (columns 12 to 14), each with its own pair; a read checks
        /// only that property's pair, never the others.
        /// </summary>
        public int iconImageCodeBig {
            get {
                if (DataPacking.IsHacking(iconImageCodeBig_Original, iconImageCodeBig_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return iconImageCodeBig_Original;
            }
            set {
                iconImageCodeBig_Original = value;
                iconImageCodeBig_Packing = DataPacking.Packing(iconImageCodeBig_Original);
            }
        }
        public int iconImageCodeNormal {
            get {
                if (DataPacking.IsHacking(iconImageCodeNormal_Original, iconImageCodeNormal_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return iconImageCodeNormal_Original;
            }
            set {
                iconImageCodeNormal_Original = value;
                iconImageCodeNormal_Packing = DataPacking.Packing(iconImageCodeNormal_Original);
            }
        }
        public int iconImageCodeIngame {
            get {
                if (DataPacking.IsHacking(iconImageCodeIngame_Original, iconImageCodeIngame_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return iconImageCodeIngame_Original;
            }
            set {
                iconImageCodeIngame_Original = value;
                iconImageCodeIngame_Packing = DataPacking.Packing(iconImageCodeIngame_Original);
            }
        }
        /// <summary>
        /// The stat getters share the checked pattern, so reading all fifteen stats runs fifteen
        /// separate IsHacking calls.
        /// </summary>
        public float hp {
            get {
                if (DataPacking.IsHacking(hp_Original, hp_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return hp_Original;
            }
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
        /// Column 29, the last numbered one, which MemberCount counts up to.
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
