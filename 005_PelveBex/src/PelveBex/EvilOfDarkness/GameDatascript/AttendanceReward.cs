/*
 * Holds one attendance reward row: a reward code, a required class, an attendance type and count,
 * the general type code and item count to give, and the equip type and grade of that item. The
 * four int columns keep a plain field with a packed copy built by DataPacking.Packing in the
 * setter, and each getter checks the pair through DataPacking.IsHacking, calling
 * EodGameManager.Get.HackingQuitApplication when it returns true. The four enum columns are stored
 * once and read back unchecked.
 */
using System;
using static PelveBex.EvilOfDarkness.Define.Item;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AttendanceReward
    /// </summary>
    [Serializable]
    public sealed class AttendanceReward
    {
        /// <summary>
        /// Literal 8 equals the eight columns below, four checked ints and four enums; it is not
        /// computed from them.
        /// </summary>
        public const int MemberCount = 8;

        #region Members
        private int rewardGeneralCode_Original = 0;

        private int rewardGeneralCode_Packing;

        public int rewardGeneralCode
        {
            get
            {
                // Every read runs this check, so code that reads a row in a tight loop calls
                // DataPacking.IsHacking once per read per column.
                if (DataPacking.IsHacking(this.rewardGeneralCode_Original, this.rewardGeneralCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.rewardGeneralCode_Original;
            }
            set
            {
                this.rewardGeneralCode_Original = value;
                this.rewardGeneralCode_Packing = DataPacking.Packing(this.rewardGeneralCode_Original);
            }
        }

        private eClass requiredClass_Original;

        public eClass requiredClass
        {
            get
            { 
                return this.requiredClass_Original;
            }
            set
            {
                this.requiredClass_Original = value;
            }
        }

        private eAttendanceType attendanceType_Original;

        public eAttendanceType attendanceType
        {
            get
            { 
                return this.attendanceType_Original;
            }
            set
            {
                this.attendanceType_Original = value;
            }
        }

        /// <summary>
        /// No range is enforced on the attendance count; zero or negative values are stored and
        /// returned as given.
        /// </summary>
        private int attendanceNum_Original = 0;

        private int attendanceNum_Packing;

        public int attendanceNum
        {
            get
            {
                if (DataPacking.IsHacking(this.attendanceNum_Original, this.attendanceNum_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.attendanceNum_Original;
            }
            set
            {
                this.attendanceNum_Original = value;
                this.attendanceNum_Packing = DataPacking.Packing(this.attendanceNum_Original);
            }
        }

        private int generalTypeCode_Original = 0;

        private int generalTypeCode_Packing;

        public int generalTypeCode
        {
            get
            {
                if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.generalTypeCode_Original;
            }
            set
            {
                this.generalTypeCode_Original = value;
                this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
            }
        }

        /// <summary>
        /// Item count is taken as given; nothing ties it to generalTypeCode or checks that it is
        /// positive.
        /// </summary>
        private int itemCount_Original = 0;

        private int itemCount_Packing;

        public int itemCount
        {
            get
            {
                if (DataPacking.IsHacking(this.itemCount_Original, this.itemCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.itemCount_Original;
            }
            set
            {
                this.itemCount_Original = value;
                this.itemCount_Packing = DataPacking.Packing(this.itemCount_Original);
            }
        }

        private eEquipType equipType_Original;

        public eEquipType equipType
        {
            get
            { 
                return this.equipType_Original;
            }
            set
            {
                this.equipType_Original = value;
            }
        }

        private eGrade grade_Original;

        public eGrade grade
        {
            get
            { 
                return this.grade_Original;
            }
            set
            {
                this.grade_Original = value;
            }
        }

        #endregion
    }
}
