/*
 * Has the same shape as the immune-option group, keyed by removeOptionGroup. It holds a checked
 * long group value and a list of Unit rows, each with a checked optionDivision and a plain
 * tecDesc. Every checked setter writes the raw field and its DataPacking.Packing copy together.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class GuardianStoneRemoveOptionGroup
	{
	    /// <summary>
	    /// 3 counts removeOptionGroup, optionDivision and tecDesc; unitList is not counted.
	    /// </summary>
	    public const int MemberCount = 3;
		long removeOptionGroup_Original;
		long removeOptionGroup_Packing;
		public long removeOptionGroup {
			get {
				if ( DataPacking.IsHacking( removeOptionGroup_Original, removeOptionGroup_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return removeOptionGroup_Original;
			}
			set {
				removeOptionGroup_Original = value;
				// The packed copy is computed from the field just written, so after a set both
				// fields describe the same value. Assigning removeOptionGroup_Original directly
				// would leave the copy out of step with what the getter compares.
				removeOptionGroup_Packing = DataPacking.Packing( removeOptionGroup_Original );
			}
		}
		
		[System.Serializable]
		public sealed class Unit
		{
			int optionDivision_Original;
			int optionDivision_Packing;
			public int optionDivision {
				get {
					if ( DataPacking.IsHacking( optionDivision_Original, optionDivision_Packing ) ) {
						EodGameManager.Get.HackingQuitApplication( string.Empty );
					}
					return optionDivision_Original;
				}
				set {
					optionDivision_Original = value;
					optionDivision_Packing = DataPacking.Packing( optionDivision_Original );
				}
			}
			string tecDesc_Original;
			public string tecDesc {
				get {
					return tecDesc_Original;
				}
				set {
					tecDesc_Original = value;
				}
			}
		}
		
		List<Unit> unitList_Original;
		public List<Unit> unitList {
			get {
				return unitList_Original;
			}
			set {
				unitList_Original = value;
			}
		}
	}
}
