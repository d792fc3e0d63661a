/*
 * Groups tutorial dialogue lines under one group id. Each nested Unit is one line: character image
 * position, face type, character type, required class, and text codes for the speaker name and the
 * line itself. Int properties at both levels store a value plus a DataPacking.Packing twin and
 * check the pair with DataPacking.IsHacking on every read. The enum and the unit list are stored
 * without a twin.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class TutorialDialogue
	{
		/// <summary>
		/// Unit's int properties use the same write-then-pack setter and check-then-return getter;
		/// requiredClassType alone has no twin.
		/// </summary>
		[Serializable]
		public sealed class Unit
		{
			private int generalTypeCode_Original;

			private int generalTypeCode_Packing;

			private int charImagePosition_Original;

			private int charImagePosition_Packing;

			private int faceType_Original;

			private int faceType_Packing;

			private int tutorialCharType_Original;

			private int tutorialCharType_Packing;

			private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClassType_Original;

			private int charNameTextCode_Original;

			private int charNameTextCode_Packing;

			private int tutorialDialogueTextCode_Original;

			private int tutorialDialogueTextCode_Packing;

			public int generalTypeCode
			{
				get
				{
					// Every read of a checked property repeats the IsHacking call, so a loop over
					// units pays for it once per property access.
					if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return generalTypeCode_Original;
				}
				set
				{
					generalTypeCode_Original = value;
					generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
				}
			}

			public int charImagePosition
			{
				get
				{
					if (DataPacking.IsHacking(charImagePosition_Original, charImagePosition_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return charImagePosition_Original;
				}
				set
				{
					charImagePosition_Original = value;
					charImagePosition_Packing = DataPacking.Packing(charImagePosition_Original);
				}
			}

			public int faceType
			{
				get
				{
					if (DataPacking.IsHacking(faceType_Original, faceType_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return faceType_Original;
				}
				set
				{
					faceType_Original = value;
					faceType_Packing = DataPacking.Packing(faceType_Original);
				}
			}

			public int tutorialCharType
			{
				get
				{
					if (DataPacking.IsHacking(tutorialCharType_Original, tutorialCharType_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return tutorialCharType_Original;
				}
				set
				{
					tutorialCharType_Original = value;
					tutorialCharType_Packing = DataPacking.Packing(tutorialCharType_Original);
				}
			}

			public PelveBex.EvilOfDarkness.Define.Character.eClass requiredClassType
			{
				get
				{
					return requiredClassType_Original;
				}
				set
				{
					requiredClassType_Original = value;
				}
			}

			/// <summary>
			/// Both name and line are held as int text codes; this class stores no text of its own.
			/// </summary>
			public int charNameTextCode
			{
				get
				{
					if (DataPacking.IsHacking(charNameTextCode_Original, charNameTextCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return charNameTextCode_Original;
				}
				set
				{
					charNameTextCode_Original = value;
					charNameTextCode_Packing = DataPacking.Packing(charNameTextCode_Original);
				}
			}

			public int tutorialDialogueTextCode
			{
				get
				{
					if (DataPacking.IsHacking(tutorialDialogueTextCode_Original, tutorialDialogueTextCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return tutorialDialogueTextCode_Original;
				}
				set
				{
					tutorialDialogueTextCode_Original = value;
					tutorialDialogueTextCode_Packing = DataPacking.Packing(tutorialDialogueTextCode_Original);
				}
			}
		}

		/// <summary>
		/// Eight is the group id plus Unit's seven properties, not the count of this class's two
		/// properties.
		/// </summary>
		public const int MemberCount = 8;

		private int tutorialDialogueGroupId_Original;

		private int tutorialDialogueGroupId_Packing;

		/// <summary>
		/// Null until assigned. The getter hands out this same List, so adding or removing units
		/// through it changes this dialogue directly. Units inside the list are not checked as a
		/// whole.
		/// </summary>
		private List<Unit> unitList_Original;

		public int tutorialDialogueGroupId
		{
			get
			{
				if (DataPacking.IsHacking(tutorialDialogueGroupId_Original, tutorialDialogueGroupId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return tutorialDialogueGroupId_Original;
			}
			set
			{
				tutorialDialogueGroupId_Original = value;
				tutorialDialogueGroupId_Packing = DataPacking.Packing(tutorialDialogueGroupId_Original);
			}
		}

		public List<Unit> unitList
		{
			get
			{
				return unitList_Original;
			}
			set
			{
				unitList_Original = value;
			}
		}
	}
}
