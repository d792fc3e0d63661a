/*
 * Holds one item group: a guarded integer code and a list of ItemGroup entries. Each entry holds
 * an item code, an item count, a required eClass taken in through the static import, and a float
 * rate. Every int and the float rate use the plain-plus-packed pair checked by
 * DataPacking.IsHacking on read. requiredClass and the list reference have no twin, and no check
 * relates the rates in the list to one another.
 */
using System;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// 뽑기 Item 그룹
    /// </summary>
    [Serializable]
    public sealed class ShopGachaItemGroup
    {
        /// <summary>
        /// Five is the one integer property here plus the four of ItemGroup (1 + 4 = 5); the list
        /// is not counted.
        /// </summary>
        public const int MemberCount = 5;

        private int gachaItemGroupCode_Original;
        private int gachaItemGroupCode_Packing;

        /// <summary>
        /// Null until set, and returned by reference, so callers editing it change this object.
        /// </summary>
        private List<ItemGroup> itemGroupList_Original;
        
        public ShopGachaItemGroup()
        {
                    }

public int gachaItemGroupCode
{
    get
        {
        if (DataPacking.IsHacking(gachaItemGroupCode_Original, gachaItemGroupCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return gachaItemGroupCode_Original;
    }
    set {
        gachaItemGroupCode_Original = value;
	gachaItemGroupCode_Packing = DataPacking.Packing(gachaItemGroupCode_Original);
    }
}

public List<ItemGroup> itemGroupList
{
get
    {
        return itemGroupList_Original;
    }
    set { itemGroupList_Original = value; }
}
        [Serializable]
        public sealed class ItemGroup
        {
private int itemCode_Original;
private int itemCode_Packing;
private int itemCount_Original;
  private int itemCount_Packing;
/// <summary>
/// The only ItemGroup member without a packed twin; it is returned directly and defaults to the
/// zero value of eClass.
/// </summary>
private eClass requiredClass_Original;
            /// <summary>
            /// Float pair: Packing is called with the float and its result kept in a float field,
            /// as with the float price in ShopEventPackage.
            /// </summary>
            private float groupRate_Original;
            private float groupRate_Packing;

            public ItemGroup()
        {
                    }

public int itemCode
{
    get
        {
        if (DataPacking.IsHacking(itemCode_Original, itemCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return itemCode_Original;
    }
    set {
        itemCode_Original = value;
	itemCode_Packing = DataPacking.Packing(itemCode_Original);
    }
}

/// <summary>
/// Any int is stored, including 0 or negatives; it is checked separately from itemCode.
/// </summary>
public int itemCount
{
    get
        {
        if (DataPacking.IsHacking(itemCount_Original, itemCount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return itemCount_Original;
    }
    set {
        itemCount_Original = value;
	itemCount_Packing = DataPacking.Packing(itemCount_Original);
    }
}

public eClass requiredClass
{
get
    {
        return requiredClass_Original;
    }
    set { requiredClass_Original = value; }
}

public float groupRate
{
    get
        {
        if (DataPacking.IsHacking(groupRate_Original, groupRate_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return groupRate_Original;
    }
    set {
        groupRate_Original = value;
	groupRate_Packing = DataPacking.Packing(groupRate_Original);
    }
}
        }
    }
}
