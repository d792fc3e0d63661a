/*
 * Describes a loadable asset by a checked generalTypeCode pair and a plain folder and file name,
 * which GetPath joins into one relative path under GameData.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class Prefab
	{
		public const int MemberCount = 3;

		private int generalTypeCode_Original;

		private int generalTypeCode_Packing;

		private string filePath_Original;

		private string fileName_Original;

		public int generalTypeCode
		{
			get
			{
				if (global::DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.generalTypeCode_Original;
			}
			set
			{
				this.generalTypeCode_Original = value;
				this.generalTypeCode_Packing = global::DataPacking.Packing(this.generalTypeCode_Original);
			}
		}

		public string filePath
		{
			get
			{
				return this.filePath_Original;
			}
			set
			{
				this.filePath_Original = value;
			}
		}

		public string fileName
		{
			get
			{
				return this.fileName_Original;
			}
			set
			{
				this.fileName_Original = value;
			}
		}

		public string GetPath()
		{
			// No separator is added between filePath and fileName, so filePath has to end with a
			// slash: filePath "Monster/" and fileName "Orc" give "GameData/Monster/Orc". A null
			// part adds nothing to the result.
			return "GameData/" + this.filePath + this.fileName;
		}
	}
}
