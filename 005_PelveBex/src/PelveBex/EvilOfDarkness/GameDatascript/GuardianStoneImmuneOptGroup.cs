/*
 * Holds one immune-option group: a long group value plus a list of Unit rows, each an int
 * optionDivision and a tecDesc string. Each numeric value is stored twice on set, once raw and
 * once through DataPacking.Packing. On every get the two copies go to DataPacking.IsHacking, and
 * EodGameManager.Get.HackingQuitApplication is called when it reports true. The strings and the
 * list are kept as single plain fields.
 */
using System.Collections.Generic;

// Guardian Stone을 착용했을때 면역 옵션에 걸리지 않는다.
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class GuardianStoneImmuneOptGroup
	{
	    /// <summary>
	    /// 3 counts immuneOptionGroup plus the two Unit fields, optionDivision and tecDesc;
	    /// unitList itself is not counted.
	    /// </summary>
	    public const int MemberCount = 3;
		long immuneOptionGroup_Original;
		long immuneOptionGroup_Packing;
		public long immuneOptionGroup {
			get {
				if ( DataPacking.IsHacking( immuneOptionGroup_Original, immuneOptionGroup_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return immuneOptionGroup_Original;
			}
			set {
				immuneOptionGroup_Original = value;
				immuneOptionGroup_Packing = DataPacking.Packing( immuneOptionGroup_Original );
			}
		}
		
		[System.Serializable]
		public sealed class Unit
		{
			/// <summary>
			/// Each Unit keeps its own raw and packed pair, so rows in unitList are checked one at
			/// a time, only when their optionDivision is read.
			/// </summary>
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
				// Returns the stored list itself, not a copy, so callers edit the shared instance;
				// it is null until the setter runs.
				return unitList_Original;
			}
			set {
				unitList_Original = value;
			}
		}
	}
}
