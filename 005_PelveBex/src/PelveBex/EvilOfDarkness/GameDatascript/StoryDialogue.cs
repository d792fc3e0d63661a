/*
 * Holds a dialogue group: a checked group id and a list of Unit rows, each carrying image,
 * position, face, character type, class and text codes. Integer members keep a value alongside a
 * DataPacking.Packing copy. The setter updates the copy, and the getter verifies the pair via
 * DataPacking.IsHacking, calling EodGameManager.Get.HackingQuitApplication when they disagree. The
 * list and the class enum have no packed copy.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;

	[Serializable]
	public sealed class StoryDialogue
	{
		/// <summary>
		/// Nine is the group id plus the eight Unit properties. The list property is not counted.
		/// </summary>
		public const int MemberCount = 9;

		private int dialogueGroupId_Original;
		private int dialogueGroupId_Packing;
		
		/// <summary>
		/// Null until unitList is set, because no empty list is created here.
		/// </summary>
		private List<Unit> unitList_Original;
	
		public int dialogueGroupId
		{
			get 
			{ 
				if(DataPacking.IsHacking(dialogueGroupId_Original, dialogueGroupId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return dialogueGroupId_Original; 
			}
			set 
			{ 
				dialogueGroupId_Original = value;
				dialogueGroupId_Packing = DataPacking.Packing(dialogueGroupId_Original);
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
				// Keeps the caller's list reference, so later changes to that list show up through
				// this group.
				unitList_Original = value; 
			}
		}
		
		[Serializable]
		public sealed class Unit
		{
			private int generalTypeCode_Original;
			private int generalTypeCode_Packing;
			
			private int backgroundImageCode_Original;
			private int backgroundImageCode_Packing;
			
			private int charImagePosition_Original;
			private int charImagePosition_Packing;
			
			private int faceType_Original;
			private int faceType_Packing;
			
			/// <summary>
			/// Although its name starts with e, like the enum-typed members, this is an int pair.
			/// It is packed and checked like the other numbers, unlike requiredClassType.
			/// </summary>
			private int eStoryModeCharType_Original;
			private int eStoryModeCharType_Packing;
			
			/// <summary>
			/// Stored once as the enum, with no packed copy and no read check.
			/// </summary>
			private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClassType_Original;
			
			private int charNameTextCode_Original;
			private int charNameTextCode_Packing;
			
			private int storyDialogueTextCode_Original;
			private int storyDialogueTextCode_Packing;
		
			public int generalTypeCode
			{
				get 
				{ 
					// Checked on each read. The getter returns the plain field after
					// HackingQuitApplication returns.
					if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return generalTypeCode_Original; 
				}
				set 
				{ 
					generalTypeCode_Original = value;
					// Written right after the plain value, so the two agree once the setter
					// completes.
					generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
				}
			}
			
			public int backgroundImageCode
			{
				get 
				{ 
					if(DataPacking.IsHacking(backgroundImageCode_Original, backgroundImageCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return backgroundImageCode_Original; 
				}
				set 
				{ 
					backgroundImageCode_Original = value;
					backgroundImageCode_Packing = DataPacking.Packing(backgroundImageCode_Original);
				}
			}
			
			public int charImagePosition
			{
				get 
				{ 
					if(DataPacking.IsHacking(charImagePosition_Original, charImagePosition_Packing))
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
					if(DataPacking.IsHacking(faceType_Original, faceType_Packing))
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
			
			public int eStoryModeCharType
			{
				get 
				{ 
					if(DataPacking.IsHacking(eStoryModeCharType_Original, eStoryModeCharType_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return eStoryModeCharType_Original; 
				}
				set 
				{ 
					eStoryModeCharType_Original = value;
					eStoryModeCharType_Packing = DataPacking.Packing(eStoryModeCharType_Original);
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
			
			public int charNameTextCode
			{
				get 
				{ 
					if(DataPacking.IsHacking(charNameTextCode_Original, charNameTextCode_Packing))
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
			
			public int storyDialogueTextCode
			{
				get 
				{ 
					// Each Unit property is verified only when that property is read. Reading one
					// does not check the others.
					if(DataPacking.IsHacking(storyDialogueTextCode_Original, storyDialogueTextCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return storyDialogueTextCode_Original; 
				}
				set 
				{ 
					storyDialogueTextCode_Original = value;
					storyDialogueTextCode_Packing = DataPacking.Packing(storyDialogueTextCode_Original);
				}
			}
		}
	}
}
