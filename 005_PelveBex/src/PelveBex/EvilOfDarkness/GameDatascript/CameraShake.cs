/*
 * Holds one data row of eleven members. Six of them go through a DataPacking check on every read
 * and a repack on every write: five float pairs and one int pair. The other five are stored
 * plainly: a string, an enum and three bools. Each guarded getter calls DataPacking.IsHacking on
 * the plain value and its twin, calls EodGameManager.Get.HackingQuitApplication(String.Empty) when
 * that returns true, and returns the plain value. Because the twin is only written in a setter,
 * every guarded member should be set through its property before it is read.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class CameraShake
    {
        /// <summary>
        /// Matches the eleven public properties, guarded and unguarded alike.
        /// </summary>
        public const int MemberCount = 11;

        private string name_Original;
        private TableEnum.eDirection direction_Original;
        /// <summary>
        /// Each declaration line holds the plain float and its packed twin; the two must change
        /// together.
        /// </summary>
        private float shakeIn_Original;private float shakeIn_Packing;
        private float shake_Original;private float shake_Packing;
        /// <summary>
        /// The bool flags have no packed twin; they are read and written as plain fields with no
        /// check.
        /// </summary>
        private bool isStaticShake_Original;
        private float pump_Original;private float pump_Packing;
        private bool isStaticPump_Original;
        private float duration_Original;private float duration_Packing;
        private int loopCount_Original;private int loopCount_Packing;
        private float shakeTick_Original;private float shakeTick_Packing;
        private bool continueShake_Original;

        public string name
        {
            get
            {
                return name_Original;
            }
            set
            {
                name_Original = value;
            }
        }
        public TableEnum.eDirection direction
        {
            get
            {
                return direction_Original;
            }
            set
            {
                direction_Original = value;
            }
        }
        public float shakeIn
        {
            get
            {
                // Every read of shakeIn runs the pair check, so code that reads it many times in
                // one step makes one IsHacking call per read; copying it to a local once avoids
                // the repeats.
                if (DataPacking.IsHacking(shakeIn_Original, shakeIn_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return shakeIn_Original;
            }
            set
            {	
                shakeIn_Original = value;
                shakeIn_Packing = DataPacking.Packing(shakeIn_Original);
            }
        }
        public float shake
        {
            get
            {
                if (DataPacking.IsHacking(shake_Original, shake_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return shake_Original;
            }
            set
            {	
                shake_Original = value;
                shake_Packing = DataPacking.Packing(shake_Original);
            }
        }
        public bool isStaticShake
        {
            get
            {
                return isStaticShake_Original;
            }
            set
            {
                isStaticShake_Original = value;
            }
        }
        public float pump
        {
            get
            {
                if (DataPacking.IsHacking(pump_Original, pump_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return pump_Original;
            }
            set
            {	
                pump_Original = value;
                pump_Packing = DataPacking.Packing(pump_Original);
            }
        }
        public bool isStaticPump
        {
            get
            {
                return isStaticPump_Original;
            }
            set
            {
                isStaticPump_Original = value;
            }
        }
        public float duration
        {
            get
            {
                if (DataPacking.IsHacking(duration_Original, duration_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return duration_Original;
            }
            set
            {	
                duration_Original = value;
                duration_Packing = DataPacking.Packing(duration_Original);
            }
        }
        public int loopCount
        {
            get
            {
                // loopCount is the only int pair in this class and uses the int overloads of
                // IsHacking and Packing; the other guarded members are floats.
                if (DataPacking.IsHacking(loopCount_Original, loopCount_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return loopCount_Original;
            }
            set
            {	
                // Example: setting loopCount to 3 stores 3 and then DataPacking.Packing(3). A
                // later read compares those two and returns 3.
                loopCount_Original = value;
                loopCount_Packing = DataPacking.Packing(loopCount_Original);
            }
        }
        public float shakeTick
        {
            get
            {
                if (DataPacking.IsHacking(shakeTick_Original, shakeTick_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return shakeTick_Original;
            }
            set
            {	
                shakeTick_Original = value;
                shakeTick_Packing = DataPacking.Packing(shakeTick_Original);
            }
        }
        public bool continueShake
        {
            get
            {
                // Plain return with no DataPacking involvement, like the other two bool flags.
                return continueShake_Original;
            }
            set
            {
                continueShake_Original = value;
            }
        }
    }
}
