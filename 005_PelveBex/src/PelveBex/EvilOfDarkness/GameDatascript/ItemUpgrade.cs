/*
 * Holds one upgrade step: a group id and level, a success rate, four per-slot improvement rates, a
 * cost, a revision item and its rate, and two material codes, each with a count. Every one of the
 * fourteen columns, int or float, is kept as a value and a packed copy from DataPacking.Packing,
 * and the property setter sets both together. Getters check the pair with DataPacking.IsHacking,
 * call EodGameManager.Get.HackingQuitApplication when it returns true, and then return the value.
 * Nothing here relates the columns to each other, for example by checking that a material code has
 * a count.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class ItemUpgrade
    {
        /// <summary>
        /// Fourteen, matching the public properties one for one.
        /// </summary>
        public const int MemberCount = 14;

        /// <summary>
        /// Eight int and six float pairs follow, and each float pair uses float for both halves.
        /// </summary>
        private int upgradeGroupId_Original;
        private int upgradeGroupId_Packing;

        private int itemUpgradeLevel_Original;
        private int itemUpgradeLevel_Packing;

        /// <summary>
        /// No range is enforced here, so any float, negative ones included, is stored and packed as
        /// given.
        /// </summary>
        private float successRate_Original;
        private float successRate_Packing;

        /// <summary>
        /// The four improvement rates are separate pairs, one per slot name, and each is checked on
        /// its own read.
        /// </summary>
        private float weaponImprove_Original;
        private float weaponImprove_Packing;

        private float amorImprove_Original;
        private float amorImprove_Packing;

        private float necklaceImprove_Original;
        private float necklaceImprove_Packing;

        private float ringImprove_Original;
        private float ringImprove_Packing;

        /// <summary>
        /// Also an int pair, and the setter does not reject a negative cost.
        /// </summary>
        private int upgradeCost_Original;
        private int upgradeCost_Packing;

        private int revisionItemId_Original;
        private int revisionItemId_Packing;

        private float revisionRate_Original;
        private float revisionRate_Packing;

        /// <summary>
        /// The two material slots are fixed pairs of code and count rather than a list. A third
        /// slot would need new fields, a new pair of properties and a larger MemberCount.
        /// </summary>
        private int materialItemCode1_Original;
        private int materialItemCode1_Packing;

        private int itemCount1_Original;
        private int itemCount1_Packing;

        private int materialItemCode2_Original;
        private int materialItemCode2_Packing;

        private int itemCount2_Original;
        private int itemCount2_Packing;

        public int upgradeGroupId
        {
            get { 
                // Arguments go in as value then packed copy. The check runs on every read, so
                // reading the same property often means calling IsHacking each time.
                if(DataPacking.IsHacking(upgradeGroupId_Original, upgradeGroupId_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return upgradeGroupId_Original;
            }
            // The value is written first because Packing reads upgradeGroupId_Original, not the
            // incoming value.
            set {
                upgradeGroupId_Original = value;
                upgradeGroupId_Packing = DataPacking.Packing( upgradeGroupId_Original );
            }
        }

        public int itemUpgradeLevel
        {
            get { 
                if(DataPacking.IsHacking(itemUpgradeLevel_Original, itemUpgradeLevel_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return itemUpgradeLevel_Original;
            }
            set {
                itemUpgradeLevel_Original = value;
                itemUpgradeLevel_Packing = DataPacking.Packing( itemUpgradeLevel_Original );
            }
        }

        public float successRate
        {
            get { 
                // Float getters call the same IsHacking with float arguments.
                if(DataPacking.IsHacking(successRate_Original, successRate_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return successRate_Original;
            }
            set {
                successRate_Original = value;
                successRate_Packing = DataPacking.Packing( successRate_Original );
            }
        }

        public float weaponImprove
        {
            get { 
                if(DataPacking.IsHacking(weaponImprove_Original, weaponImprove_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return weaponImprove_Original;
            }
            // Keeps weaponImprove_Packing equal to the packed form of what was just stored.
            // Writing the field directly would leave the old copy in place.
            set {
                weaponImprove_Original = value;
                weaponImprove_Packing = DataPacking.Packing( weaponImprove_Original );
            }
        }

        public float amorImprove
        {
            get { 
                if(DataPacking.IsHacking(amorImprove_Original, amorImprove_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return amorImprove_Original;
            }
            set {
                amorImprove_Original = value;
                amorImprove_Packing = DataPacking.Packing( amorImprove_Original );
            }
        }

        public float necklaceImprove
        {
            get { 
                if(DataPacking.IsHacking(necklaceImprove_Original, necklaceImprove_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return necklaceImprove_Original;
            }
            set {
                necklaceImprove_Original = value;
                necklaceImprove_Packing = DataPacking.Packing( necklaceImprove_Original );
            }
        }

        public float ringImprove
        {
            get { 
                if(DataPacking.IsHacking(ringImprove_Original, ringImprove_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return ringImprove_Original;
            }
            set {
                ringImprove_Original = value;
                ringImprove_Packing = DataPacking.Packing( ringImprove_Original );
            }
        }

        public int upgradeCost
        {
            get { 
                if(DataPacking.IsHacking(upgradeCost_Original, upgradeCost_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return upgradeCost_Original;
            }
            set {
                upgradeCost_Original = value;
                upgradeCost_Packing = DataPacking.Packing( upgradeCost_Original );
            }
        }

        public int revisionItemId
        {
            get { 
                if(DataPacking.IsHacking(revisionItemId_Original, revisionItemId_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return revisionItemId_Original;
            }
            set {
                revisionItemId_Original = value;
                revisionItemId_Packing = DataPacking.Packing( revisionItemId_Original );
            }
        }

        /// <summary>
        /// Read alone, revisionRate gets its own check, and nothing here ties it to revisionItemId.
        /// </summary>
        public float revisionRate
        {
            get { 
                if(DataPacking.IsHacking(revisionRate_Original, revisionRate_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return revisionRate_Original;
            }
            set {
                revisionRate_Original = value;
                revisionRate_Packing = DataPacking.Packing( revisionRate_Original );
            }
        }

        public int materialItemCode1
        {
            get { 
                if(DataPacking.IsHacking(materialItemCode1_Original, materialItemCode1_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return materialItemCode1_Original;
            }
            set {
                materialItemCode1_Original = value;
                materialItemCode1_Packing = DataPacking.Packing( materialItemCode1_Original );
            }
        }

        /// <summary>
        /// itemCount1 goes with materialItemCode1 by name only, and each is checked and set on its
        /// own.
        /// </summary>
        public int itemCount1
        {
            get { 
                if(DataPacking.IsHacking(itemCount1_Original, itemCount1_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return itemCount1_Original;
            }
            set {
                itemCount1_Original = value;
                itemCount1_Packing = DataPacking.Packing( itemCount1_Original );
            }
        }

        public int materialItemCode2
        {
            get { 
                if(DataPacking.IsHacking(materialItemCode2_Original, materialItemCode2_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return materialItemCode2_Original;
            }
            set {
                materialItemCode2_Original = value;
                materialItemCode2_Packing = DataPacking.Packing( materialItemCode2_Original );
            }
        }

        public int itemCount2
        {
            // Reading before the setter has run checks the default 0 and 0 pair, and the outcome
            // is decided in DataPacking.
            get { 
                if(DataPacking.IsHacking(itemCount2_Original, itemCount2_Packing))
                    EodGameManager.Get.HackingQuitApplication();
                return itemCount2_Original;
            }
            set {
                // Last setter of the row. Like the rest, it is the only path that keeps this pair
                // in step.
                itemCount2_Original = value;
                itemCount2_Packing = DataPacking.Packing( itemCount2_Original );
            }
        }
    }
}
