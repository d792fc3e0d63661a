/*
 * Holds one map row: a type code stored as a value plus a DataPacking packed copy and checked with
 * DataPacking.IsHacking on each read, and two strings, a file name and a prefab name, stored once
 * and read without a check.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class Map
    {
        /// <summary>
        /// Three, one per public property.
        /// </summary>
        public const int MemberCount = 3;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        /// <summary>
        /// Both strings stay null until set, so readers must allow for that.
        /// </summary>
        private string fileName_Original;

        private string mapInfoPrefab_Original;

        public int generalTypeCode
        {
            get { 
                if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return generalTypeCode_Original;
            }
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
            }
        }

        public string fileName
        {
            get { return fileName_Original; }
            set { fileName_Original = value; }
        }

        public string mapInfoPrefab
        {
            get { return mapInfoPrefab_Original; }
            set { mapInfoPrefab_Original = value; }
        }
    }
}
