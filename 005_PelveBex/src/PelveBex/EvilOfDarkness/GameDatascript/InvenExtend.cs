/*
 * Holds one inventory-extension record of four int values and an equipment-type enum. Each int has
 * a plain private field and a packed field. The setter fills the plain field first and then the
 * packed field, computed from it by DataPacking.Packing. The getter hands both fields to
 * DataPacking.IsHacking before returning the plain value, and calls
 * EodGameManager.Get.HackingQuitApplication when that check is true. The enum has no packed
 * partner and is read and written with no check.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class InvenExtend
	{
		/// <summary>
		/// count of member variables
		/// </summary>
		public const int MemberCount = 5;

private int extendGrade_Original;
private int extendGrade_Packing;

public int extendGrade
{
    get
    {
        // Worked trace: after extendGrade = 3, this call receives (3, Packing(3)). If
        // HackingQuitApplication returns, control falls through and the getter still returns 3.
        if (DataPacking.IsHacking(this.extendGrade_Original, this.extendGrade_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.extendGrade_Original;
    }
    
    set
    {
        this.extendGrade_Original = value;
        this.extendGrade_Packing = DataPacking.Packing(this.extendGrade_Original);
    }
}

/// <summary>
/// increaseValue and accumulateValue are separate pairs. Setting one never updates the other, so
/// any sum between them is kept by callers.
/// </summary>
private int increaseValue_Original;
private int increaseValue_Packing;

public int increaseValue
{
    get
    {
        if (DataPacking.IsHacking(this.increaseValue_Original, this.increaseValue_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.increaseValue_Original;
    }
    
    set
    {
        this.increaseValue_Original = value;
        this.increaseValue_Packing = DataPacking.Packing(this.increaseValue_Original);
    }
}

private int accumulateValue_Original;
private int accumulateValue_Packing;

public int accumulateValue
{
    get
    {
        if (DataPacking.IsHacking(this.accumulateValue_Original, this.accumulateValue_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.accumulateValue_Original;
    }
    
    set
    {
        this.accumulateValue_Original = value;
        this.accumulateValue_Packing = DataPacking.Packing(this.accumulateValue_Original);
    }
}

/// <summary>
/// equipType is the only value in this record stored without a packed partner, so reads of it are
/// never checked.
/// </summary>
private eEquipType equipType_Original;

public eEquipType equipType
{
    get
    {
        return this.equipType_Original;
    }
    
    set
    {
        this.equipType_Original = value;
    }
}

private int invenExtendPrice_Original;
private int invenExtendPrice_Packing;

public int invenExtendPrice
{
    get
    {
        if (DataPacking.IsHacking(this.invenExtendPrice_Original, this.invenExtendPrice_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.invenExtendPrice_Original;
    }
    
    set
    {
        this.invenExtendPrice_Original = value;
        this.invenExtendPrice_Packing = DataPacking.Packing(this.invenExtendPrice_Original);
    }
}


	}
}
