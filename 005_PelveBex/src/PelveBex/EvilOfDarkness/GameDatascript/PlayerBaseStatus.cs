/*
 * Holds a general type code plus a list of Unit entries, each carrying 24 numeric properties,
 * among them classType and level. Every numeric value is kept twice: the setter writes the plain
 * field and then a second field computed by DataPacking.Packing from it, and the getter passes
 * both to DataPacking.IsHacking before returning the plain field. When IsHacking reports the pair
 * as not matching, the getter calls EodGameManager.Get.HackingQuitApplication with an empty
 * string. The list itself has no second copy, so only the numbers held by the outer object and by
 * each Unit take part in this check.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[global::System.Serializable]
	public sealed class PlayerBaseStatus
	{
		/// <summary>
		/// Equals generalTypeCode plus the 24 numeric properties of Unit; unitList is not part of
		/// the count. Nothing in this file computes or reads it, so it stays 25 unless edited.
		/// </summary>
		public const int MemberCount = 25;

		/// <summary>
		/// Plain value that the getter returns; in this class it is written only by the setter,
		/// together with generalTypeCode_Packing.
		/// </summary>
		private int generalTypeCode_Original;

		/// <summary>
		/// Second copy computed by DataPacking.Packing from the plain field; it is read only as the
		/// second argument to IsHacking.
		/// </summary>
		private int generalTypeCode_Packing;

		/// <summary>
		/// Holds whatever list reference was assigned, without creating or copying one, so it is
		/// null until set and every holder of this object shares the same list.
		/// </summary>
		private List<global::PelveBex.EvilOfDarkness.GameDatascript.PlayerBaseStatus.Unit> unitList_Original;

		public int generalTypeCode
		{
			get
			{
				// The check runs on every read, not only after a write, so reading the property in
				// a loop repeats the IsHacking call each time; reading it once into a local avoids
				// that.
				if (global::DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
				{
					// The call gets an empty string; if it returns, execution continues to the
					// next line and the plain value is still handed back.
					global::EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return this.generalTypeCode_Original;
			}
			set
			{
				// The plain field is written first because the next line packs from the field, not
				// from value; swapping the two lines would pack the previous value and leave the
				// pair out of step for the next read.
				this.generalTypeCode_Original = value;
				this.generalTypeCode_Packing = global::DataPacking.Packing(this.generalTypeCode_Original);
			}
		}

		public List<global::PelveBex.EvilOfDarkness.GameDatascript.PlayerBaseStatus.Unit> unitList
		{
			get
			{
				// No IsHacking check here, unlike the numeric properties; changes made through the
				// returned list are seen by every holder of this object.
				return this.unitList_Original;
			}
			set
			{
				this.unitList_Original = value;
			}
		}

		/// <summary>
		/// One entry of unitList. Each of its properties repeats the generalTypeCode pattern: a
		/// plain field, a packed field of the same type, a getter that checks the pair and a setter
		/// that rewrites both.
		/// </summary>
		[global::System.Serializable]
		public sealed class Unit
		{
			/// <summary>
			/// Five pairs are int (classType, level, matrixUseStm, matrixMaintainTime,
			/// matrixCoolTime); the other nineteen are float, and each packed field always has the
			/// same type as its plain field.
			/// </summary>
			private int classType_Original;

			private int classType_Packing;

			private int level_Original;

			private int level_Packing;

			/// <summary>
			/// For float pairs, Packing is called with a float and its result is stored as a float;
			/// IsHacking then receives two floats.
			/// </summary>
			private float hp_Original;

			private float hp_Packing;

			private float stm_Original;

			private float stm_Packing;

			private int matrixUseStm_Original;

			private int matrixUseStm_Packing;

			private int matrixMaintainTime_Original;

			private int matrixMaintainTime_Packing;

			private float matrixSlowPecent_Original;

			private float matrixSlowPecent_Packing;

			private int matrixCoolTime_Original;

			private int matrixCoolTime_Packing;

			private float hpRegenerationPer5Sec_Original;

			private float hpRegenerationPer5Sec_Packing;

			private float stmChrg_Original;

			private float stmChrg_Packing;

			private float attkPowMin_Original;

			private float attkPowMin_Packing;

			private float attkPowMax_Original;

			private float attkPowMax_Packing;

			private float attkSpd_Original;

			private float attkSpd_Packing;

			private float crtRt_Original;

			private float crtRt_Packing;

			private float ctrPow_Original;

			private float ctrPow_Packing;

			private float crtPowDecr_Original;

			private float crtPowDecr_Packing;

			private float dmgDecr_Original;

			private float dmgDecr_Packing;

			private float dfsPow_Original;

			private float dfsPow_Packing;

			private float avdRt_Original;

			private float avdRt_Packing;

			private float accr_Original;

			private float accr_Packing;

			private float stReg_Original;

			private float stReg_Packing;

			private float coolDecr_Original;

			private float coolDecr_Packing;

			private float mvSpd_Original;

			private float mvSpd_Packing;

			private float dvFrc_Original;

			private float dvFrc_Packing;

			/// <summary>
			/// No range is enforced: the setter accepts any int, and the getter returns it as long
			/// as the pair passes the check.
			/// </summary>
			public int classType
			{
				get
				{
					if (global::DataPacking.IsHacking(this.classType_Original, this.classType_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.classType_Original;
				}
				set
				{
					this.classType_Original = value;
					this.classType_Packing = global::DataPacking.Packing(this.classType_Original);
				}
			}

			public int level
			{
				get
				{
					// Only this property's pair is compared; the other properties of the same Unit
					// are not inspected on this read.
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

			public float hp
			{
				get
				{
					if (global::DataPacking.IsHacking(this.hp_Original, this.hp_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.hp_Original;
				}
				set
				{
					// Float values are stored exactly as given, so negative numbers or NaN pass
					// through the setter unchanged and come back from the getter.
					this.hp_Original = value;
					this.hp_Packing = global::DataPacking.Packing(this.hp_Original);
				}
			}

			public float stm
			{
				get
				{
					if (global::DataPacking.IsHacking(this.stm_Original, this.stm_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.stm_Original;
				}
				set
				{
					this.stm_Original = value;
					this.stm_Packing = global::DataPacking.Packing(this.stm_Original);
				}
			}

			/// <summary>
			/// The setter does not run IsHacking, so a write replaces a pair that would have failed
			/// the check without HackingQuitApplication being called.
			/// </summary>
			public int matrixUseStm
			{
				get
				{
					if (global::DataPacking.IsHacking(this.matrixUseStm_Original, this.matrixUseStm_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.matrixUseStm_Original;
				}
				set
				{
					this.matrixUseStm_Original = value;
					this.matrixUseStm_Packing = global::DataPacking.Packing(this.matrixUseStm_Original);
				}
			}

			public int matrixMaintainTime
			{
				get
				{
					if (global::DataPacking.IsHacking(this.matrixMaintainTime_Original, this.matrixMaintainTime_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.matrixMaintainTime_Original;
				}
				set
				{
					this.matrixMaintainTime_Original = value;
					this.matrixMaintainTime_Packing = global::DataPacking.Packing(this.matrixMaintainTime_Original);
				}
			}

			public float matrixSlowPecent
			{
				get
				{
					if (global::DataPacking.IsHacking(this.matrixSlowPecent_Original, this.matrixSlowPecent_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.matrixSlowPecent_Original;
				}
				set
				{
					this.matrixSlowPecent_Original = value;
					this.matrixSlowPecent_Packing = global::DataPacking.Packing(this.matrixSlowPecent_Original);
				}
			}

			public int matrixCoolTime
			{
				get
				{
					if (global::DataPacking.IsHacking(this.matrixCoolTime_Original, this.matrixCoolTime_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.matrixCoolTime_Original;
				}
				set
				{
					this.matrixCoolTime_Original = value;
					this.matrixCoolTime_Packing = global::DataPacking.Packing(this.matrixCoolTime_Original);
				}
			}

			/// <summary>
			/// Setting a property to the value it already has still recomputes the packed copy.
			/// </summary>
			public float hpRegenerationPer5Sec
			{
				get
				{
					if (global::DataPacking.IsHacking(this.hpRegenerationPer5Sec_Original, this.hpRegenerationPer5Sec_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.hpRegenerationPer5Sec_Original;
				}
				set
				{
					this.hpRegenerationPer5Sec_Original = value;
					this.hpRegenerationPer5Sec_Packing = global::DataPacking.Packing(this.hpRegenerationPer5Sec_Original);
				}
			}

			public float stmChrg
			{
				get
				{
					if (global::DataPacking.IsHacking(this.stmChrg_Original, this.stmChrg_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.stmChrg_Original;
				}
				set
				{
					this.stmChrg_Original = value;
					this.stmChrg_Packing = global::DataPacking.Packing(this.stmChrg_Original);
				}
			}

			public float attkPowMin
			{
				// Each property is independent: nothing in this class keeps attkPowMin at or below
				// attkPowMax, and setting one neither reads nor checks the other.
				get
				{
					if (global::DataPacking.IsHacking(this.attkPowMin_Original, this.attkPowMin_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.attkPowMin_Original;
				}
				set
				{
					this.attkPowMin_Original = value;
					this.attkPowMin_Packing = global::DataPacking.Packing(this.attkPowMin_Original);
				}
			}

			public float attkPowMax
			{
				get
				{
					if (global::DataPacking.IsHacking(this.attkPowMax_Original, this.attkPowMax_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.attkPowMax_Original;
				}
				set
				{
					this.attkPowMax_Original = value;
					this.attkPowMax_Packing = global::DataPacking.Packing(this.attkPowMax_Original);
				}
			}

			public float attkSpd
			{
				get
				{
					if (global::DataPacking.IsHacking(this.attkSpd_Original, this.attkSpd_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.attkSpd_Original;
				}
				set
				{
					this.attkSpd_Original = value;
					this.attkSpd_Packing = global::DataPacking.Packing(this.attkSpd_Original);
				}
			}

			public float crtRt
			{
				get
				{
					if (global::DataPacking.IsHacking(this.crtRt_Original, this.crtRt_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.crtRt_Original;
				}
				set
				{
					this.crtRt_Original = value;
					this.crtRt_Packing = global::DataPacking.Packing(this.crtRt_Original);
				}
			}

			public float ctrPow
			{
				get
				{
					if (global::DataPacking.IsHacking(this.ctrPow_Original, this.ctrPow_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.ctrPow_Original;
				}
				set
				{
					this.ctrPow_Original = value;
					this.ctrPow_Packing = global::DataPacking.Packing(this.ctrPow_Original);
				}
			}

			public float crtPowDecr
			{
				get
				{
					if (global::DataPacking.IsHacking(this.crtPowDecr_Original, this.crtPowDecr_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.crtPowDecr_Original;
				}
				set
				{
					this.crtPowDecr_Original = value;
					this.crtPowDecr_Packing = global::DataPacking.Packing(this.crtPowDecr_Original);
				}
			}

			public float dmgDecr
			{
				// A read checks only the pair it returns, so a bad pair in another property is not
				// reported until that property is read.
				get
				{
					if (global::DataPacking.IsHacking(this.dmgDecr_Original, this.dmgDecr_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.dmgDecr_Original;
				}
				set
				{
					this.dmgDecr_Original = value;
					this.dmgDecr_Packing = global::DataPacking.Packing(this.dmgDecr_Original);
				}
			}

			public float dfsPow
			{
				get
				{
					if (global::DataPacking.IsHacking(this.dfsPow_Original, this.dfsPow_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.dfsPow_Original;
				}
				set
				{
					this.dfsPow_Original = value;
					this.dfsPow_Packing = global::DataPacking.Packing(this.dfsPow_Original);
				}
			}

			public float avdRt
			{
				get
				{
					if (global::DataPacking.IsHacking(this.avdRt_Original, this.avdRt_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.avdRt_Original;
				}
				set
				{
					this.avdRt_Original = value;
					this.avdRt_Packing = global::DataPacking.Packing(this.avdRt_Original);
				}
			}

			public float accr
			{
				get
				{
					if (global::DataPacking.IsHacking(this.accr_Original, this.accr_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.accr_Original;
				}
				set
				{
					this.accr_Original = value;
					this.accr_Packing = global::DataPacking.Packing(this.accr_Original);
				}
			}

			/// <summary>
			/// Like the other float pairs, this one starts with both fields at their default zero
			/// until the setter runs.
			/// </summary>
			public float stReg
			{
				get
				{
					if (global::DataPacking.IsHacking(this.stReg_Original, this.stReg_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.stReg_Original;
				}
				set
				{
					this.stReg_Original = value;
					this.stReg_Packing = global::DataPacking.Packing(this.stReg_Original);
				}
			}

			public float coolDecr
			{
				get
				{
					if (global::DataPacking.IsHacking(this.coolDecr_Original, this.coolDecr_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.coolDecr_Original;
				}
				set
				{
					this.coolDecr_Original = value;
					this.coolDecr_Packing = global::DataPacking.Packing(this.coolDecr_Original);
				}
			}

			public float mvSpd
			{
				get
				{
					if (global::DataPacking.IsHacking(this.mvSpd_Original, this.mvSpd_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.mvSpd_Original;
				}
				set
				{
					this.mvSpd_Original = value;
					this.mvSpd_Packing = global::DataPacking.Packing(this.mvSpd_Original);
				}
			}

			public float dvFrc
			{
				// Last pair of Unit; a new numeric property needs the same three parts (plain
				// field, packed field, checked getter and packing setter) to be covered by the
				// check.
				get
				{
					if (global::DataPacking.IsHacking(this.dvFrc_Original, this.dvFrc_Packing))
					{
						global::EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return this.dvFrc_Original;
				}
				set
				{
					this.dvFrc_Original = value;
					this.dvFrc_Packing = global::DataPacking.Packing(this.dvFrc_Original);
				}
			}
		}
	}
}
