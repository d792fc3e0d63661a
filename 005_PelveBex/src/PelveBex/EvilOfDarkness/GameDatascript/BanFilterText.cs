/*
 * Holds one serializable ban-filter text entry: a type code, a filtering type, name and chat
 * flags, and the text. Only the type code keeps a packed copy beside it, which its getter checks
 * through DataPacking.IsHacking before returning the value.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed partial class BanFilterText
    {
        public int generalTypeCode
        {
            get
            {
                // When the check returns true, HackingQuitApplication runs with an empty message;
                // the stored value is still returned afterwards.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return generalTypeCode_Original;
            }

            set
            {
                generalTypeCode_Original = value;
                // Recomputed on every set so the pair stays consistent; assigning
                // generalTypeCode_Original directly would leave the packed copy stale.
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        public eTextFilteringType filteringType
        {
            get { return filteringType_Original; }
            set { filteringType_Original = value; }
        }

        public bool adjustName
        {
            get { return adjustName_Original; }
            set { adjustName_Original = value; }
        }

        public bool adjustChat
        {
            get { return adjustChat_Original; }
            set { adjustChat_Original = value; }
        }

        public string text
        {
            get { return text_Original; }
            set { text_Original = value; }
        }

        /// <summary>
        /// Equals the five public properties above.
        /// </summary>
        public const int MemberCount = 5;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        private eTextFilteringType filteringType_Original;
        private bool adjustName_Original;
        private bool adjustChat_Original;
        private string text_Original;
    }
}
