/*
 * Holds one piece store product row of six columns: a general type code, a product slot, an item
 * type code and count, a buy type and a price. Five are int pairs. They are checked on read with
 * DataPacking.IsHacking, which leads to EodGameManager.Get.HackingQuitApplication on a true
 * result, and rewritten with their DataPacking.Packing twin on write. buyType is unchecked.
 */
using UnityEngine;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
    [Serializable]
    public sealed class ServantPieceStoreProduct {
        /// <summary>
        /// Six numbered columns; the _Packing twins are not counted.
        /// </summary>
        public const int MemberCount = 6;
        private int generalTypeCode_Original; // 1
        private int generalTypeCode_Packing;
        private int productSlot_Original; // 2
        private int productSlot_Packing;
        private int itemTypeCode_Original; // 3
        private int itemTypeCode_Packing;
        private int itemCount_Original; // 4
        private int itemCount_Packing;
        /// <summary>
        /// Uses eEquipType, the same enum ServantAchievement uses for equipType, and like it has no
        /// twin and no check.
        /// </summary>
        private eEquipType buyType_Original; // 5
        private int price_Original; // 6
        private int price_Packing;

        public int generalTypeCode {
            get {
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return generalTypeCode_Original;
            }
            set {
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int productSlot {
            get {
                if (DataPacking.IsHacking(productSlot_Original, productSlot_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return productSlot_Original;
            }
            set {
                productSlot_Original = value;
                productSlot_Packing = DataPacking.Packing(productSlot_Original);
            }
        }
        public int itemTypeCode {
            get {
                if (DataPacking.IsHacking(itemTypeCode_Original, itemTypeCode_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return itemTypeCode_Original;
            }
            set {
                itemTypeCode_Original = value;
                itemTypeCode_Packing = DataPacking.Packing(itemTypeCode_Original);
            }
        }
        /// <summary>
        /// itemCount and price are separate pairs; reading one checks only that pair.
        /// </summary>
        public int itemCount {
            get {
                if (DataPacking.IsHacking(itemCount_Original, itemCount_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return itemCount_Original;
            }
            set {
                itemCount_Original = value;
                itemCount_Packing = DataPacking.Packing(itemCount_Original);
            }
        }
        public eEquipType buyType {
            get {
                return buyType_Original;
            }
            set {
                buyType_Original = value;
            }
        }
        public int price {
            get {
                if (DataPacking.IsHacking(price_Original, price_Packing)) EodGameManager.Get.HackingQuitApplication(string.Empty);
                return price_Original;
            }
            set {
                price_Original = value;
                price_Packing = DataPacking.Packing(price_Original);
            }
        }
    }
}
