/*
 * Describes one UI entry by name, resource path, a dontDestroy flag and a background music index.
 * Only bgmIndex is an int, so only it gets a DataPacking twin checked on every read. The two
 * strings and the bool are each stored once and returned as is.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class UI
	{
		public const int MemberCount = 4;

		private string name_Original;

		private string resourcePath_Original;

		private bool dontDestroy_Original;

		private int bgmIndex_Original;

		private int bgmIndex_Packing;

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

		public string resourcePath
		{
			get
			{
				return resourcePath_Original;
			}
			set
			{
				resourcePath_Original = value;
			}
		}

		public bool dontDestroy
		{
			get
			{
				return dontDestroy_Original;
			}
			set
			{
				dontDestroy_Original = value;
			}
		}

		public int bgmIndex
		{
			get
			{
				if (DataPacking.IsHacking(bgmIndex_Original, bgmIndex_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return bgmIndex_Original;
			}
			set
			{
				bgmIndex_Original = value;
				bgmIndex_Packing = DataPacking.Packing(bgmIndex_Original);
			}
		}
	}
}
