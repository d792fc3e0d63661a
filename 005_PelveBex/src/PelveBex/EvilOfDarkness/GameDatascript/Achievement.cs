/*
 * Defines four serializable table-row types: Achievement, ActClearGradeReward, ActRewardInfo, and
 * Action with its nested Unit. Each int or float property keeps a private _Original value and a
 * _Packing copy produced by DataPacking.Packing in the setter. Every get first passes the pair to
 * DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication with an empty string
 * when that reports true, then returns the _Original value. Bool, string, enum and list members
 * have no _Packing twin and pass straight through, so the two halves of a pair must only change
 * together through the setter.
 */
using System;
using System.Collections.Generic;

using UnityEngine;




namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Row with 15 properties. Twelve are checked int pairs, and previousAchieveNeed,
    /// achievementType and equipType are stored unchecked.
    /// </summary>
    [Serializable]
    public sealed class Achievement
    {
        /// <summary>
        /// Matches the 15 public properties below. Nothing in this class reads it, so keep it in
        /// step by hand when a property is added or removed.
        /// </summary>
        public const int MemberCount = 15;
        
        /// <summary>
        /// Each checked member is a pair: _Original holds the value passed to the setter and
        /// _Packing holds DataPacking.Packing of it. Both halves stay at the type default until the
        /// setter first runs.
        /// </summary>
        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;
        private int previousAchieveCode_Original;
        private int previousAchieveCode_Packing;
        private int nextAchieveCode_Original;
        private int nextAchieveCode_Packing;
        /// <summary>
        /// Unpaired field, like achievementType_Original and equipType_Original. Its property
        /// neither packs nor checks the value.
        /// </summary>
        private bool previousAchieveNeed_Original;
        private eAchievementType achievementType_Original;
        private int missionType_Original;
        private int missionType_Packing;
        private int subMissionType_Original;
        private int subMissionType_Packing;
        private int clearType_Original;
        private int clearType_Packing;
        private int clearValue_Original;
        private int clearValue_Packing;
        private int rewardTypeCode_Original;
        private int rewardTypeCode_Packing;
        private int rewardCount_Original;
        private int rewardCount_Packing;
        private eEquipType equipType_Original;
        private int nameTextKey_Original;
        private int nameTextKey_Packing;
        private int descriptionTextCode_Original;
        private int descriptionTextCode_Packing;
        private int iconImageCode_Original;
        private int iconImageCode_Packing;

        /// <summary>
        /// Leaves every field at its default. A get before the matching set passes the two default
        /// values to IsHacking, and the result then depends on DataPacking.
        /// </summary>
        public Achievement()
        {
        }


        /// <summary>
        /// Read path shared by every checked property in this file: compare the pair, react to a
        /// mismatch, then return the stored value.
        /// </summary>
        public int generalTypeCode
        {
            get
            {
                // Compares the raw value with the copy packed at the last set. The two only agree
                // if neither field has been written outside the setter since.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                {
                    // Passes an empty string. If this call returns, the getter goes on to return
                    // the stored value below.
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode_Original;
            }
            set
            {
                // The raw field is assigned first and the packed one computed from it, so both
                // describe the same value when the setter ends. Swapping these two lines would
                // pack the previous value and make the next read report a mismatch.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }

        /// <summary>
        /// Same pair pattern as generalTypeCode. It sits apart from the unchecked
        /// previousAchieveNeed flag declared below, which has no packed copy.
        /// </summary>
        public int previousAchieveCode
        {
            get
            {
                if (DataPacking.IsHacking(previousAchieveCode_Original, previousAchieveCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return previousAchieveCode_Original;
            }
            set
            {
                previousAchieveCode_Original = value;
                previousAchieveCode_Packing = DataPacking.Packing(previousAchieveCode_Original);
            }
        }

        public int nextAchieveCode
        {
            get
            {
                // Only this property's pair is checked here. A mismatch in another pair goes
                // unnoticed until that property is itself read.
                if (DataPacking.IsHacking(nextAchieveCode_Original, nextAchieveCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return nextAchieveCode_Original;
            }
            set
            {
                // There is no range check: any int, including a negative one, is stored and packed
                // as given.
                nextAchieveCode_Original = value;
                nextAchieveCode_Packing = DataPacking.Packing(nextAchieveCode_Original);
            }
        }

        /// <summary>
        /// Plain pass-through with no packed copy, so this flag is never compared.
        /// </summary>
        public bool previousAchieveNeed
        {
            get { return previousAchieveNeed_Original; }
            set { previousAchieveNeed_Original = value; }
        }

        /// <summary>
        /// The enum is stored as is with no check, the same as equipType further down.
        /// </summary>
        public eAchievementType achievementType
        {
            get { return achievementType_Original; }
            set { achievementType_Original = value; }
        }

        public int missionType
        {
            get
            {
                // Example: after missionType = 5, missionType_Original is 5 and
                // missionType_Packing is Packing(5). This get passes that pair to IsHacking before
                // returning 5.
                if (DataPacking.IsHacking(missionType_Original, missionType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return missionType_Original;
            }
            set
            {
                missionType_Original = value;
                missionType_Packing = DataPacking.Packing(missionType_Original);
            }
        }

        public int subMissionType
        {
            // Setting the same value again just recomputes the packed copy, which leaves the pair
            // consistent.
            get
            {
                if (DataPacking.IsHacking(subMissionType_Original, subMissionType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return subMissionType_Original;
            }
            set
            {
                subMissionType_Original = value;
                subMissionType_Packing = DataPacking.Packing(subMissionType_Original);
            }
        }

        public int clearType
        {
            // The getter writes no field, so a mismatched pair is not repaired and is reported
            // again on every later read.
            get
            {
                if (DataPacking.IsHacking(clearType_Original, clearType_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return clearType_Original;
            }
            set
            {
                clearType_Original = value;
                clearType_Packing = DataPacking.Packing(clearType_Original);
            }
        }

        public int clearValue
        {
            // Example: if clearValue_Original were set to 10 directly while clearValue_Packing
            // still held Packing(3), the next get would hand 10 and Packing(3) to IsHacking.
            get
            {
                if (DataPacking.IsHacking(clearValue_Original, clearValue_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return clearValue_Original;
            }
            set
            {
                clearValue_Original = value;
                clearValue_Packing = DataPacking.Packing(clearValue_Original);
            }
        }

        public int rewardTypeCode
        {
            // Returns the raw int code. No lookup or mapping happens here.
            get
            {
                if (DataPacking.IsHacking(rewardTypeCode_Original, rewardTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return rewardTypeCode_Original;
            }
            set
            {
                rewardTypeCode_Original = value;
                rewardTypeCode_Packing = DataPacking.Packing(rewardTypeCode_Original);
            }
        }

        public int rewardCount
        {
            // No upper or lower bound is applied; whatever value was set is returned unchanged.
            get
            {
                if (DataPacking.IsHacking(rewardCount_Original, rewardCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return rewardCount_Original;
            }
            set
            {
                rewardCount_Original = value;
                rewardCount_Packing = DataPacking.Packing(rewardCount_Original);
            }
        }

        /// <summary>
        /// Third unchecked member of this class, after previousAchieveNeed and achievementType.
        /// </summary>
        public eEquipType equipType
        {
            get { return equipType_Original; }
            set { equipType_Original = value; }
        }

        /// <summary>
        /// A property of the same name and pattern also appears in ActClearGradeReward and
        /// ActRewardInfo, each with its own pair of fields.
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

        public int descriptionTextCode
        {
            get
            {
                if (DataPacking.IsHacking(descriptionTextCode_Original, descriptionTextCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return descriptionTextCode_Original;
            }
            set
            {
                descriptionTextCode_Original = value;
                descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
            }
        }

        /// <summary>
        /// Last of the twelve checked ints. A new int property here needs both fields, this getter
        /// and setter shape, and a MemberCount update.
        /// </summary>
        public int iconImageCode
        {
            get
            {
                if (DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return iconImageCode_Original;
            }
            set
            {
                iconImageCode_Original = value;
                iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
            }
        }
    }


    /// <summary>
    /// Row with 15 checked int properties: act code, name key and act number, then four numbered
    /// tiers of needStarCount, generalTypeCode and itemCount.
    /// </summary>
    [Serializable]
    public sealed class ActClearGradeReward
    {
        /// <summary>
        /// Fifteen members: three header properties plus four tiers of three each.
        /// </summary>
        public const int MemberCount = 15;
        
        /// <summary>
        /// Fields follow the property order, two per property, thirty in all, and none is unpaired.
        /// </summary>
        private int actGeneralCode_Original;
        private int actGeneralCode_Packing;
        private int nameTextKey_Original;
        private int nameTextKey_Packing;
        private int actNo_Original;
        private int actNo_Packing;
        /// <summary>
        /// Tier 1 fields. Tiers 2 to 4 repeat the same three pairs with the next digit as suffix.
        /// </summary>
        private int needStarCount1_Original;
        private int needStarCount1_Packing;
        private int generalTypeCode1_Original;
        private int generalTypeCode1_Packing;
        private int itemCount1_Original;
        private int itemCount1_Packing;
        private int needStarCount2_Original;
        private int needStarCount2_Packing;
        private int generalTypeCode2_Original;
        private int generalTypeCode2_Packing;
        private int itemCount2_Original;
        private int itemCount2_Packing;
        private int needStarCount3_Original;
        private int needStarCount3_Packing;
        private int generalTypeCode3_Original;
        private int generalTypeCode3_Packing;
        private int itemCount3_Original;
        private int itemCount3_Packing;
        private int needStarCount4_Original;
        private int needStarCount4_Packing;
        private int generalTypeCode4_Original;
        private int generalTypeCode4_Packing;
        private int itemCount4_Original;
        private int itemCount4_Packing;

        /// <summary>
        /// All thirty fields stay 0 until each setter is called.
        /// </summary>
        public ActClearGradeReward()
        {
        }


        public int actGeneralCode
        {
            // Checked like Achievement.generalTypeCode, but through this class's own pair of
            // fields.
            get
            {
                if (DataPacking.IsHacking(actGeneralCode_Original, actGeneralCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return actGeneralCode_Original;
            }
            set
            {
                actGeneralCode_Original = value;
                actGeneralCode_Packing = DataPacking.Packing(actGeneralCode_Original);
            }
        }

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

        public int actNo
        {
            get
            {
                if (DataPacking.IsHacking(actNo_Original, actNo_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return actNo_Original;
            }
            set
            {
                actNo_Original = value;
                actNo_Packing = DataPacking.Packing(actNo_Original);
            }
        }

        /// <summary>
        /// Tiers are separate numbered properties with no array or indexer. Code that walks all
        /// four must read each one by name, and each read runs its own check.
        /// </summary>
        public int needStarCount1
        {
            get
            {
                if (DataPacking.IsHacking(needStarCount1_Original, needStarCount1_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return needStarCount1_Original;
            }
            set
            {
                needStarCount1_Original = value;
                needStarCount1_Packing = DataPacking.Packing(needStarCount1_Original);
            }
        }

        public int generalTypeCode1
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode1_Original, generalTypeCode1_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode1_Original;
            }
            set
            {
                generalTypeCode1_Original = value;
                generalTypeCode1_Packing = DataPacking.Packing(generalTypeCode1_Original);
            }
        }

        public int itemCount1
        {
            get
            {
                if (DataPacking.IsHacking(itemCount1_Original, itemCount1_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return itemCount1_Original;
            }
            set
            {
                itemCount1_Original = value;
                itemCount1_Packing = DataPacking.Packing(itemCount1_Original);
            }
        }

        /// <summary>
        /// Tier 2 starts here. Nothing in this class compares tiers, so no ordering among the four
        /// star counts is enforced.
        /// </summary>
        public int needStarCount2
        {
            get
            {
                if (DataPacking.IsHacking(needStarCount2_Original, needStarCount2_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return needStarCount2_Original;
            }
            set
            {
                needStarCount2_Original = value;
                needStarCount2_Packing = DataPacking.Packing(needStarCount2_Original);
            }
        }

        public int generalTypeCode2
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode2_Original, generalTypeCode2_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode2_Original;
            }
            set
            {
                generalTypeCode2_Original = value;
                generalTypeCode2_Packing = DataPacking.Packing(generalTypeCode2_Original);
            }
        }

        public int itemCount2
        {
            get
            {
                if (DataPacking.IsHacking(itemCount2_Original, itemCount2_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return itemCount2_Original;
            }
            set
            {
                itemCount2_Original = value;
                itemCount2_Packing = DataPacking.Packing(itemCount2_Original);
            }
        }

        /// <summary>
        /// Tier 3 follows the same three-pair layout as tiers 1 and 2.
        /// </summary>
        public int needStarCount3
        {
            get
            {
                if (DataPacking.IsHacking(needStarCount3_Original, needStarCount3_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return needStarCount3_Original;
            }
            set
            {
                needStarCount3_Original = value;
                needStarCount3_Packing = DataPacking.Packing(needStarCount3_Original);
            }
        }

        public int generalTypeCode3
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode3_Original, generalTypeCode3_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode3_Original;
            }
            set
            {
                generalTypeCode3_Original = value;
                generalTypeCode3_Packing = DataPacking.Packing(generalTypeCode3_Original);
            }
        }

        public int itemCount3
        {
            get
            {
                if (DataPacking.IsHacking(itemCount3_Original, itemCount3_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return itemCount3_Original;
            }
            set
            {
                itemCount3_Original = value;
                itemCount3_Packing = DataPacking.Packing(itemCount3_Original);
            }
        }

        /// <summary>
        /// Tier 4 is the last set of fields; there is no fifth tier.
        /// </summary>
        public int needStarCount4
        {
            get
            {
                if (DataPacking.IsHacking(needStarCount4_Original, needStarCount4_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return needStarCount4_Original;
            }
            set
            {
                needStarCount4_Original = value;
                needStarCount4_Packing = DataPacking.Packing(needStarCount4_Original);
            }
        }

        public int generalTypeCode4
        {
            get
            {
                if (DataPacking.IsHacking(generalTypeCode4_Original, generalTypeCode4_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode4_Original;
            }
            set
            {
                generalTypeCode4_Original = value;
                generalTypeCode4_Packing = DataPacking.Packing(generalTypeCode4_Original);
            }
        }

        public int itemCount4
        {
            get
            {
                if (DataPacking.IsHacking(itemCount4_Original, itemCount4_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return itemCount4_Original;
            }
            set
            {
                itemCount4_Original = value;
                itemCount4_Packing = DataPacking.Packing(itemCount4_Original);
            }
        }
    }


    /// <summary>
    /// Act reward row with ten properties. Nine are checked int pairs and eStageType is an
    /// unchecked enum.
    /// </summary>
    [Serializable]
    public sealed class ActRewardInfo
    {
        /// <summary>
        /// Ten members, counting eStageType even though it has no packed copy.
        /// </summary>
        public const int MemberCount = 10;
        
        private int actGeneralCode_Original;
        private int actGeneralCode_Packing;
        private int nameTextKey_Original;
        private int nameTextKey_Packing;
        /// <summary>
        /// The only unpaired field in this class.
        /// </summary>
        private TableEnum.eInGameMode eStageType_Original;
        private int actNo_Original;
        private int actNo_Packing;
        private int firstRewardGemCode_Original;
        private int firstRewardGemCode_Packing;
        private int gemRepetitionCount_Original;
        private int gemRepetitionCount_Packing;
        private int gemCount_Original;
        private int gemCount_Packing;
        private int rewardGoldCode_Original;
        private int rewardGoldCode_Packing;
        private int goldRepetitionCount_Original;
        private int goldRepetitionCount_Packing;
        private int goldCount_Original;
        private int goldCount_Packing;

        public ActRewardInfo()
        {
        }


        public int actGeneralCode
        {
            get
            {
                if (DataPacking.IsHacking(actGeneralCode_Original, actGeneralCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return actGeneralCode_Original;
            }
            set
            {
                actGeneralCode_Original = value;
                actGeneralCode_Packing = DataPacking.Packing(actGeneralCode_Original);
            }
        }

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
        /// Pass-through for the TableEnum.eInGameMode value. It has no packed copy and is never
        /// compared.
        /// </summary>
        public TableEnum.eInGameMode eStageType
        {
            get { return eStageType_Original; }
            set { eStageType_Original = value; }
        }

        public int actNo
        {
            get
            {
                if (DataPacking.IsHacking(actNo_Original, actNo_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return actNo_Original;
            }
            set
            {
                actNo_Original = value;
                actNo_Packing = DataPacking.Packing(actNo_Original);
            }
        }

        public int firstRewardGemCode
        {
            // firstRewardGemCode, gemRepetitionCount and gemCount each carry their own pair.
            // Reading all three runs three independent comparisons.
            get
            {
                if (DataPacking.IsHacking(firstRewardGemCode_Original, firstRewardGemCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return firstRewardGemCode_Original;
            }
            set
            {
                firstRewardGemCode_Original = value;
                firstRewardGemCode_Packing = DataPacking.Packing(firstRewardGemCode_Original);
            }
        }

        public int gemRepetitionCount
        {
            get
            {
                if (DataPacking.IsHacking(gemRepetitionCount_Original, gemRepetitionCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return gemRepetitionCount_Original;
            }
            set
            {
                gemRepetitionCount_Original = value;
                gemRepetitionCount_Packing = DataPacking.Packing(gemRepetitionCount_Original);
            }
        }

        public int gemCount
        {
            get
            {
                if (DataPacking.IsHacking(gemCount_Original, gemCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return gemCount_Original;
            }
            set
            {
                gemCount_Original = value;
                gemCount_Packing = DataPacking.Packing(gemCount_Original);
            }
        }

        public int rewardGoldCode
        {
            // The gold trio mirrors the gem trio field for field.
            get
            {
                if (DataPacking.IsHacking(rewardGoldCode_Original, rewardGoldCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return rewardGoldCode_Original;
            }
            set
            {
                rewardGoldCode_Original = value;
                rewardGoldCode_Packing = DataPacking.Packing(rewardGoldCode_Original);
            }
        }

        public int goldRepetitionCount
        {
            get
            {
                if (DataPacking.IsHacking(goldRepetitionCount_Original, goldRepetitionCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return goldRepetitionCount_Original;
            }
            set
            {
                goldRepetitionCount_Original = value;
                goldRepetitionCount_Packing = DataPacking.Packing(goldRepetitionCount_Original);
            }
        }

        public int goldCount
        {
            // goldCount and gemCount are independent pairs. Nothing here relates them to the
            // repetition counts or to each other.
            get
            {
                if (DataPacking.IsHacking(goldCount_Original, goldCount_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return goldCount_Original;
            }
            set
            {
                goldCount_Original = value;
                goldCount_Packing = DataPacking.Packing(goldCount_Original);
            }
        }
    }


    /// <summary>
    /// Row of per-character data: a checked characterCode and an unchecked list of Unit entries.
    /// </summary>
    [Serializable]
    public sealed class Action
    {
        public const int MemberCount = 8;




        /// <summary>
        /// One entry of unitList. name, directUse, eventType and parameters pass straight through,
        /// while actionTime, startTime and duration are checked pairs.
        /// </summary>
        [Serializable]
        public sealed class Unit
        {
            /// <summary>
            /// The string, bool and enum fields of Unit have no _Packing twin.
            /// </summary>
            private string name_Original;
            private bool directUse_Original;
            private float actionTime_Original;
            /// <summary>
            /// Float pairs keep their _Packing half typed float and fill it with
            /// DataPacking.Packing of the float value.
            /// </summary>
            private float actionTime_Packing;
            private TableEnum.eActionEventType eventType_Original;
            private float startTime_Original;
            private float startTime_Packing;
            private string parameters_Original;
            private float duration_Original;
            private float duration_Packing;

            public Unit()
            {
            }


            public string name
            {
                get { return name_Original; }
                set { name_Original = value; }
            }

            public bool directUse
            {
                get { return directUse_Original; }
                set { directUse_Original = value; }
            }

            public float actionTime
            {
                // Float getters follow the same verify-then-return order as the int ones, calling
                // IsHacking with two float values.
                get
                {
                    if (DataPacking.IsHacking(actionTime_Original, actionTime_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }

                    return actionTime_Original;
                }
                set
                {
                    actionTime_Original = value;
                    actionTime_Packing = DataPacking.Packing(actionTime_Original);
                }
            }

            public TableEnum.eActionEventType eventType
            {
                get { return eventType_Original; }
                set { eventType_Original = value; }
            }

            public float startTime
            {
                // Checked on every read, like actionTime; the value is returned unchanged.
                get
                {
                    if (DataPacking.IsHacking(startTime_Original, startTime_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }

                    return startTime_Original;
                }
                set
                {
                    startTime_Original = value;
                    startTime_Packing = DataPacking.Packing(startTime_Original);
                }
            }

            public string parameters
            {
                get { return parameters_Original; }
                set { parameters_Original = value; }
            }

            public float duration
            {
                // Same float pair pattern as actionTime and startTime, with its own duration
                // fields.
                get
                {
                    if (DataPacking.IsHacking(duration_Original, duration_Packing))
                    {
                        EodGameManager.Get.HackingQuitApplication(string.Empty);
                    }

                    return duration_Original;
                }
                set
                {
                    duration_Original = value;
                    duration_Packing = DataPacking.Packing(duration_Original);
                }
            }
        }
        
        
        
        private int characterCode_Original;
        private int characterCode_Packing;
        /// <summary>
        /// No packed copy, and null until assigned, since the constructor does not create a list.
        /// </summary>
        private List<Unit> unitList_Original;

        public Action()
        {
        }


        public int characterCode
        {
            get
            {
                if (DataPacking.IsHacking(characterCode_Original, characterCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return characterCode_Original;
            }
            set
            {
                characterCode_Original = value;
                characterCode_Packing = DataPacking.Packing(characterCode_Original);
            }
        }

        public List<Unit> unitList
        {
            // Returns the stored list reference itself, so Units added or removed through it
            // change this Action without passing through the setter.
            get { return unitList_Original; }
            set { unitList_Original = value; }
        }
    }
}
