/*
 * Holds one story act group row with five integer members. Each is stored as a plain value plus a
 * DataPacking.Packing copy; the setter refreshes the copy, and the getter checks the pair through
 * DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication on a mismatch. The
 * requiredClass enum is kept as one field with no check.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;

	[Serializable]
	public sealed class StoryActGroupInfo
	{
		/// <summary>
		/// Matches the six public properties, the unchecked requiredClass included.
		/// </summary>
		public const int MemberCount = 6;

		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		
		private int actNumber_Original;
		private int actNumber_Packing;
		
		/// <summary>
		/// previousActNumber and actNumber are separate pairs, each checked only on its own read.
		/// Changing one does not touch the other.
		/// </summary>
		private int previousActNumber_Original;
		private int previousActNumber_Packing;
		
		private int storyCutSceneGroupId_Original;
		private int storyCutSceneGroupId_Packing;
		
		/// <summary>
		/// This is an int pair like the others, and the property returns the stored number as is.
		/// </summary>
		private int textActGroupInfo_Original;
		private int textActGroupInfo_Packing;
		
		private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass_Original;
	
		public int generalTypeCode
		{
			get 
			{ 
				// Runs on each read. After HackingQuitApplication returns, the getter still
				// returns the plain field.
				if(DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return generalTypeCode_Original; 
			}
			set 
			{ 
				generalTypeCode_Original = value;
				// Recomputed from the new value on every set, so the pair is consistent right
				// after assignment. Writing the private fields directly would bypass this step.
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		
		public int actNumber
		{
			get 
			{ 
				if(DataPacking.IsHacking(actNumber_Original, actNumber_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return actNumber_Original; 
			}
			set 
			{ 
				actNumber_Original = value;
				actNumber_Packing = DataPacking.Packing(actNumber_Original);
			}
		}
		
		public int previousActNumber
		{
			get 
			{ 
				if(DataPacking.IsHacking(previousActNumber_Original, previousActNumber_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return previousActNumber_Original; 
			}
			set 
			{ 
				previousActNumber_Original = value;
				previousActNumber_Packing = DataPacking.Packing(previousActNumber_Original);
			}
		}
		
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
		
		public int textActGroupInfo
		{
			get 
			{ 
				if(DataPacking.IsHacking(textActGroupInfo_Original, textActGroupInfo_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return textActGroupInfo_Original; 
			}
			set 
			{ 
				textActGroupInfo_Original = value;
				textActGroupInfo_Packing = DataPacking.Packing(textActGroupInfo_Original);
			}
		}
		
		public PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass
		{
			get 
			{ 
				return requiredClass_Original; 
			}
			set 
			{ 
				requiredClass_Original = value; 
			}
		}
	}
}
