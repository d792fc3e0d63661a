/*
 * Holds one keyed row of projectile event data: a keyName and a list of Unit entries, each with an
 * index, an event type, a start time, a duration and three string parameters. Each numeric field
 * is stored twice, as the plain value and as the DataPacking.Packing result of it. Setters write
 * both halves, and getters pass the pair to DataPacking.IsHacking before returning the plain
 * value, calling EodGameManager.Get.HackingQuitApplication when the check reports true. Enum and
 * string fields have no second copy and pass straight through.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class ProjectileEvent
    {
        /// <summary>
        /// Equals Unit's seven properties plus keyName; unitList is not counted, so adding or
        /// removing a property leaves this number out of step with the class.
        /// </summary>
        public const int MemberCount = 8;

        [Serializable]
        public sealed class Unit
        {
            /// <summary>
            /// index_Packing must stay derived from index_Original, so assign only through the
            /// setter; a direct field write leaves a stale second copy that the next get compares
            /// against.
            /// </summary>
            private int index_Original;
            private int index_Packing;

            private TableEnum.eProjectileEventType eventType_Original;

            private float startTime_Original;
            private float startTime_Packing;

            private float duration_Original;
            private float duration_Packing;

            private string param1_Original;
            private string param2_Original;
            private string param3_Original;

            public int index
            {
                get
                {
                    // When the check reports true, the quit call runs; if that call returns, the
                    // getter still falls through and returns the stored value unchanged.
                    if (DataPacking.IsHacking(this.index_Original, this.index_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.index_Original;
                }
                set
                {
                    this.index_Original = value;
                    this.index_Packing = DataPacking.Packing(this.index_Original);
                }
            }

            public TableEnum.eProjectileEventType eventType
            {
                get { return this.eventType_Original; }
                set { this.eventType_Original = value; }
            }

            public float startTime
            {
                get
                {
                    if (DataPacking.IsHacking(this.startTime_Original, this.startTime_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.startTime_Original;
                }
                set
                {
                    this.startTime_Original = value;
                    // startTime_Packing is a float, so the shadow keeps the field's type and the
                    // getter compares float with float.
                    this.startTime_Packing = DataPacking.Packing(this.startTime_Original);
                }
            }

            public float duration
            {
                get
                {
                    if (DataPacking.IsHacking(this.duration_Original, this.duration_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.duration_Original;
                }
                set
                {
                    this.duration_Original = value;
                    this.duration_Packing = DataPacking.Packing(this.duration_Original);
                }
            }

            public string param1
            {
                get { return this.param1_Original; }
                set { this.param1_Original = value; }
            }

            public string param2
            {
                get { return this.param2_Original; }
                set { this.param2_Original = value; }
            }

            public string param3
            {
                get { return this.param3_Original; }
                set { this.param3_Original = value; }
            }
        }

        private string keyName_Original;
        /// <summary>
        /// Starts null because it has no initializer; the getter returns this same List instance,
        /// so callers that add or remove units change this object directly.
        /// </summary>
        private List<Unit> unitList_Original;

        public string keyName
        {
            get { return this.keyName_Original; }
            set { this.keyName_Original = value; }
        }

        public List<Unit> unitList
        {
            get { return this.unitList_Original; }
            set { this.unitList_Original = value; }
        }
    }
}
