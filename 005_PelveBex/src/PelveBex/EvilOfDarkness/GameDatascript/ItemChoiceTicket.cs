/*
 * Holds one choice-ticket record: a general type code, a choice group id, a required class and an
 * item list code. The three int values each keep a plain field and a DataPacking.Packing copy,
 * written together by the setter. Each get compares that pair with DataPacking.IsHacking and calls
 * HackingQuitApplication when the check is true. requiredClass is an enum stored once and read
 * with no check.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ItemChoiceTicket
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

private int itemChoiceGroupId_Original;
private int itemChoiceGroupId_Packing;

public int itemChoiceGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.itemChoiceGroupId_Original, this.itemChoiceGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemChoiceGroupId_Original;
    }
    
    set
    {
        this.itemChoiceGroupId_Original = value;
        this.itemChoiceGroupId_Packing = DataPacking.Packing(this.itemChoiceGroupId_Original);
    }
}

/// <summary>
/// requiredClass uses the same fully qualified Define.Character.eClass type as Item.requiredClass
/// and has no packed copy.
/// </summary>
private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass_Original;

public PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass
{
    get
    {
        return this.requiredClass_Original;
    }
    
    set
    {
        this.requiredClass_Original = value;
    }
}

private int itemListCode_Original;
private int itemListCode_Packing;

public int itemListCode
{
    get
    {
        if (DataPacking.IsHacking(this.itemListCode_Original, this.itemListCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemListCode_Original;
    }
    
    set
    {
        // Worked trace: itemListCode = 20 stores 20, then Packing(20). The next get passes (20,
        // Packing(20)) to IsHacking before returning 20.
        this.itemListCode_Original = value;
        this.itemListCode_Packing = DataPacking.Packing(this.itemListCode_Original);
    }
}


	}
}
