/*
 * Holds a story cutscene group: a checked integer group id and a list of Unit rows, each Unit
 * carrying eleven step values. Integer members pair the stored value with a DataPacking.Packing
 * copy. The setter writes that copy, and the getter compares the pair through
 * DataPacking.IsHacking, calling EodGameManager.Get.HackingQuitApplication on a mismatch before
 * returning the value. The unit list and the class enums are stored without a packed copy.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;

	[Serializable]
	public sealed class StoryCutscene
	{
		/// <summary>
		/// Twelve is the group id plus the eleven Unit properties. The unitList property itself is
		/// not counted, so the figure follows the Unit columns rather than this class's own two
		/// properties.
		/// </summary>
		public const int MemberCount = 12;

		private int storyCutSceneGroupId_Original;
		private int storyCutSceneGroupId_Packing;
		
		/// <summary>
		/// Has no initializer, so the list stays null until unitList is assigned. Iterating it on a
		/// fresh instance throws a NullReferenceException.
		/// </summary>
		private List<Unit> unitList_Original;
	
		public int storyCutSceneGroupId
		{
			get 
			{ 
				if(DataPacking.IsHacking(storyCutSceneGroupId_Original, storyCutSceneGroupId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return storyCutSceneGroupId_Original; 
			}
			set 
			{ 
				storyCutSceneGroupId_Original = value;
				storyCutSceneGroupId_Packing = DataPacking.Packing(storyCutSceneGroupId_Original);
			}
		}
		
		public List<Unit> unitList
		{
			get 
			{ 
				return unitList_Original; 
			}
			// Stores the given list reference as is. Adding or removing units through any other
			// holder of that reference changes this group too, and nothing here checks the Units.
			set 
			{ 
				unitList_Original = value; 
			}
		}
		
		/// <summary>
		/// A Unit's storyStep, previousStoryStep and nextStoryStep are plain numbers. Nothing here
		/// resolves them to other Units or checks that such Units exist.
		/// </summary>
		[Serializable]
		public sealed class Unit
		{
			private int generalTypeCode_Original;
			private int generalTypeCode_Packing;
			
			private int storyStep_Original;
			private int storyStep_Packing;
			
			/// <summary>
			/// The one Unit member kept as a single enum field, with no packed partner and no
			/// check.
			/// </summary>
			private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClassType_Original;
			
			private int dialogueGroupId_Original;
			private int dialogueGroupId_Packing;
			
			private int needCharLevel_Original;
			private int needCharLevel_Packing;
			
			/// <summary>
			/// On a new Unit, both fields of each pair start at zero. A pair is brought into step
			/// only when its setter runs.
			/// </summary>
			private int previousStoryStep_Original;
			private int previousStoryStep_Packing;
			
			private int nextStoryStep_Original;
			private int nextStoryStep_Packing;
			
			private int stageCode_Original;
			private int stageCode_Packing;
			
			private int rewardItemCode_Original;
			private int rewardItemCode_Packing;
			
			/// <summary>
			/// Each pair is verified only when its own property is read. Reading rewardItemCode
			/// does not check rewardItemCount, and the reverse is also true.
			/// </summary>
			private int rewardItemCount_Original;
			private int rewardItemCount_Packing;
			
			private int storyTextCode_Original;
			private int storyTextCode_Packing;
		
			public int generalTypeCode
			{
				get 
				{ 
					// Follows the same order as the outer class: check, call
					// HackingQuitApplication if needed, then return the plain field regardless.
					if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return generalTypeCode_Original; 
				}
				set 
				{ 
					generalTypeCode_Original = value;
					// The packed copy is recomputed from the stored value, so the pair is back in
					// step after any assignment.
					generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
				}
			}
			
			public int storyStep
			{
				get 
				{ 
					if(DataPacking.IsHacking(storyStep_Original, storyStep_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return storyStep_Original; 
				}
				set 
				{ 
					storyStep_Original = value;
					storyStep_Packing = DataPacking.Packing(storyStep_Original);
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
			
			public int needCharLevel
			{
				get 
				{ 
					if(DataPacking.IsHacking(needCharLevel_Original, needCharLevel_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return needCharLevel_Original; 
				}
				set 
				{ 
					needCharLevel_Original = value;
					needCharLevel_Packing = DataPacking.Packing(needCharLevel_Original);
				}
			}
			
			public int previousStoryStep
			{
				get 
				{ 
					if(DataPacking.IsHacking(previousStoryStep_Original, previousStoryStep_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return previousStoryStep_Original; 
				}
				set 
				{ 
					previousStoryStep_Original = value;
					previousStoryStep_Packing = DataPacking.Packing(previousStoryStep_Original);
				}
			}
			
			public int nextStoryStep
			{
				get 
				{ 
					if(DataPacking.IsHacking(nextStoryStep_Original, nextStoryStep_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return nextStoryStep_Original; 
				}
				set 
				{ 
					nextStoryStep_Original = value;
					nextStoryStep_Packing = DataPacking.Packing(nextStoryStep_Original);
				}
			}
			
			public int stageCode
			{
				get 
				{ 
					if(DataPacking.IsHacking(stageCode_Original, stageCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return stageCode_Original; 
				}
				set 
				{ 
					stageCode_Original = value;
					stageCode_Packing = DataPacking.Packing(stageCode_Original);
				}
			}
			
			public int rewardItemCode
			{
				get 
				{ 
					if(DataPacking.IsHacking(rewardItemCode_Original, rewardItemCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return rewardItemCode_Original; 
				}
				set 
				{ 
					rewardItemCode_Original = value;
					rewardItemCode_Packing = DataPacking.Packing(rewardItemCode_Original);
				}
			}
			
			public int rewardItemCount
			{
				get 
				{ 
					if(DataPacking.IsHacking(rewardItemCount_Original, rewardItemCount_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return rewardItemCount_Original; 
				}
				set 
				{ 
					rewardItemCount_Original = value;
					rewardItemCount_Packing = DataPacking.Packing(rewardItemCount_Original);
				}
			}
			
			public int storyTextCode
			{
				get 
				{ 
					if(DataPacking.IsHacking(storyTextCode_Original, storyTextCode_Packing))
					{
						EodGameManager.Get.HackingQuitApplication(string.Empty);
					}
					return storyTextCode_Original; 
				}
				set 
				{ 
					storyTextCode_Original = value;
					storyTextCode_Packing = DataPacking.Packing(storyTextCode_Original);
				}
			}
		}
	}
}
