// 길드 경험치
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// One guild level row of three ints: level, needExperience and needExperienceToNextLevel, each
	/// with a packed copy checked on read.
	/// </summary>
	[System.Serializable]
	public sealed class GuildLevelExperience
	{
	    /// <summary>
	    /// 3, one per property.
	    /// </summary>
	    public const int MemberCount = 3;
		int level_Original;
		int level_Packing;
		public int level {
			get {
				if ( DataPacking.IsHacking( level_Original, level_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return level_Original;
			}
			set {
				level_Original = value;
				level_Packing = DataPacking.Packing( level_Original );
			}
		}
		
		int needExperience_Original;
		int needExperience_Packing;
		/// <summary>
		/// needExperience and needExperienceToNextLevel are separate stored values. Neither is
		/// derived here from the other or from level; each returns exactly what was last set.
		/// </summary>
		public int needExperience {
			get {
				if ( DataPacking.IsHacking( needExperience_Original, needExperience_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return needExperience_Original;
			}
			set {
				needExperience_Original = value;
				needExperience_Packing = DataPacking.Packing( needExperience_Original );
			}
		}
		
		int needExperienceToNextLevel_Original;
		int needExperienceToNextLevel_Packing;
		public int needExperienceToNextLevel {
			get {
				if ( DataPacking.IsHacking( needExperienceToNextLevel_Original, needExperienceToNextLevel_Packing ) ) {
					EodGameManager.Get.HackingQuitApplication( string.Empty );
				}
				return needExperienceToNextLevel_Original;
			}
			set {
				// Raw before packed, as in the other setters, so the pair handed to IsHacking on
				// the next read comes from the same value.
				needExperienceToNextLevel_Original = value;
				needExperienceToNextLevel_Packing = DataPacking.Packing( needExperienceToNextLevel_Original );
			}
		}
		
	}
}
