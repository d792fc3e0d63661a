/*
 * Holds a user record in which the name is a plain string and the two integers are stored as
 * value-and-packed pairs. Each integer setter writes both fields via DataPacking.Packing. Each
 * getter checks the pair with DataPacking.IsHacking and calls
 * EodGameManager.Get.HackingQuitApplication on a mismatch.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;

	[Serializable]
	public sealed class TestUserInfo
	{
		public const int MemberCount = 3;

		private string userName_Original;
		
		private int userGenerelCode_Original;
		private int userGenerelCode_Packing;
		
		/// <summary>
		/// Unlike the other tables, requiredClass here is a checked int pair rather than an
		/// unchecked enum field.
		/// </summary>
		private int requiredClass_Original;
		private int requiredClass_Packing;
	
		public string userName
		{
			get 
			{ 
				return userName_Original; 
			}
			set 
			{ 
				userName_Original = value; 
			}
		}
		
		public int userGenerelCode
		{
			get 
			{ 
				if(DataPacking.IsHacking(userGenerelCode_Original, userGenerelCode_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return userGenerelCode_Original; 
			}
			set 
			{ 
				userGenerelCode_Original = value;
				userGenerelCode_Packing = DataPacking.Packing(userGenerelCode_Original);
			}
		}
		
		public int requiredClass
		{
			get 
			{ 
				if(DataPacking.IsHacking(requiredClass_Original, requiredClass_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return requiredClass_Original; 
			}
			set 
			{ 
				requiredClass_Original = value;
				requiredClass_Packing = DataPacking.Packing(requiredClass_Original);
			}
		}
	}
}
