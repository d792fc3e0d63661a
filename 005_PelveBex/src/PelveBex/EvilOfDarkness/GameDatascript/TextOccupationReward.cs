/*
 * Holds one localized text row keyed by an integer, which is stored with a DataPacking.Packing
 * copy. Every read of textKey runs DataPacking.IsHacking on the pair and calls
 * EodGameManager.Get.HackingQuitApplication when they disagree. The three language strings are
 * plain fields.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;

	[Serializable]
	public sealed class TextOccupationReward
	{
		public const int MemberCount = 4;

		private int textKey_Original;
		private int textKey_Packing;
		
		private string textKorean_Original;
		
		private string textEnglish_Original;
		
		private string textChinease_Original;
	
		public int textKey
		{
			get 
			{ 
				if(DataPacking.IsHacking(textKey_Original, textKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return textKey_Original; 
			}
			set 
			{ 
				textKey_Original = value;
				// Recomputed on each set, which keeps the pair in step for the next read.
				textKey_Packing = DataPacking.Packing(textKey_Original);
			}
		}
		
		public string textKorean
		{
			get 
			{ 
				return textKorean_Original; 
			}
			set 
			{ 
				textKorean_Original = value; 
			}
		}
		
		public string textEnglish
		{
			get 
			{ 
				return textEnglish_Original; 
			}
			set 
			{ 
				textEnglish_Original = value; 
			}
		}
		
		public string textChinease
		{
			get 
			{ 
				return textChinease_Original; 
			}
			set 
			{ 
				textChinease_Original = value; 
			}
		}
	}
}
