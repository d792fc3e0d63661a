/*
 * Holds one tooltip-tutorial record whose properties mostly keep each value twice: the plain value
 * in an _Original field and DataPacking.Packing of it in a matching _Packing field. Each guarded
 * setter writes the plain value first and then derives the companion from it. Each guarded getter
 * passes both fields to DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication
 * when that returns true, then returns the plain value. eUiStatePosition is the one property kept
 * in a single field and read with no check.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class TooltipTutorialData
	{
		/// <summary>
		/// Equals the number of public properties declared below (14, counting the unchecked
		/// eUiStatePosition); adding or removing a property leaves this value out of step unless it
		/// is edited too.
		/// </summary>
		public const int MemberCount = 14;
		/// <summary>
		/// A new instance starts with both halves of every pair at their default of 0 or 0f, so
		/// reading a property before its setter has run compares those two defaults.
		/// </summary>
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		private int groupIndex_Original;
		private int groupIndex_Packing;
		private int characterLevel_Original;
		private int characterLevel_Packing;
		private int previousTooltipTutorial_Original;
		private int previousTooltipTutorial_Packing;
		/// <summary>
		/// Stored alone with no _Packing companion, so no read of it ever reaches IsHacking.
		/// </summary>
		private eStatePosition eUiStatePosition_Original;
		private int textTooltipCode_Original;
		private int textTooltipCode_Packing;
		private int tooltipAlign_Original;
		private int tooltipAlign_Packing;
		private int tooltipPosition_Original;
		private int tooltipPosition_Packing;
		private int tooltipWidth_Original;
		private int tooltipWidth_Packing;
		private float tooltipHeight_Original;
		private float tooltipHeight_Packing;
		private float clipPositionX_Original;
		private float clipPositionX_Packing;
		private float clipPositionY_Original;
		private float clipPositionY_Packing;
		private float clipWidth_Original;
		private float clipWidth_Packing;
		private float clipHeight_Original;
		private float clipHeight_Packing;
		
		public int generalTypeCode
		{
			get
			{
				// The check reads both halves as they stand at this moment; the return below is
				// still reached whenever the quit call comes back.
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return generalTypeCode_Original;
			}
			set
			{
				// The plain value must be written first because Packing is given the field, not
				// value: setting 5 after 3 stores 5 and then Packing(5), whereas swapping the
				// lines would store 5 beside Packing(3) and the next get would compare a
				// mismatched pair.
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		public int groupIndex
		{
			get
			{
				if (DataPacking.IsHacking(groupIndex_Original, groupIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return groupIndex_Original;
			}
			set
			{
				groupIndex_Original = value;
				groupIndex_Packing = DataPacking.Packing(groupIndex_Original);
			}
		}
		public int characterLevel
		{
			get
			{
				if (DataPacking.IsHacking(characterLevel_Original, characterLevel_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return characterLevel_Original;
			}
			set
			{
				characterLevel_Original = value;
				characterLevel_Packing = DataPacking.Packing(characterLevel_Original);
			}
		}
		public int previousTooltipTutorial
		{
			get
			{
				if (DataPacking.IsHacking(previousTooltipTutorial_Original, previousTooltipTutorial_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return previousTooltipTutorial_Original;
			}
			set
			{
				previousTooltipTutorial_Original = value;
				previousTooltipTutorial_Packing = DataPacking.Packing(previousTooltipTutorial_Original);
			}
		}
		/// <summary>
		/// Read and written directly, so a changed value here is never compared with anything.
		/// </summary>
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
		public int textTooltipCode
		{
			get
			{
				if (DataPacking.IsHacking(textTooltipCode_Original, textTooltipCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return textTooltipCode_Original;
			}
			set
			{
				textTooltipCode_Original = value;
				textTooltipCode_Packing = DataPacking.Packing(textTooltipCode_Original);
			}
		}
		public int tooltipAlign
		{
			get
			{
				if (DataPacking.IsHacking(tooltipAlign_Original, tooltipAlign_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return tooltipAlign_Original;
			}
			set
			{
				tooltipAlign_Original = value;
				tooltipAlign_Packing = DataPacking.Packing(tooltipAlign_Original);
			}
		}
		public int tooltipPosition
		{
			get
			{
				if (DataPacking.IsHacking(tooltipPosition_Original, tooltipPosition_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return tooltipPosition_Original;
			}
			set
			{
				tooltipPosition_Original = value;
				tooltipPosition_Packing = DataPacking.Packing(tooltipPosition_Original);
			}
		}
		public int tooltipWidth
		{
			get
			{
				if (DataPacking.IsHacking(tooltipWidth_Original, tooltipWidth_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return tooltipWidth_Original;
			}
			set
			{
				tooltipWidth_Original = value;
				tooltipWidth_Packing = DataPacking.Packing(tooltipWidth_Original);
			}
		}
		/// <summary>
		/// From here on the pairs are float: a value such as 1.5f is kept as 1.5f and the result of
		/// Packing(1.5f) is assigned to a float field.
		/// </summary>
		public float tooltipHeight
		{
			get
			{
				if (DataPacking.IsHacking(tooltipHeight_Original, tooltipHeight_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return tooltipHeight_Original;
			}
			set
			{
				tooltipHeight_Original = value;
				tooltipHeight_Packing = DataPacking.Packing(tooltipHeight_Original);
			}
		}
		public float clipPositionX
		{
			get
			{
				if (DataPacking.IsHacking(clipPositionX_Original, clipPositionX_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return clipPositionX_Original;
			}
			set
			{
				clipPositionX_Original = value;
				clipPositionX_Packing = DataPacking.Packing(clipPositionX_Original);
			}
		}
		public float clipPositionY
		{
			get
			{
				if (DataPacking.IsHacking(clipPositionY_Original, clipPositionY_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return clipPositionY_Original;
			}
			set
			{
				clipPositionY_Original = value;
				clipPositionY_Packing = DataPacking.Packing(clipPositionY_Original);
			}
		}
		public float clipWidth
		{
			get
			{
				if (DataPacking.IsHacking(clipWidth_Original, clipWidth_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return clipWidth_Original;
			}
			set
			{
				clipWidth_Original = value;
				clipWidth_Packing = DataPacking.Packing(clipWidth_Original);
			}
		}
		/// <summary>
		/// Like every guarded getter, this one repeats the IsHacking call on each read, so reading
		/// clipHeight in a loop runs the check every time.
		/// </summary>
		public float clipHeight
		{
			get
			{
				if (DataPacking.IsHacking(clipHeight_Original, clipHeight_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return clipHeight_Original;
			}
			set
			{
				clipHeight_Original = value;
				clipHeight_Packing = DataPacking.Packing(clipHeight_Original);
			}
		}		
	}
}
