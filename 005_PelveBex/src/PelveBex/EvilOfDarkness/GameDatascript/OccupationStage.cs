/*
 * Stores one occupation stage record of 23 values. Most are integer settings such as stage type,
 * party size, experience, gold, open and close hours, recommended level bounds and entry cost;
 * atkRatio, defRatio and limitTimeSecond are floats. Every value is stored twice, as the plain
 * value and a companion from DataPacking.Packing, and int and float members call the overload that
 * matches their type. Each setter writes the plain field and then its companion. Each getter
 * passes both to DataPacking.IsHacking, calls
 * EodGameManager.Get.HackingQuitApplication(string.Empty) if that returns true, and returns the
 * plain field; no property depends on another.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [System.Serializable]
    public sealed class OccupationStage
    {		
        /// <summary>
        /// Equals the 23 properties below; adding a value needs a field pair, a property and an
        /// update to this count.
        /// </summary>
        public const int MemberCount = 23;
		
		/// <summary>
		/// Field pairs follow property order, and the _Packing half of each pair has the same type
		/// as its _Original half, so float members keep a float companion.
		/// </summary>
		int generalTypeCode_Original;
		int generalTypeCode_Packing;
		int stageType_Original;
		int stageType_Packing;
		int partyUserCount_Original;
		int partyUserCount_Packing;
		int occupationType_Original;
		int occupationType_Packing;
		/// <summary>
		/// atkRatio and defRatio are floats, so the argument type selects the float overloads of
		/// DataPacking.Packing and IsHacking. Changing the field type would select a different
		/// overload, or fail to compile if none exists for that type.
		/// </summary>
		float atkRatio_Original;
		float atkRatio_Packing;
		float defRatio_Original;
		float defRatio_Packing;
		int stageExp_Original;
		int stageExp_Packing;
		int guardianExp_Original;
		int guardianExp_Packing;
		int stageGold_Original;
		int stageGold_Packing;
		int autoConnectionSkillGold_Original;
		int autoConnectionSkillGold_Packing;
		int bgmIndex_Original;
		int bgmIndex_Packing;
		int occupationOpenHour_Original;
		int occupationOpenHour_Packing;
		int occupationCloseHour_Original;
		int occupationCloseHour_Packing;
		int startDelay_Original;
		int startDelay_Packing;
		float limitTimeSecond_Original;
		float limitTimeSecond_Packing;
		int recommendLevelMin_Original;
		int recommendLevelMin_Packing;
		int recommendLevelMax_Original;
		int recommendLevelMax_Packing;
		int partyRewardGroupCode_Original;
		int partyRewardGroupCode_Packing;
		int entryCostType_Original;
		int entryCostType_Packing;
		int entryCostAmount_Original;
		int entryCostAmount_Packing;
		int stageDescriptionKey_Original;
		int stageDescriptionKey_Packing;
		int nameTextKey_Original;
		int nameTextKey_Packing;
		int autoSkillCost_Original;
		int autoSkillCost_Packing;
		
        public int generalTypeCode
        {
            get 
            {
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                // Only the _Original field is returned; the _Packing field is input to IsHacking
                // only and is never handed out.
                return generalTypeCode_Original;
            }
			set
			{
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
        }
        /// <summary>
        /// Example: stageType = 3 sets stageType_Original to 3 and stageType_Packing to
        /// DataPacking.Packing(3); the next stageType read calls IsHacking(3, that result) before
        /// returning 3.
        /// </summary>
        public int stageType
        {
            get 
            {
				if (DataPacking.IsHacking(stageType_Original, stageType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return stageType_Original;
            }
			set
			{
                stageType_Original = value;
                stageType_Packing = DataPacking.Packing(stageType_Original);
			}
        }
        /// <summary>
        /// partyUserCount is an unrestricted int; the setter validates nothing, so zero or negative
        /// values are stored and returned as given.
        /// </summary>
        public int partyUserCount
        {
            get 
            {
				if (DataPacking.IsHacking(partyUserCount_Original, partyUserCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return partyUserCount_Original;
            }
			set
			{
                partyUserCount_Original = value;
                partyUserCount_Packing = DataPacking.Packing(partyUserCount_Original);
			}
        }
        public int occupationType
        {
            get 
            {
				if (DataPacking.IsHacking(occupationType_Original, occupationType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return occupationType_Original;
            }
			set
			{
                occupationType_Original = value;
                occupationType_Packing = DataPacking.Packing(occupationType_Original);
			}
        }
        public float atkRatio
        {
            get 
            {
				if (DataPacking.IsHacking(atkRatio_Original, atkRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return atkRatio_Original;
            }
			set
			{
                // The companion is always computed from the field just written, so after any
                // assignment the pair reflects the latest value.
                atkRatio_Original = value;
                atkRatio_Packing = DataPacking.Packing(atkRatio_Original);
			}
        }
        public float defRatio
        {
            get 
            {
				if (DataPacking.IsHacking(defRatio_Original, defRatio_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return defRatio_Original;
            }
			set
			{
                defRatio_Original = value;
                defRatio_Packing = DataPacking.Packing(defRatio_Original);
			}
        }
        /// <summary>
        /// stageExp, guardianExp and stageGold are plain ints with no clamping or overflow check on
        /// set, so they keep whatever range the data uses.
        /// </summary>
        public int stageExp
        {
            get 
            {
				if (DataPacking.IsHacking(stageExp_Original, stageExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return stageExp_Original;
            }
			set
			{
                stageExp_Original = value;
                stageExp_Packing = DataPacking.Packing(stageExp_Original);
			}
        }
        public int guardianExp
        {
            get 
            {
				if (DataPacking.IsHacking(guardianExp_Original, guardianExp_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return guardianExp_Original;
            }
			set
			{
                guardianExp_Original = value;
                guardianExp_Packing = DataPacking.Packing(guardianExp_Original);
			}
        }
        public int stageGold
        {
            get 
            {
				if (DataPacking.IsHacking(stageGold_Original, stageGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return stageGold_Original;
            }
			set
			{
                stageGold_Original = value;
                stageGold_Packing = DataPacking.Packing(stageGold_Original);
			}
        }
        /// <summary>
        /// autoConnectionSkillGold and autoSkillCost, at the end of the class, are separate values
        /// with their own pairs, so updating one does not touch the other.
        /// </summary>
        public int autoConnectionSkillGold
        {
            get 
            {
				if (DataPacking.IsHacking(autoConnectionSkillGold_Original, autoConnectionSkillGold_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return autoConnectionSkillGold_Original;
            }
			set
			{
                autoConnectionSkillGold_Original = value;
                autoConnectionSkillGold_Packing = DataPacking.Packing(autoConnectionSkillGold_Original);
			}
        }
        public int bgmIndex
        {
            get 
            {
				if (DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return bgmIndex_Original;
            }
			set
			{
                bgmIndex_Original = value;
                bgmIndex_Packing = DataPacking.Packing(bgmIndex_Original);
			}
        }
        /// <summary>
        /// occupationOpenHour and occupationCloseHour are stored independently, and nothing here
        /// ties one to the other or limits either to a range. How a close hour below the open hour
        /// is interpreted is left to the caller.
        /// </summary>
        public int occupationOpenHour
        {
            get 
            {
				if (DataPacking.IsHacking(occupationOpenHour_Original, occupationOpenHour_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return occupationOpenHour_Original;
            }
			set
			{
                occupationOpenHour_Original = value;
                occupationOpenHour_Packing = DataPacking.Packing(occupationOpenHour_Original);
			}
        }
        public int occupationCloseHour
        {
            get 
            {
				if (DataPacking.IsHacking(occupationCloseHour_Original, occupationCloseHour_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return occupationCloseHour_Original;
            }
			set
			{
                occupationCloseHour_Original = value;
                occupationCloseHour_Packing = DataPacking.Packing(occupationCloseHour_Original);
			}
        }
        /// <summary>
        /// startDelay is an int while limitTimeSecond below is a float; each uses the Packing
        /// overload for its own type.
        /// </summary>
        public int startDelay
        {
            get 
            {
				if (DataPacking.IsHacking(startDelay_Original, startDelay_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return startDelay_Original;
            }
			set
			{
                startDelay_Original = value;
                startDelay_Packing = DataPacking.Packing(startDelay_Original);
			}
        }
        /// <summary>
        /// The getter returns the float exactly as stored; any conversion to whole seconds is up to
        /// the caller.
        /// </summary>
        public float limitTimeSecond
        {
            get 
            {
				if (DataPacking.IsHacking(limitTimeSecond_Original, limitTimeSecond_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return limitTimeSecond_Original;
            }
			set
			{
                limitTimeSecond_Original = value;
                limitTimeSecond_Packing = DataPacking.Packing(limitTimeSecond_Original);
			}
        }
        /// <summary>
        /// Like the other bound pairs, recommendLevelMin and recommendLevelMax are not compared
        /// with each other on set.
        /// </summary>
        public int recommendLevelMin
        {
            get 
            {
				if (DataPacking.IsHacking(recommendLevelMin_Original, recommendLevelMin_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return recommendLevelMin_Original;
            }
			set
			{
                recommendLevelMin_Original = value;
                recommendLevelMin_Packing = DataPacking.Packing(recommendLevelMin_Original);
			}
        }
        public int recommendLevelMax
        {
            get 
            {
				if (DataPacking.IsHacking(recommendLevelMax_Original, recommendLevelMax_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return recommendLevelMax_Original;
            }
			set
			{
                recommendLevelMax_Original = value;
                recommendLevelMax_Packing = DataPacking.Packing(recommendLevelMax_Original);
			}
        }
        /// <summary>
        /// partyRewardGroupCode is returned as a raw int; this class does not look it up or resolve
        /// it.
        /// </summary>
        public int partyRewardGroupCode
        {
            get 
            {
				if (DataPacking.IsHacking(partyRewardGroupCode_Original, partyRewardGroupCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return partyRewardGroupCode_Original;
            }
			set
			{
                partyRewardGroupCode_Original = value;
                partyRewardGroupCode_Packing = DataPacking.Packing(partyRewardGroupCode_Original);
			}
        }
        /// <summary>
        /// entryCostType and entryCostAmount are separate pairs, and setting one leaves the other
        /// unchanged, so a caller changing a cost must set both.
        /// </summary>
        public int entryCostType
        {
            get 
            {
				if (DataPacking.IsHacking(entryCostType_Original, entryCostType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return entryCostType_Original;
            }
			set
			{
                entryCostType_Original = value;
                entryCostType_Packing = DataPacking.Packing(entryCostType_Original);
			}
        }
        public int entryCostAmount
        {
            get 
            {
				if (DataPacking.IsHacking(entryCostAmount_Original, entryCostAmount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return entryCostAmount_Original;
            }
			set
			{
                entryCostAmount_Original = value;
                entryCostAmount_Packing = DataPacking.Packing(entryCostAmount_Original);
			}
        }
        /// <summary>
        /// stageDescriptionKey and nameTextKey hold integer keys, not text, and each read runs the
        /// same IsHacking check as the numeric stats.
        /// </summary>
        public int stageDescriptionKey
        {
            get 
            {
				if (DataPacking.IsHacking(stageDescriptionKey_Original, stageDescriptionKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return stageDescriptionKey_Original;
            }
			set
			{
                stageDescriptionKey_Original = value;
                stageDescriptionKey_Packing = DataPacking.Packing(stageDescriptionKey_Original);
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
        /// Last of the 23 members; any read, including this one, may call HackingQuitApplication
        /// when IsHacking returns true for its pair.
        /// </summary>
        public int autoSkillCost
        {
            get 
            {
				if (DataPacking.IsHacking(autoSkillCost_Original, autoSkillCost_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);	
				}
                return autoSkillCost_Original;
            }
			set
			{
                autoSkillCost_Original = value;
                autoSkillCost_Packing = DataPacking.Packing(autoSkillCost_Original);
			}
        }
    }
}
