/*
 * Holds one text row (an integer key plus Korean, English and Chinese strings) along with a fixed
 * set of named key constants. The key keeps a DataPacking.Packing copy, written by its setter and
 * compared through DataPacking.IsHacking on each read; a mismatch calls
 * EodGameManager.Get.HackingQuitApplication. The strings are stored once, with no check.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System;
	using UnityEngine;

	[Serializable]
	public sealed class TextData
	{
		/// <summary>
		/// Counts the four instance properties. The nested DataType constants are not included.
		/// </summary>
		public const int MemberCount = 4;

		/// <summary>
		/// Text keys of the character select window. The table's numbers for these names are not in the
		/// sources, so they take a block of their own (9905xxx).
		/// </summary>
		public static class DataType
		{
			/// <summary>
			/// The constants run one apart from 9905001 to 9905022, twenty-two in all. A new name
			/// would take 9905023, and any reused value would make two names share one key.
			/// </summary>
			public const int DataType_NickNameCreate_System_CharacterSelectTitle_CharacterSelect = 9905001;
			public const int DataType_CharacterSelect_Description_Popup_0 = 9905002;
			public const int DataType_CharacterSelect_Description_Popup_1 = 9905003;
			public const int DataType_CharacterSelect_Description_Popup_2 = 9905004;
			public const int DataType_NickNameCreate_System_DeleteCharacter_GameStart = 9905005;
			public const int DataType_StringData_NetworkGetServerListTryAgainString = 9905006;
			public const int DataType_StringData_NetworkGetServerListNotServerString = 9905007;
			public const int DataType_ChangeRepresentativeCharacter_CheckCharacterInfoDB = 9905008;
			public const int DataType_ChangeRepresentativeCharacter_IsRepresentationCharacter = 9905009;
			public const int DataType_CharacterSelect_Nickanmecreate_SystemMessage = 9905010;
			public const int DataType_CharacterSelect_NicknameCreate_FindFault = 9905011;
			public const int DataType_End_TranscendencePlay = 9905012;
			public const int DataType_JoinFail_OccupationPlay = 9905013;
			/// <summary>
			/// The five PlayerDataResult constants use the consecutive keys 9905014 to 9905018 for
			/// the suffixes 2001 to 2005. For example, PlayerDataResult2003 is 9905016, so the
			/// suffix is not the key itself.
			/// </summary>
			public const int DataType_StringData_PlayerDataResult2001 = 9905014;
			public const int DataType_StringData_PlayerDataResult2002 = 9905015;
			public const int DataType_StringData_PlayerDataResult2003 = 9905016;
			public const int DataType_StringData_PlayerDataResult2004 = 9905017;
			public const int DataType_StringData_PlayerDataResult2005 = 9905018;
			public const int DataType_StringData_messagebox_ErrorMessage = 9905019;
			public const int DataType_StringData_GetPlayerDataUnknownEnum = 9905020;
			public const int DataType_Not_EndJoinPlay = 9905021;
			public const int DataType_Not_OccupationJapJoinPlay = 9905022;
		}

		private int textKey_Original;
		private int textKey_Packing;
		
		private string textKorean_Original;
		
		private string textEnglish_Original;
		
		private string textChinease_Original;
	
		public int textKey
		{
			get 
			{ 
				// Compares the key with its packed copy on every read, then returns the plain key.
				if(DataPacking.IsHacking(textKey_Original, textKey_Packing))
				{
					EodGameManager.Get.HackingQuitApplication(string.Empty);
				}
				return textKey_Original; 
			}
			set 
			{ 
				textKey_Original = value;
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
