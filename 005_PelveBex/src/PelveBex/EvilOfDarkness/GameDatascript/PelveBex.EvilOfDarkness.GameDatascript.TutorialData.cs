/*
 * Describes one tutorial step. It holds type code, dialogue id, quest type, group and completion
 * indexes, required level, act and stage conditions, town position, UI state position, key and
 * button names, the previous step's code, reward item data and a skip state. Int properties use
 * the paired-field scheme: each setter writes _Original and then stores DataPacking.Packing of it
 * in _Packing. Each getter asks DataPacking.IsHacking about that pair before returning _Original.
 * Enum and string properties keep a single field each and return it unchecked.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class TutorialData
	{
		/// <summary>
		/// Twenty, one per public property; a paired _Original/_Packing set counts as one member.
		/// </summary>
		public const int MemberCount = 20;

		/// <summary>
		/// Every int field here has a _Packing twin that only the matching setter keeps in step
		/// with it.
		/// </summary>
		private int generalTypeCode_Original;

		private int generalTypeCode_Packing;

		private int tutorialDialogueId_Original;

		private int tutorialDialogueId_Packing;

		private int questType_Original;

		private int questType_Packing;

		private int groupIndex_Original;

		private int groupIndex_Packing;

		private int completeIndex_Original;

		private int completeIndex_Packing;

		/// <summary>
		/// tutorialType, talkStateType, tutorialGroutType, townPosition and eUiStatePosition are
		/// stored once, with no twin and no check in their getters.
		/// </summary>
		private eTutorialType tutorialType_Original;

		private eTalkStateType talkStateType_Original;

		private eTutorialGroutType tutorialGroutType_Original;

		private int questNeedLevel_Original;

		private int questNeedLevel_Packing;

		private int actCondition_Original;

		private int actCondition_Packing;

		private int stageCondition_Original;

		private int stageCondition_Packing;

		private EodWayPoint.eType townPosition_Original;

		private eStatePosition eUiStatePosition_Original;

		/// <summary>
		/// uKeyName and buttonName are plain string references. They stay null until set, and their
		/// getters return them exactly as stored.
		/// </summary>
		private string uKeyName_Original;

		/// <summary>
		/// Holds only a code. The getter returns it as stored, and nothing in this class checks
		/// that a step with that code exists.
		/// </summary>
		private int previousTutorialStepCode_Original;

		private int previousTutorialStepCode_Packing;

		private string buttonName_Original;

		private int rewardItemInfo_Original;

		private int rewardItemInfo_Packing;

		private int itemConditionCode_Original;

		private int itemConditionCode_Packing;

		private int rewardItemCount_Original;

		private int rewardItemCount_Packing;

		private int skipState_Original;

		private int skipState_Packing;

		public int generalTypeCode
		{
			get
			{
				// If IsHacking reports this pair, HackingQuitApplication receives an empty string;
				// the return below runs only if that call comes back.
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				// The twin is derived from the field just assigned, so both fields describe the
				// new value once the setter ends.
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}

		public int tutorialDialogueId
		{
			get
			{
				if (DataPacking.IsHacking(tutorialDialogueId_Original, tutorialDialogueId_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return tutorialDialogueId_Original;
			}
			set
			{
				tutorialDialogueId_Original = value;
				tutorialDialogueId_Packing = DataPacking.Packing(tutorialDialogueId_Original);
			}
		}

		public int questType
		{
			get
			{
				if (DataPacking.IsHacking(questType_Original, questType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return questType_Original;
			}
			set
			{
				questType_Original = value;
				questType_Packing = DataPacking.Packing(questType_Original);
			}
		}

		public int groupIndex
		{
			get
			{
				if (DataPacking.IsHacking(groupIndex_Original, groupIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return groupIndex_Original;
			}
			set
			{
				groupIndex_Original = value;
				groupIndex_Packing = DataPacking.Packing(groupIndex_Original);
			}
		}

		public int completeIndex
		{
			get
			{
				if (DataPacking.IsHacking(completeIndex_Original, completeIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return completeIndex_Original;
			}
			set
			{
				completeIndex_Original = value;
				completeIndex_Packing = DataPacking.Packing(completeIndex_Original);
			}
		}

		/// <summary>
		/// Enum setters are plain pass-throughs, so any value of the enum type is accepted,
		/// including an undefined one produced by a cast.
		/// </summary>
		public eTutorialType tutorialType
		{
			get
			{
				return tutorialType_Original;
			}
			set
			{
				tutorialType_Original = value;
			}
		}

		public eTalkStateType talkStateType
		{
			get
			{
				return talkStateType_Original;
			}
			set
			{
				talkStateType_Original = value;
			}
		}

		public eTutorialGroutType tutorialGroutType
		{
			get
			{
				return tutorialGroutType_Original;
			}
			set
			{
				tutorialGroutType_Original = value;
			}
		}

		public int questNeedLevel
		{
			get
			{
				if (DataPacking.IsHacking(questNeedLevel_Original, questNeedLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return questNeedLevel_Original;
			}
			set
			{
				questNeedLevel_Original = value;
				questNeedLevel_Packing = DataPacking.Packing(questNeedLevel_Original);
			}
		}

		public int actCondition
		{
			get
			{
				if (DataPacking.IsHacking(actCondition_Original, actCondition_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return actCondition_Original;
			}
			set
			{
				actCondition_Original = value;
				actCondition_Packing = DataPacking.Packing(actCondition_Original);
			}
		}

		public int stageCondition
		{
			get
			{
				if (DataPacking.IsHacking(stageCondition_Original, stageCondition_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return stageCondition_Original;
			}
			set
			{
				stageCondition_Original = value;
				stageCondition_Packing = DataPacking.Packing(stageCondition_Original);
			}
		}

		public EodWayPoint.eType townPosition
		{
			get
			{
				return townPosition_Original;
			}
			set
			{
				townPosition_Original = value;
			}
		}

		public eStatePosition eUiStatePosition
		{
			get
			{
				return eUiStatePosition_Original;
			}
			set
			{
				eUiStatePosition_Original = value;
			}
		}

		public string uKeyName
		{
			get
			{
				return uKeyName_Original;
			}
			set
			{
				uKeyName_Original = value;
			}
		}

		public int previousTutorialStepCode
		{
			get
			{
				if (DataPacking.IsHacking(previousTutorialStepCode_Original, previousTutorialStepCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return previousTutorialStepCode_Original;
			}
			set
			{
				previousTutorialStepCode_Original = value;
				previousTutorialStepCode_Packing = DataPacking.Packing(previousTutorialStepCode_Original);
			}
		}

		public string buttonName
		{
			get
			{
				return buttonName_Original;
			}
			set
			{
				buttonName_Original = value;
			}
		}

		/// <summary>
		/// rewardItemInfo, itemConditionCode and rewardItemCount are separate checked ints; nothing
		/// here ties the count to the item.
		/// </summary>
		public int rewardItemInfo
		{
			get
			{
				if (DataPacking.IsHacking(rewardItemInfo_Original, rewardItemInfo_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return rewardItemInfo_Original;
			}
			set
			{
				rewardItemInfo_Original = value;
				rewardItemInfo_Packing = DataPacking.Packing(rewardItemInfo_Original);
			}
		}

		public int itemConditionCode
		{
			get
			{
				if (DataPacking.IsHacking(itemConditionCode_Original, itemConditionCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return itemConditionCode_Original;
			}
			set
			{
				itemConditionCode_Original = value;
				itemConditionCode_Packing = DataPacking.Packing(itemConditionCode_Original);
			}
		}

		public int rewardItemCount
		{
			get
			{
				if (DataPacking.IsHacking(rewardItemCount_Original, rewardItemCount_Packing))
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

		/// <summary>
		/// skipState is an int rather than a bool or enum, and it is checked and returned like the
		/// other paired values.
		/// </summary>
		public int skipState
		{
			get
			{
				if (DataPacking.IsHacking(skipState_Original, skipState_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return skipState_Original;
			}
			set
			{
				skipState_Original = value;
				skipState_Packing = DataPacking.Packing(skipState_Original);
			}
		}
	}
}
