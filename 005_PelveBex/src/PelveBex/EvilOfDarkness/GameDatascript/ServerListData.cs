/*
 * Holds one server list row of nine columns: a code, a text key, a name, a server type, a number,
 * a URL, two flags and a tag state group id. Only the four int columns are checked pairs. They are
 * read through DataPacking.IsHacking, with a call to EodGameManager.Get.HackingQuitApplication on
 * a true result, and written together with a DataPacking.Packing twin. The two strings, the enum
 * and the two bools are plain fields, returned as set.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class ServerListData {
        public const int MemberCount = 9;
        /// <summary>
        /// One of four checked int pairs in this row: serVerGtc, textName, serverNumber and
        /// tagStateGroupId.
        /// </summary>
        private int serVerGtc_Original; // 1
        private int serVerGtc_Packing;
        private int textName_Original; // 2
        private int textName_Packing;
        /// <summary>
        /// Strings are kept by reference with no twin and no check; an unset one reads as null.
        /// </summary>
        private string serverName_Original; // 3
        /// <summary>
        /// Enum column with no twin, read and written directly.
        /// </summary>
        private eDataDownLoadAddressType serverType_Original; // 4
        private int serverNumber_Original; // 5
        private int serverNumber_Packing;
        /// <summary>
        /// Returned exactly as set, null included; no check runs on it.
        /// </summary>
        private string serverUrl_Original; // 6
        /// <summary>
        /// Both flags start as false until set and are never checked.
        /// </summary>
        private bool serverShow_Original; // 7
        private bool inspection_Original; // 8
        private int tagStateGroupId_Original; // 9
        private int tagStateGroupId_Packing;

        public int serVerGtc {
            get {
                if (DataPacking.IsHacking(serVerGtc_Original, serVerGtc_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return serVerGtc_Original;
            }
            set {
                serVerGtc_Original = value;
                serVerGtc_Packing = DataPacking.Packing(serVerGtc_Original);
            }
        }
        public int textName {
            get {
                if (DataPacking.IsHacking(textName_Original, textName_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return textName_Original;
            }
            set {
                textName_Original = value;
                textName_Packing = DataPacking.Packing(textName_Original);
            }
        }
        public string serverName {
            get {
                return serverName_Original;
            }
            set {
                serverName_Original = value;
            }
        }
        public eDataDownLoadAddressType serverType {
            get {
                return serverType_Original;
            }
            set {
                serverType_Original = value;
            }
        }
        /// <summary>
        /// Its own checked pair, separate from serVerGtc; the two values are not compared here.
        /// </summary>
        public int serverNumber {
            get {
                if (DataPacking.IsHacking(serverNumber_Original, serverNumber_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return serverNumber_Original;
            }
            set {
                serverNumber_Original = value;
                serverNumber_Packing = DataPacking.Packing(serverNumber_Original);
            }
        }
        public string serverUrl {
            get {
                return serverUrl_Original;
            }
            set {
                serverUrl_Original = value;
            }
        }
        public bool serverShow {
            get {
                return serverShow_Original;
            }
            set {
                serverShow_Original = value;
            }
        }
        public bool inspection {
            get {
                return inspection_Original;
            }
            set {
                inspection_Original = value;
            }
        }
        public int tagStateGroupId {
            get {
                if (DataPacking.IsHacking(tagStateGroupId_Original, tagStateGroupId_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return tagStateGroupId_Original;
            }
            set {
                tagStateGroupId_Original = value;
                tagStateGroupId_Packing = DataPacking.Packing(tagStateGroupId_Original);
            }
        }
    }
}
