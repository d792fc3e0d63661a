/*
 * Holds one sound entry: three strings, a loop flag, a base volume float and a max count int. Only
 * baseVolume and maxLimitCount are paired with a DataPacking.Packing copy and checked by
 * DataPacking.IsHacking when read; the strings and the bool are plain fields.
 */
using System;
using UnityEngine;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	#region SoundClip
	[Serializable]
	public sealed class SoundClip
	{
		/// <summary>
		/// Equals the six properties declared below.
		/// </summary>
		public const int MemberCount = 6;
		private string name_Original;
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

		private string path_Original;
		public string path
		{
			get
			{
				return path_Original;
			}
			set
			{
				path_Original = value;
			}
		}

		private string fileName_Original;
		public string fileName
		{
			get
			{
				return fileName_Original;
			}
			set
			{
				fileName_Original = value;
			}
		}

		private bool loop_Original;
		public bool loop
		{
			get
			{
				return loop_Original;
			}
			set
			{
				loop_Original = value;
			}
		}

		/// <summary>
		/// Float value with no range enforced here, so a negative value or one above one is stored
		/// unchanged and still passes through the pair check.
		/// </summary>
		private float baseVolume_Original;
		public float baseVolume
		{
			get
			{
				if (DataPacking.IsHacking(baseVolume_Original, baseVolume_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return baseVolume_Original;
			}
			set
			{
				baseVolume_Original = value;
				baseVolume_Packing = DataPacking.Packing(baseVolume_Original);
			}
		}
		private float baseVolume_Packing;

		/// <summary>
		/// An int that is packed and checked on read; 0 or negative values are stored as given.
		/// </summary>
		private int maxLimitCount_Original;
		public int maxLimitCount
		{
			get
			{
				if (DataPacking.IsHacking(maxLimitCount_Original, maxLimitCount_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return maxLimitCount_Original;
			}
			set
			{
				maxLimitCount_Original = value;
				maxLimitCount_Packing = DataPacking.Packing(maxLimitCount_Original);
			}
		}
		private int maxLimitCount_Packing;
	}
	#endregion
}
