/*
 * Stores one town record, checking most of its properties the same way: the setter keeps the value
 * in an _Original field plus DataPacking.Packing of it in a _Packing field, and the getter hands
 * both to DataPacking.IsHacking and calls EodGameManager.Get.HackingQuitApplication when that
 * returns true. mapCode and name are kept in single fields and never checked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class Town
	{
		/// <summary>
		/// Matches the seven public properties below, the unchecked mapCode and name included.
		/// </summary>
		public const int MemberCount = 7;
		private int generalTypeCode_Original;
		private int generalTypeCode_Packing;
		private int stageType_Original;
		private int stageType_Packing;
		private int bgmIndex_Original;
		private int bgmIndex_Packing;
		/// <summary>
		/// A list reference with no _Packing companion; name below is likewise a lone string.
		/// </summary>
		private List<int> mapCode_Original;
		private int triggerCode_Original;
		private int triggerCode_Packing;
		private string name_Original;
		private float limitTimeSecond_Original;
		private float limitTimeSecond_Packing;
	
		public int generalTypeCode
		{
			get
			{
				if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return generalTypeCode_Original;
			}
			set
			{
				generalTypeCode_Original = value;
				generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
			}
		}
		public int stageType
		{
			get
			{
				if (DataPacking.IsHacking(stageType_Original, stageType_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return stageType_Original;
			}
			set
			{
				stageType_Original = value;
				stageType_Packing = DataPacking.Packing(stageType_Original);
			}
		}
		public int bgmIndex
		{
			get
			{
				if (DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return bgmIndex_Original;
			}
			set
			{
				bgmIndex_Original = value;
				bgmIndex_Packing = DataPacking.Packing(bgmIndex_Original);
			}
		}
		public List<int> mapCode
		{
			// Returns the stored list itself, so elements added or removed through the result
			// change this Town's list without passing any setter or check; a null list comes back
			// as null.
			get
			{
				return mapCode_Original;
			}
			set
			{
				mapCode_Original = value;
			}
		}
		public int triggerCode
		{
			get
			{
				if (DataPacking.IsHacking(triggerCode_Original, triggerCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return triggerCode_Original;
			}
			set
			{
				triggerCode_Original = value;
				triggerCode_Packing = DataPacking.Packing(triggerCode_Original);
			}
		}
		public string name
		{
			get
			{
				return name_Original;
			}
			set
			{
				name_Original = value;
			}
		}
		/// <summary>
		/// Float pair, so Packing receives and IsHacking compares float values.
		/// </summary>
		public float limitTimeSecond
		{
			get
			{
				if (DataPacking.IsHacking(limitTimeSecond_Original, limitTimeSecond_Packing))
				{
					EodGameManager.Get.HackingQuitApplication();
				}
				return limitTimeSecond_Original;
			}
			set
			{
				limitTimeSecond_Original = value;
				limitTimeSecond_Packing = DataPacking.Packing(limitTimeSecond_Original);
			}
		}		
	}
}
