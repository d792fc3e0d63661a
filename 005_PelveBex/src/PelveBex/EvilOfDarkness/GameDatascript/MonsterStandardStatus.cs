/*
 * Holds one row of base stats keyed by an integer level, with fifteen float stats that match
 * Monster's name for name. Monster's Get methods take an object of this type. Each number lives in
 * a plain field beside a packed copy from DataPacking.Packing. Setters assign the plain field and
 * then pack it. Getters pass both fields to DataPacking.IsHacking and call
 * EodGameManager.Get.HackingQuitApplication on a true result before returning the plain field.
 * There is no enum or reference member; all sixteen properties are guarded.
 */
using System;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class MonsterStandardStatus
    {
        /// <summary>
        /// Sixteen: the level plus fifteen float stats.
        /// </summary>
        public const int MemberCount = 16;

        /// <summary>
        /// In each pair, _Original holds the value in use and _Packing its packed form; the setter
        /// writes both, in that order.
        /// </summary>
        int level_Packing;
        int level_Original;

        /// <summary>
        /// From here on, every pair is a float, filled with DataPacking.Packing called with the
        /// float value.
        /// </summary>
        float hp_Packing;
        float hp_Original;

        float hpRegenerationPer5Sec_Packing;
        float hpRegenerationPer5Sec_Original;

        float stmChrg_Packing;
        float stmChrg_Original;

        float attkPow_Packing;
        float attkPow_Original;

        float attkSpd_Packing;
        float attkSpd_Original;

        float crtRt_Packing;
        float crtRt_Original;

        float ctrPow_Packing;
        float ctrPow_Original;

        float crtPowDecr_Packing;
        float crtPowDecr_Original;

        float dmgDecr_Packing;
        float dmgDecr_Original;

        float dfsPow_Packing;
        float dfsPow_Original;

        float avdRt_Packing;
        float avdRt_Original;

        float accr_Packing;
        float accr_Original;

        float stReg_Packing;
        float stReg_Original;

        float mvSpd_Packing;
        float mvSpd_Original;

        float dkFrc_Packing;
        float dkFrc_Original;

        /// <summary>
        /// All fields stay at zero until the setters run.
        /// </summary>
        public MonsterStandardStatus()
        {
        }

        public int level
        {
            get
            {
                // The check runs before every return, so each read costs one IsHacking call.
                if (DataPacking.IsHacking(level_Original, level_Packing))
                {
                    // Control returns to this getter afterwards unless the call throws, and then
                    // the stored level is returned.
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return level_Original;
            }
            set
            {
                // Assigned before packing, because the next line reads this field.
                level_Original = value;
                level_Packing = DataPacking.Packing(level_Original);
            }
        }

        /// <summary>
        /// Guarded float; the setter accepts any float, including zero or negatives, without
        /// validation.
        /// </summary>
        public float hp
        {
            get
            {
                if (DataPacking.IsHacking(hp_Original, hp_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return hp_Original;
            }
            set
            {
                hp_Original = value;
                // Packs the value just stored, keeping the pair in step.
                hp_Packing = DataPacking.Packing(hp_Original);
            }
        }

        /// <summary>
        /// Same guarded float pattern as hp, with its own pair.
        /// </summary>
        public float hpRegenerationPer5Sec
        {
            get
            {
                if (DataPacking.IsHacking(hpRegenerationPer5Sec_Original, hpRegenerationPer5Sec_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return hpRegenerationPer5Sec_Original;
            }
            set
            {
                hpRegenerationPer5Sec_Original = value;
                hpRegenerationPer5Sec_Packing = DataPacking.Packing(hpRegenerationPer5Sec_Original);
            }
        }

        /// <summary>
        /// Float pair, checked on read and packed on write.
        /// </summary>
        public float stmChrg
        {
            get
            {
                if (DataPacking.IsHacking(stmChrg_Original, stmChrg_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return stmChrg_Original;
            }
            set
            {
                stmChrg_Original = value;
                stmChrg_Packing = DataPacking.Packing(stmChrg_Original);
            }
        }

        /// <summary>
        /// Guarded float; repeated reads repeat the check, so caching the value in a local avoids
        /// extra calls.
        /// </summary>
        public float attkPow
        {
            get
            {
                if (DataPacking.IsHacking(attkPow_Original, attkPow_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return attkPow_Original;
            }
            set
            {
                attkPow_Original = value;
                attkPow_Packing = DataPacking.Packing(attkPow_Original);
            }
        }

        /// <summary>
        /// Float stat kept with a packed copy; it is not bounded.
        /// </summary>
        public float attkSpd
        {
            get
            {
                if (DataPacking.IsHacking(attkSpd_Original, attkSpd_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return attkSpd_Original;
            }
            set
            {
                attkSpd_Original = value;
                attkSpd_Packing = DataPacking.Packing(attkSpd_Original);
            }
        }

        /// <summary>
        /// Guarded float with its own pair, separate from ctrPow and crtPowDecr.
        /// </summary>
        public float crtRt
        {
            get
            {
                if (DataPacking.IsHacking(crtRt_Original, crtRt_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return crtRt_Original;
            }
            set
            {
                crtRt_Original = value;
                crtRt_Packing = DataPacking.Packing(crtRt_Original);
            }
        }

        /// <summary>
        /// Float pair handled like crtRt.
        /// </summary>
        public float ctrPow
        {
            get
            {
                if (DataPacking.IsHacking(ctrPow_Original, ctrPow_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return ctrPow_Original;
            }
            set
            {
                ctrPow_Original = value;
                ctrPow_Packing = DataPacking.Packing(ctrPow_Original);
            }
        }

        /// <summary>
        /// Guarded float; setter order is assign, then pack.
        /// </summary>
        public float crtPowDecr
        {
            get
            {
                if (DataPacking.IsHacking(crtPowDecr_Original, crtPowDecr_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return crtPowDecr_Original;
            }
            set
            {
                crtPowDecr_Original = value;
                crtPowDecr_Packing = DataPacking.Packing(crtPowDecr_Original);
            }
        }

        /// <summary>
        /// Float stat checked on each read.
        /// </summary>
        public float dmgDecr
        {
            get
            {
                if (DataPacking.IsHacking(dmgDecr_Original, dmgDecr_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return dmgDecr_Original;
            }
            set
            {
                dmgDecr_Original = value;
                dmgDecr_Packing = DataPacking.Packing(dmgDecr_Original);
            }
        }

        /// <summary>
        /// Guarded float pair; a fresh object holds 0f in both fields.
        /// </summary>
        public float dfsPow
        {
            get
            {
                if (DataPacking.IsHacking(dfsPow_Original, dfsPow_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return dfsPow_Original;
            }
            set
            {
                dfsPow_Original = value;
                dfsPow_Packing = DataPacking.Packing(dfsPow_Original);
            }
        }

        /// <summary>
        /// Float pair with the same read and write paths as the stats above.
        /// </summary>
        public float avdRt
        {
            get
            {
                if (DataPacking.IsHacking(avdRt_Original, avdRt_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return avdRt_Original;
            }
            set
            {
                avdRt_Original = value;
                avdRt_Packing = DataPacking.Packing(avdRt_Original);
            }
        }

        /// <summary>
        /// Guarded float; no range is imposed on it.
        /// </summary>
        public float accr
        {
            get
            {
                if (DataPacking.IsHacking(accr_Original, accr_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return accr_Original;
            }
            set
            {
                accr_Original = value;
                accr_Packing = DataPacking.Packing(accr_Original);
            }
        }

        /// <summary>
        /// Float stat with a packed copy, checked before it is returned.
        /// </summary>
        public float stReg
        {
            get
            {
                if (DataPacking.IsHacking(stReg_Original, stReg_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return stReg_Original;
            }
            set
            {
                stReg_Original = value;
                stReg_Packing = DataPacking.Packing(stReg_Original);
            }
        }

        /// <summary>
        /// Guarded float pair; each access runs the check again.
        /// </summary>
        public float mvSpd
        {
            get
            {
                if (DataPacking.IsHacking(mvSpd_Original, mvSpd_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return mvSpd_Original;
            }
            set
            {
                mvSpd_Original = value;
                mvSpd_Packing = DataPacking.Packing(mvSpd_Original);
            }
        }

        /// <summary>
        /// Last of the fifteen float stats, and the sixteenth member counted.
        /// </summary>
        public float dkFrc
        {
            get
            {
                if (DataPacking.IsHacking(dkFrc_Original, dkFrc_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return dkFrc_Original;
            }
            set
            {
                dkFrc_Original = value;
                // Must follow the assignment above, because it packs dkFrc_Original.
                dkFrc_Packing = DataPacking.Packing(dkFrc_Original);
            }
        }
    }
}
