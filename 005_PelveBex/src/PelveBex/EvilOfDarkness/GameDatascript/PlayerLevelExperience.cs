/*
 * Stores one row of level data: an int level, two long experience amounts and four further int
 * values, each kept as a plain field plus a DataPacking.Packing copy. Each getter checks its pair
 * with DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication with an empty string
 * when the pair does not pass, and then returns the plain value; each setter writes the plain
 * field first and then recomputes the copy from it.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class PlayerLevelExperience
	{
		/// <summary>
		/// Equals the seven properties below; nothing in this class computes it.
		/// </summary>
		public const int MemberCount = 7;

		private int level_Original;

		private int level_Packing;

		/// <summary>
		/// The two experience pairs are long, so Packing and IsHacking are called with long
		/// arguments here, while the other five pairs use int.
		/// </summary>
		private long needExperience_Original;

		private long needExperience_Packing;

		private long needExperienceToNextLevel_Original;

		private long needExperienceToNextLevel_Packing;

		private int skillPoint_Original;

		private int skillPoint_Packing;

		private int keySave_Original;

		private int keySave_Packing;

		private int keyRegenTime_Original;

		private int keyRegenTime_Packing;

		private int keyGift_Original;

		private int keyGift_Packing;

		public int level
		{
			get
			{
				if (global::DataPacking.IsHacking(this.level_Original, this.level_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.level_Original;
			}
			set
			{
				this.level_Original = value;
				this.level_Packing = global::DataPacking.Packing(this.level_Original);
			}
		}

		/// <summary>
		/// needExperience and needExperienceToNextLevel are set separately; nothing in this class
		/// derives either one from the other or from level.
		/// </summary>
		public long needExperience
		{
			get
			{
				if (global::DataPacking.IsHacking(this.needExperience_Original, this.needExperience_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.needExperience_Original;
			}
			set
			{
				this.needExperience_Original = value;
				this.needExperience_Packing = global::DataPacking.Packing(this.needExperience_Original);
			}
		}

		public long needExperienceToNextLevel
		{
			get
			{
				if (global::DataPacking.IsHacking(this.needExperienceToNextLevel_Original, this.needExperienceToNextLevel_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.needExperienceToNextLevel_Original;
			}
			set
			{
				this.needExperienceToNextLevel_Original = value;
				this.needExperienceToNextLevel_Packing = global::DataPacking.Packing(this.needExperienceToNextLevel_Original);
			}
		}

		/// <summary>
		/// The setter does not run the check, so assigning a value replaces a mismatched pair
		/// without calling HackingQuitApplication.
		/// </summary>
		public int skillPoint
		{
			get
			{
				if (global::DataPacking.IsHacking(this.skillPoint_Original, this.skillPoint_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.skillPoint_Original;
			}
			set
			{
				this.skillPoint_Original = value;
				this.skillPoint_Packing = global::DataPacking.Packing(this.skillPoint_Original);
			}
		}

		/// <summary>
		/// No bounds are enforced on the key values; zero or negative numbers are stored and
		/// returned as given.
		/// </summary>
		public int keySave
		{
			get
			{
				if (global::DataPacking.IsHacking(this.keySave_Original, this.keySave_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.keySave_Original;
			}
			set
			{
				this.keySave_Original = value;
				this.keySave_Packing = global::DataPacking.Packing(this.keySave_Original);
			}
		}

		public int keyRegenTime
		{
			get
			{
				if (global::DataPacking.IsHacking(this.keyRegenTime_Original, this.keyRegenTime_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.keyRegenTime_Original;
			}
			set
			{
				this.keyRegenTime_Original = value;
				this.keyRegenTime_Packing = global::DataPacking.Packing(this.keyRegenTime_Original);
			}
		}

		public int keyGift
		{
			get
			{
				if (global::DataPacking.IsHacking(this.keyGift_Original, this.keyGift_Packing))
				{
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.keyGift_Original;
			}
			set
			{
				this.keyGift_Original = value;
				this.keyGift_Packing = global::DataPacking.Packing(this.keyGift_Original);
			}
		}
	}
}
