// 이미지 정보
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// An image entry: a checked int generalTypeCode and three plain strings, filePath, fileName
	/// and atlasName.
	/// </summary>
	[System.Serializable]
	public sealed class Image
	{
	    /// <summary>
	    /// 4, one per property.
	    /// </summary>
	    public const int MemberCount = 4;
		int generalTypeCode_Original;
		int generalTypeCode_Packing;
		public int generalTypeCode {
			get {
				// Only generalTypeCode is checked through IsHacking; the string getters below
				// return their fields directly.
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
		/// Each string is stored as given and stays null until set. Nothing here joins filePath and
		/// fileName or checks them against atlasName.
		/// </summary>
		string filePath_Original;
		public string filePath {
			get {
				return filePath_Original;
			}
			set {
				filePath_Original = value;
			}
		}
		
		string fileName_Original;
		public string fileName {
			get {
				return fileName_Original;
			}
			set {
				fileName_Original = value;
			}
		}
		
		string atlasName_Original;
		public string atlasName {
			get {
				return atlasName_Original;
			}
			set {
				atlasName_Original = value;
			}
		}
		
	}
}
