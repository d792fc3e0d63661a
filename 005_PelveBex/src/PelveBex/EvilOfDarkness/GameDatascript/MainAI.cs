/*
 * Describes one AI entry: an index stored as a value with a DataPacking packed copy, and a list of
 * MainIndex rules. Each rule holds sixteen paired columns and one unpaired enum. Setters write the
 * value and then its packed copy, and getters pass the pair to DataPacking.IsHacking and call
 * EodGameManager.Get.HackingQuitApplication on a true result before returning the value. The list
 * reference and judgeDataType are stored once and read without any check. Code that builds entries
 * must go through the setters so that each pair is filled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class MainAI
    {
        /// <summary>
        /// Eighteen is the index plus the seventeen MainIndex properties (1 + 17). The list itself
        /// is not counted.
        /// </summary>
        public const int MemberCount = 18;

        private int mainAiIndex_Original;
        private int mainAiIndex_Packing;

        /// <summary>
        /// This is null until assigned, so code that walks mainIndexList must handle a null or
        /// empty list.
        /// </summary>
        private List<MainIndex> mainIndexList_Original;

        public int mainAiIndex
        {
            // Every read runs IsHacking on the index pair, even when the caller only compares
            // indexes.
            get
            {
                if(DataPacking.IsHacking(mainAiIndex_Original, mainAiIndex_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return mainAiIndex_Original;
            }
            // Writes before packing, so mainAiIndex_Packing is built from the stored value.
            set
            {
                mainAiIndex_Original = value;
                mainAiIndex_Packing = DataPacking.Packing( mainAiIndex_Original );
            }
        }

        public List<MainIndex> mainIndexList
        {
            // Hands out the stored list itself, so changes made through the returned reference
            // change this entry.
            get { return mainIndexList_Original; }
            set { mainIndexList_Original = value; }
        }
        /// <summary>
        /// A single rule in the entry's list. Its paired columns follow the same write-then-pack
        /// and check-then-return rules as mainAiIndex.
        /// </summary>
        [Serializable]
        public sealed class MainIndex
        {
            /// <summary>
            /// Fields come as _Original and _Packing pairs, except judgeDataType_Original, which
            /// has no packed partner.
            /// </summary>
            private int applyAi_Original;
            private int applyAi_Packing;

            private int applyRank_Original;
            private int applyRank_Packing;

            private int count_Original;
            private int count_Packing;

            /// <summary>
            /// rate is an int pair, while applyCooltime and judgeRange below are float pairs.
            /// </summary>
            private int rate_Original;
            private int rate_Packing;

            /// <summary>
            /// Float pairs keep both halves as float and go through the float form of the same
            /// DataPacking calls.
            /// </summary>
            private float applyCooltime_Original;
            private float applyCooltime_Packing;

            private int selfStatus_Original;
            private int selfStatus_Packing;

            private float judgeRange_Original;
            private float judgeRange_Packing;

            private int judgeTarget_Original;
            private int judgeTarget_Packing;

            private int judgeTargetSub_Original;
            private int judgeTargetSub_Packing;

            private int judgeType_Original;
            private int judgeType_Packing;

            /// <summary>
            /// The one enum column, stored once, and its property returns it with no check.
            /// </summary>
            private TableEnum.JudgeDataType judgeDataType_Original;

            private int judgeTypeSub_Original;
            private int judgeTypeSub_Packing;

            private int judgeTypeValue_Original;
            private int judgeTypeValue_Packing;

            private int judgeTargetStatus_Original;
            private int judgeTargetStatus_Packing;

            private int judgeTargetProp_Original;
            private int judgeTargetProp_Packing;

            private int applyTargetType_Original;
            private int applyTargetType_Packing;

            private int applyTarget_Original;
            private int applyTarget_Packing;

            public int applyAi
            {
                // A true result from IsHacking leads to the HackingQuitApplication call, and the
                // stored value is what the getter returns.
                get { 
                    if(DataPacking.IsHacking(applyAi_Original, applyAi_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return applyAi_Original;
                }
                // Both halves change on each assignment, so only the latest value is held.
                set {
                    applyAi_Original = value;
                    applyAi_Packing = DataPacking.Packing( applyAi_Original );
                }
            }

            public int applyRank
            {
                get { 
                    if(DataPacking.IsHacking(applyRank_Original, applyRank_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return applyRank_Original;
                }
                set {
                    applyRank_Original = value;
                    applyRank_Packing = DataPacking.Packing( applyRank_Original );
                }
            }

            /// <summary>
            /// count is checked like the rest, and nothing here limits it to positive values.
            /// </summary>
            public int count
            {
                get { 
                    if(DataPacking.IsHacking(count_Original, count_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return count_Original;
                }
                set {
                    count_Original = value;
                    count_Packing = DataPacking.Packing( count_Original );
                }
            }

            public int rate
            {
                get { 
                    if(DataPacking.IsHacking(rate_Original, rate_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return rate_Original;
                }
                // The setter replaces both halves together. Assigning rate_Original alone would
                // leave rate_Packing holding an older copy.
                set {
                    rate_Original = value;
                    rate_Packing = DataPacking.Packing( rate_Original );
                }
            }

            public float applyCooltime
            {
                get { 
                    // applyCooltime goes through the float pair check on every read.
                    if(DataPacking.IsHacking(applyCooltime_Original, applyCooltime_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return applyCooltime_Original;
                }
                set {
                    applyCooltime_Original = value;
                    applyCooltime_Packing = DataPacking.Packing( applyCooltime_Original );
                }
            }

            public int selfStatus
            {
                get { 
                    if(DataPacking.IsHacking(selfStatus_Original, selfStatus_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return selfStatus_Original;
                }
                set {
                    selfStatus_Original = value;
                    selfStatus_Packing = DataPacking.Packing( selfStatus_Original );
                }
            }

            /// <summary>
            /// No range is enforced on judgeRange, so any float, negative included, is stored and
            /// packed as given.
            /// </summary>
            public float judgeRange
            {
                get { 
                    if(DataPacking.IsHacking(judgeRange_Original, judgeRange_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeRange_Original;
                }
                set {
                    judgeRange_Original = value;
                    judgeRange_Packing = DataPacking.Packing( judgeRange_Original );
                }
            }

            /// <summary>
            /// The judge columns (target, sub target, type, sub type, value, target status and
            /// prop) are independent int pairs, and no code here checks that they agree.
            /// </summary>
            public int judgeTarget
            {
                get { 
                    if(DataPacking.IsHacking(judgeTarget_Original, judgeTarget_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTarget_Original;
                }
                set {
                    judgeTarget_Original = value;
                    judgeTarget_Packing = DataPacking.Packing( judgeTarget_Original );
                }
            }

            public int judgeTargetSub
            {
                get { 
                    if(DataPacking.IsHacking(judgeTargetSub_Original, judgeTargetSub_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTargetSub_Original;
                }
                set {
                    judgeTargetSub_Original = value;
                    judgeTargetSub_Packing = DataPacking.Packing( judgeTargetSub_Original );
                }
            }

            /// <summary>
            /// judgeType is stored like any int column, and whether judgeDataType describes it is
            /// not checked here.
            /// </summary>
            public int judgeType
            {
                get { 
                    if(DataPacking.IsHacking(judgeType_Original, judgeType_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeType_Original;
                }
                set {
                    judgeType_Original = value;
                    judgeType_Packing = DataPacking.Packing( judgeType_Original );
                }
            }

            /// <summary>
            /// Set and read with no packed copy, so this class never detects a change to the field.
            /// </summary>
            public TableEnum.JudgeDataType judgeDataType
            {
                get { return judgeDataType_Original; }
                set { judgeDataType_Original = value; }
            }

            /// <summary>
            /// Sits after judgeDataType in declaration order only, and is a normal paired int.
            /// </summary>
            public int judgeTypeSub
            {
                get { 
                    if(DataPacking.IsHacking(judgeTypeSub_Original, judgeTypeSub_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTypeSub_Original;
                }
                set {
                    judgeTypeSub_Original = value;
                    judgeTypeSub_Packing = DataPacking.Packing( judgeTypeSub_Original );
                }
            }

            public int judgeTypeValue
            {
                get { 
                    if(DataPacking.IsHacking(judgeTypeValue_Original, judgeTypeValue_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTypeValue_Original;
                }
                set {
                    judgeTypeValue_Original = value;
                    judgeTypeValue_Packing = DataPacking.Packing( judgeTypeValue_Original );
                }
            }

            /// <summary>
            /// Reading before the setter has run checks the default 0 and 0 pair, and the result
            /// depends on DataPacking.
            /// </summary>
            public int judgeTargetStatus
            {
                get { 
                    if(DataPacking.IsHacking(judgeTargetStatus_Original, judgeTargetStatus_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTargetStatus_Original;
                }
                set {
                    judgeTargetStatus_Original = value;
                    // Recomputing from judgeTargetStatus_Original keeps the copy tied to the
                    // stored value rather than to the argument.
                    judgeTargetStatus_Packing = DataPacking.Packing( judgeTargetStatus_Original );
                }
            }

            public int judgeTargetProp
            {
                get { 
                    if(DataPacking.IsHacking(judgeTargetProp_Original, judgeTargetProp_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return judgeTargetProp_Original;
                }
                set {
                    judgeTargetProp_Original = value;
                    judgeTargetProp_Packing = DataPacking.Packing( judgeTargetProp_Original );
                }
            }

            /// <summary>
            /// applyTargetType and applyTarget below are separate pairs, each checked on its own
            /// read.
            /// </summary>
            public int applyTargetType
            {
                get { 
                    if(DataPacking.IsHacking(applyTargetType_Original, applyTargetType_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return applyTargetType_Original;
                }
                set {
                    applyTargetType_Original = value;
                    applyTargetType_Packing = DataPacking.Packing( applyTargetType_Original );
                }
            }

            public int applyTarget
            {
                get { 
                    if(DataPacking.IsHacking(applyTarget_Original, applyTarget_Packing))
                        EodGameManager.Get.HackingQuitApplication();
                    return applyTarget_Original;
                }
                // Last setter of the rule: it writes the value and then recomputes
                // applyTarget_Packing from it.
                set {
                    applyTarget_Original = value;
                    applyTarget_Packing = DataPacking.Packing( applyTarget_Original );
                }
            }
        }
    }
}
