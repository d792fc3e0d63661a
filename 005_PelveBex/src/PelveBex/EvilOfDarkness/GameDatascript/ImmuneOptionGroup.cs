/*
 * Holds one immune-option group record: a long group value kept beside a packed copy, and a list
 * of nested Unit entries. Setters write the plain value and then a copy made from it by
 * DataPacking.Packing. Getters of packed values pass both copies to DataPacking.IsHacking and call
 * HackingQuitApplication when it reports true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ImmuneOptionGroup
	{
		/// <summary>
		/// count of member variables
		/// </summary>
		public const int MemberCount = 3;

private long immuneOptionGroup_Original;
private long immuneOptionGroup_Packing;

public long immuneOptionGroup
{
    get
    {
        if (DataPacking.IsHacking(this.immuneOptionGroup_Original, this.immuneOptionGroup_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.immuneOptionGroup_Original;
    }
    
    set
    {
        this.immuneOptionGroup_Original = value;
        this.immuneOptionGroup_Packing = DataPacking.Packing(this.immuneOptionGroup_Original);
    }
}

/// <summary>
/// The list has no packed copy, so its getter runs no check. The setter stores the caller's list
/// reference rather than a copy, so later changes to that list show up here, and null is accepted.
/// </summary>
private List<Unit> unitList_Original;

public List<Unit> unitList
{
    get
    {
        return this.unitList_Original;
    }
    
    set
    {
        this.unitList_Original = value;
    }
}


		/// <summary>
		/// Each Unit pairs a checked int, optionDivision, with a text value, tecDesc, that is
		/// stored once and read without a check.
		/// </summary>
		[Serializable]
		public sealed class Unit
		{
			private int optionDivision_Original;
			private int optionDivision_Packing;

			public int optionDivision
			{
				get
				{
					if (DataPacking.IsHacking(this.optionDivision_Original, this.optionDivision_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}

					return this.optionDivision_Original;
				}

				set
				{
					this.optionDivision_Original = value;
					this.optionDivision_Packing = DataPacking.Packing(this.optionDivision_Original);
				}
			}

			private string tecDesc_Original;

			public string tecDesc
			{
				get
				{
					return this.tecDesc_Original;
				}

				set
				{
					this.tecDesc_Original = value;
				}
			}


		}
	}
}
