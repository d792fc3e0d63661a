// 가이드 설명 데이터
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// One guide entry of three ints: generalTypeCode, groupIndex and textGuideMain, each with a
	/// raw field and a packed copy.
	/// </summary>
	[System.Serializable]
	public sealed class GuideMainData
	{
	    /// <summary>
	    /// 3, one per public property below.
	    /// </summary>
	    public const int MemberCount = 3;
		int generalTypeCode_Original;
		int generalTypeCode_Packing;
		public int generalTypeCode {
			get {
				// Each getter passes the raw value and its packed copy to DataPacking.IsHacking.
				// When that reports true, it calls HackingQuitApplication with an empty string,
				// then returns the raw value.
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
				groupIndex_Original = value;
				groupIndex_Packing = DataPacking.Packing( groupIndex_Original );
			}
		}
		
		/// <summary>
		/// textGuideMain is an int, not a string; this class stores no text of its own.
		/// </summary>
		int textGuideMain_Original;
		int textGuideMain_Packing;
		public int textGuideMain {
			get {
				if ( DataPacking.IsHacking( textGuideMain_Original, textGuideMain_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return textGuideMain_Original;
			}
			set {
				textGuideMain_Original = value;
				textGuideMain_Packing = DataPacking.Packing( textGuideMain_Original );
			}
		}
		
	}
}
