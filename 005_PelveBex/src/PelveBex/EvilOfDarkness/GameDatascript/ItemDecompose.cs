/*
 * Holds one decompose record of four checked ints: generalTypeCode, itemTypeCode,
 * decompositionItemCode and itemCount. Each value has a plain field and a DataPacking.Packing
 * copy, which the setter writes together. Each get checks the pair with DataPacking.IsHacking and
 * calls HackingQuitApplication when the check is true, then returns the plain value.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ItemDecompose
	{
		/// <summary>
		/// count of member variables
		/// </summary>
		public const int MemberCount = 4;

private int generalTypeCode_Original;
private int generalTypeCode_Packing;

public int generalTypeCode
{
    get
    {
        if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.generalTypeCode_Original;
    }
    
    set
    {
        this.generalTypeCode_Original = value;
        this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
    }
}

private int itemTypeCode_Original;
private int itemTypeCode_Packing;

public int itemTypeCode
{
    get
    {
        if (DataPacking.IsHacking(this.itemTypeCode_Original, this.itemTypeCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemTypeCode_Original;
    }
    
    set
    {
        this.itemTypeCode_Original = value;
        this.itemTypeCode_Packing = DataPacking.Packing(this.itemTypeCode_Original);
    }
}

/// <summary>
/// decompositionItemCode is an int like Item.decompositionCode, but nothing in either class links
/// the two records.
/// </summary>
private int decompositionItemCode_Original;
private int decompositionItemCode_Packing;

public int decompositionItemCode
{
    get
    {
        if (DataPacking.IsHacking(this.decompositionItemCode_Original, this.decompositionItemCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.decompositionItemCode_Original;
    }
    
    set
    {
        this.decompositionItemCode_Original = value;
        this.decompositionItemCode_Packing = DataPacking.Packing(this.decompositionItemCode_Original);
    }
}

private int itemCount_Original;
private int itemCount_Packing;

public int itemCount
{
    get
    {
        // Worked trace: itemCount = 5 stores 5, then Packing(5). This call then receives (5,
        // Packing(5)), and if HackingQuitApplication returns, 5 is still returned.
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


	}
}
