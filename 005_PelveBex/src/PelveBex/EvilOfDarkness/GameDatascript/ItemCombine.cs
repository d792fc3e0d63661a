/*
 * Holds one combine record: a group id, a rank, a float conItemDivision, an item count, a needed
 * enchant level and transItem. All six values are checked. Each one has a plain field and a packed
 * field, and its setter writes the plain field first, then the packed field derived from it by
 * DataPacking.Packing. Each get passes both fields to DataPacking.IsHacking and calls
 * HackingQuitApplication when the check returns true. No property here reads another, so a record
 * can be filled in any order.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ItemCombine
	{
		/// <summary>
		/// count of member variables
		/// </summary>
		public const int MemberCount = 6;

private int combineGroupId_Original;
private int combineGroupId_Packing;

public int combineGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.combineGroupId_Original, this.combineGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.combineGroupId_Original;
    }
    
    set
    {
        this.combineGroupId_Original = value;
        this.combineGroupId_Packing = DataPacking.Packing(this.combineGroupId_Original);
    }
}

private int combineRank_Original;
private int combineRank_Packing;

public int combineRank
{
    get
    {
        if (DataPacking.IsHacking(this.combineRank_Original, this.combineRank_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.combineRank_Original;
    }
    
    set
    {
        this.combineRank_Original = value;
        this.combineRank_Packing = DataPacking.Packing(this.combineRank_Original);
    }
}

/// <summary>
/// conItemDivision is a float, so its packed field is a float and Packing and IsHacking are called
/// with float arguments. The other five values are ints.
/// </summary>
private float conItemDivision_Original;
private float conItemDivision_Packing;

public float conItemDivision
{
    get
    {
        if (DataPacking.IsHacking(this.conItemDivision_Original, this.conItemDivision_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.conItemDivision_Original;
    }
    
    set
    {
        this.conItemDivision_Original = value;
        this.conItemDivision_Packing = DataPacking.Packing(this.conItemDivision_Original);
    }
}

/// <summary>
/// itemCount accepts any int, including zero and negatives. No minimum is enforced here.
/// </summary>
private int itemCount_Original;
private int itemCount_Packing;

public int itemCount
{
    get
    {
        if (DataPacking.IsHacking(this.itemCount_Original, this.itemCount_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemCount_Original;
    }
    
    set
    {
        this.itemCount_Original = value;
        this.itemCount_Packing = DataPacking.Packing(this.itemCount_Original);
    }
}

/// <summary>
/// needEchantLevel is stored exactly as set. No check against an item's actual level is made in
/// this class.
/// </summary>
private int needEchantLevel_Original;
private int needEchantLevel_Packing;

public int needEchantLevel
{
    get
    {
        if (DataPacking.IsHacking(this.needEchantLevel_Original, this.needEchantLevel_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.needEchantLevel_Original;
    }
    
    set
    {
        this.needEchantLevel_Original = value;
        this.needEchantLevel_Packing = DataPacking.Packing(this.needEchantLevel_Original);
    }
}

private int transItem_Original;
private int transItem_Packing;

public int transItem
{
    get
    {
        if (DataPacking.IsHacking(this.transItem_Original, this.transItem_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.transItem_Original;
    }
    
    set
    {
        // Worked trace: transItem = 7 stores 7, then Packing(7). A later read hands (7,
        // Packing(7)) to IsHacking.
        this.transItem_Original = value;
        this.transItem_Packing = DataPacking.Packing(this.transItem_Original);
    }
}


	}
}
