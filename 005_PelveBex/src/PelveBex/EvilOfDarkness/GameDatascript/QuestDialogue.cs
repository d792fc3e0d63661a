/*
 * Holds one dialogue group: a questDialogueGroupId and an ordered list of Unit lines. Each line
 * records a character image position, a face type, a tutorial character type, a dialogue character
 * kind, a name text code and a dialogue text code. Six of the seven Unit values, and the group id,
 * are ints kept beside a DataPacking.Packing shadow. Setting one rewrites both halves; reading one
 * first runs DataPacking.IsHacking on the pair and calls EodGameManager.Get.HackingQuitApplication
 * when the check reports true. dialogueCharacterType is an enum and is read and written without
 * any check.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class QuestDialogue
    {
        /// <summary>
        /// Eight counts Unit's seven properties plus questDialogueGroupId; unitList is left out.
        /// </summary>
        public const int MemberCount = 8;

        [Serializable]
        public sealed class Unit
        {
            /// <summary>
            /// Write each int pair here only through its property so the _Packing half is
            /// recomputed from the new value; a direct field write leaves the two halves out of
            /// step for the next read.
            /// </summary>
            private int generalTypeCode_Original;
            private int generalTypeCode_Packing;

            private int charImagePosition_Original;
            private int charImagePosition_Packing;

            private int faceType_Original;
            private int faceType_Packing;

            private int tutorialCharType_Original;
            private int tutorialCharType_Packing;

            /// <summary>
            /// The only Unit field without a shadow, so its getter and setter are plain
            /// pass-throughs.
            /// </summary>
            private eQuestDialogueCharacterType dialogueCharacterType_Original;

            private int charNameTextCode_Original;
            private int charNameTextCode_Packing;

            private int questDialogueTextCode_Original;
            private int questDialogueTextCode_Packing;

            public int generalTypeCode
            {
                get
                {
                    // The check runs on every read, so code that reads the same value repeatedly
                    // in a loop calls IsHacking each time.
                    if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.generalTypeCode_Original;
                }
                set
                {
                    this.generalTypeCode_Original = value;
                    this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
                }
            }

            public int charImagePosition
            {
                get
                {
                    if (DataPacking.IsHacking(this.charImagePosition_Original, this.charImagePosition_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.charImagePosition_Original;
                }
                set
                {
                    this.charImagePosition_Original = value;
                    // The setter fixes the shadow from the field it has just written, and the
                    // getter never rewrites either half; a pair that disagrees therefore goes to
                    // the quit call on every later read until the setter runs again.
                    this.charImagePosition_Packing = DataPacking.Packing(this.charImagePosition_Original);
                }
            }

            public int faceType
            {
                get
                {
                    if (DataPacking.IsHacking(this.faceType_Original, this.faceType_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.faceType_Original;
                }
                set
                {
                    this.faceType_Original = value;
                    this.faceType_Packing = DataPacking.Packing(this.faceType_Original);
                }
            }

            public int tutorialCharType
            {
                get
                {
                    if (DataPacking.IsHacking(this.tutorialCharType_Original, this.tutorialCharType_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.tutorialCharType_Original;
                }
                set
                {
                    this.tutorialCharType_Original = value;
                    this.tutorialCharType_Packing = DataPacking.Packing(this.tutorialCharType_Original);
                }
            }

            public eQuestDialogueCharacterType dialogueCharacterType
            {
                get { return this.dialogueCharacterType_Original; }
                set { this.dialogueCharacterType_Original = value; }
            }

            public int charNameTextCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.charNameTextCode_Original, this.charNameTextCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.charNameTextCode_Original;
                }
                set
                {
                    this.charNameTextCode_Original = value;
                    this.charNameTextCode_Packing = DataPacking.Packing(this.charNameTextCode_Original);
                }
            }

            public int questDialogueTextCode
            {
                get
                {
                    if (DataPacking.IsHacking(this.questDialogueTextCode_Original, this.questDialogueTextCode_Packing))
                        EodGameManager.Get.HackingQuitApplication(string.Empty);

                    return this.questDialogueTextCode_Original;
                }
                set
                {
                    this.questDialogueTextCode_Original = value;
                    this.questDialogueTextCode_Packing = DataPacking.Packing(this.questDialogueTextCode_Original);
                }
            }
        }

        private int questDialogueGroupId_Original;
        private int questDialogueGroupId_Packing;

        /// <summary>
        /// Holds the group's dialogue lines in list order; null until assigned and handed out by
        /// reference, not copied.
        /// </summary>
        private List<Unit> unitList_Original;

        public int questDialogueGroupId
        {
            get
            {
                // Same guard as the Unit values; the quit request is issued before the value is
                // returned.
                if (DataPacking.IsHacking(this.questDialogueGroupId_Original, this.questDialogueGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication(string.Empty);

                return this.questDialogueGroupId_Original;
            }
            set
            {
                this.questDialogueGroupId_Original = value;
                this.questDialogueGroupId_Packing = DataPacking.Packing(this.questDialogueGroupId_Original);
            }
        }

        public List<Unit> unitList
        {
            get { return this.unitList_Original; }
            set { this.unitList_Original = value; }
        }
    }
}
