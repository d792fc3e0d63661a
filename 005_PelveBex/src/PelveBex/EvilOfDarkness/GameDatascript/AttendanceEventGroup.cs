/*
 * Holds an attendance event group's code, checked through a plain-plus-packed pair on every read,
 * and its start and end dates, which are stored once and returned without any check.
 */
using System;
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Class : AttendanceEventGroup
    /// </summary>
    [Serializable]
    public sealed class AttendanceEventGroup
    {
        public const int MemberCount = 3;

        #region Members
        private int eventGroupCode_Original = 0;

        private int eventGroupCode_Packing;

        public int eventGroupCode
        {
            get
            {
                if (DataPacking.IsHacking(this.eventGroupCode_Original, this.eventGroupCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
                return this.eventGroupCode_Original;
            }
            set
            {
                this.eventGroupCode_Original = value;
                this.eventGroupCode_Packing = DataPacking.Packing(this.eventGroupCode_Original);
            }
        }

        /// <summary>
        /// Nothing here requires startDate to precede endDate, and each DateTime keeps whatever
        /// Kind it was assigned with.
        /// </summary>
        private DateTime startDate_Original;

        public DateTime startDate
        {
            get
            { 
                return this.startDate_Original;
            }
            set
            {
                this.startDate_Original = value;
            }
        }

        private DateTime endDate_Original;

        public DateTime endDate
        {
            get
            { 
                return this.endDate_Original;
            }
            set
            {
                this.endDate_Original = value;
            }
        }

        #endregion
    }
}
