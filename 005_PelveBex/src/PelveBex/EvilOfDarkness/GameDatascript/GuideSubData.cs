// 가이드 설명 데이터
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// One guide sub-entry of four ints: groupIndex, generalTypeCode, textGuideSub and
	/// textGuideDescription, each kept as a raw field plus a packed copy.
	/// </summary>
	[System.Serializable]
	public sealed class GuideSubData
	{
	    /// <summary>
	    /// 4, one per public property.
	    /// </summary>
	    public const int MemberCount = 4;
		int groupIndex_Original;
		int groupIndex_Packing;
		public int groupIndex {
			get {
				if ( DataPacking.IsHacking( groupIndex_Original, groupIndex_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return groupIndex_Original;
			}
			set {
				// Raw value first, then its packed copy computed from it; the getter compares
				// exactly these two fields, so both must change only through this setter.
				groupIndex_Original = value;
				groupIndex_Packing = DataPacking.Packing( groupIndex_Original );
			}
		}
		
		int generalTypeCode_Original;
		int generalTypeCode_Packing;
		public int generalTypeCode {
			get {
				if ( DataPacking.IsHacking( generalTypeCode_Original, generalTypeCode_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return generalTypeCode_Original;
			}
			set {
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );
			}
		}
		
		/// <summary>
		/// textGuideSub and textGuideDescription are int keys, not strings, and follow the same
		/// checked pattern.
		/// </summary>
		int textGuideSub_Original;
		int textGuideSub_Packing;
		public int textGuideSub {
			get {
				if ( DataPacking.IsHacking( textGuideSub_Original, textGuideSub_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return textGuideSub_Original;
			}
			set {
				textGuideSub_Original = value;
				textGuideSub_Packing = DataPacking.Packing( textGuideSub_Original );
			}
		}
		
		/// <summary>
		/// Until the setter runs, both fields hold the int default of 0.
		/// </summary>
		int textGuideDescription_Original;
		int textGuideDescription_Packing;
		public int textGuideDescription {
			get {
				if ( DataPacking.IsHacking( textGuideDescription_Original, textGuideDescription_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return textGuideDescription_Original;
			}
			set {
				textGuideDescription_Original = value;
				textGuideDescription_Packing = DataPacking.Packing( textGuideDescription_Original );
			}
		}
		
	}
}
