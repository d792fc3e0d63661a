/*
 * Holds one monster row: four integer codes, a grade enum and fifteen float stats. Every number is
 * kept as a plain field beside a packed copy made by DataPacking.Packing. Setters store the value
 * and then pack it. Getters pass the pair to DataPacking.IsHacking and call
 * EodGameManager.Get.HackingQuitApplication when that returns true, then return the plain field.
 * The fifteen float stats match MonsterStandardStatus name for name, and the four Get methods take
 * a MonsterStandardStatus and a ratio. Only monsterGradeType is read and written without a packed
 * copy or a check.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class Monster
    {
        /// <summary>
        /// Counts the twenty public properties: four integers, the grade enum and fifteen floats.
        /// </summary>
        public const int MemberCount = 20;
        /// <summary>
        /// In each pair, _Original is what callers set and read, and _Packing is its packed form;
        /// only the matching setter writes them, and it writes both.
        /// </summary>
        int generalTypeCode_Packing;
        int generalTypeCode_Original;

        int targetTypeCode_Packing;
        int targetTypeCode_Original;

        int nameTextKey_Packing;
        int nameTextKey_Original;

        /// <summary>
        /// Stored alone, so reads and writes of monsterGradeType never reach DataPacking.
        /// </summary>
        TableEnum.eMonsterGrade monsterGradeType_Original;

        /// <summary>
        /// An integer pair read through randomMonsterLevelPart; no code in this class uses it to
        /// compute a level.
        /// </summary>
        int randomMonsterLevelPart_Packing;
        int randomMonsterLevelPart_Original;

        /// <summary>
        /// From here to dkFrc, every pair is a float; each packed copy is also held in a float
        /// field, filled by DataPacking.Packing called with the float value.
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
        /// Leaves every number at zero and the grade at the enum's zero value; real data arrives
        /// through the setters.
        /// </summary>
        public Monster()
        {
        }

        public int generalTypeCode
        {
            get
            {
                // The stored value and its packed copy go to IsHacking together on every read.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                {
                    // Unless this call throws, execution continues to the return line, so the
                    // caller still receives the stored value.
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode_Original;
            }
            set
            {
                // The plain field is set first because the next line packs from it; reversing the
                // two lines would pack the previous value.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        /// <summary>
        /// Same read-check-return and write-then-pack sequence as generalTypeCode, over the
        /// targetTypeCode pair.
        /// </summary>
        public int targetTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(targetTypeCode_Original, targetTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return targetTypeCode_Original;
            }
            set
            {
                targetTypeCode_Original = value;
                targetTypeCode_Packing = DataPacking.Packing(targetTypeCode_Original);
            }
        }
        /// <summary>
        /// An integer key guarded like the codes above; it returns the number, not any resolved
        /// text.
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
        /// Plain enum passthrough with no packed copy.
        /// </summary>
        public TableEnum.eMonsterGrade monsterGradeType
        {
            get { return this.monsterGradeType_Original; }
            set { this.monsterGradeType_Original = value; }
        }
        /// <summary>
        /// Any int is accepted, zero and negatives included, and packed as given.
        /// </summary>
        public int randomMonsterLevelPart
        {
            get
            {
                if (DataPacking.IsHacking(randomMonsterLevelPart_Original, randomMonsterLevelPart_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return randomMonsterLevelPart_Original;
            }
            set
            {
                randomMonsterLevelPart_Original = value;
                randomMonsterLevelPart_Packing = DataPacking.Packing(randomMonsterLevelPart_Original);
            }
        }
        /// <summary>
        /// Float stat read through the pair check; the setter does no validation, so negative
        /// values are stored as received.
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
                // Packs hp_Original, which the previous line has just set, so the pair stays
                // consistent.
                hp_Packing = DataPacking.Packing(hp_Original);
            }
        }
        /// <summary>
        /// A float pair handled exactly like hp.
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
        /// Guarded float; it is read and written in the same order as hp.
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
        /// Each read repeats the IsHacking call, so code that reads attkPow many times can read it
        /// once into a local to make one call.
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
        /// Guarded float pair with no bounds on the stored value.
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
        /// Float stat kept in a checked pair, like the others in this run.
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
        /// Float pair with its own packed copy; it shares no state with crtRt or crtPowDecr.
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
        /// Guarded float; the setter stores and packs, and the getter checks and returns.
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
        /// A float pair handled the same way as dfsPow just below.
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
        /// Guarded float stat; a zero from an unset object passes to IsHacking as 0f and 0f.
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
        /// Float pair, checked on read and packed on write.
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
        /// Guarded float; no clamping is applied on either path.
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
        /// Float stat stored with a packed copy, like the rest of the run.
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
        /// Guarded float pair; each read runs the check again.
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
        /// The last of the fifteen float stats counted in MemberCount.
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
                // Packs from dkFrc_Original, so this line must stay after the assignment above.
                dkFrc_Packing = DataPacking.Packing(dkFrc_Original);
            }
        }

        public float GetAtk(MonsterStandardStatus standardStatusData, float fAtkRatio)
        {
            return 0f;
        }
        public float GetMagicAtk(MonsterStandardStatus standardStatusData, float fAtkRatio)
        {
            return 0f;
        }
        public float GetDef(MonsterStandardStatus standardStatusData, float fDefRatio)
        {
            return 0f;
        }
        public float GetMagicDef(MonsterStandardStatus standardStatusData, float fDefRatio)
        {
            return 0f;
        }
    }
}
