/*
 * Persists settings and small records in Unity PlayerPrefs, storing every value as a string under
 * a key built from an ERegID member name. Scalar values go under the bare name and are read back
 * with the matching LoadReg_ method, which returns the type's default when the key is missing.
 * Whole objects are flattened by reflection over their public fields into one semicolon-separated
 * string, under a key that also carries the object's type name and an optional character class.
 * LoadReg_Class parses that string back into an existing instance in the same field order.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;

/// <summary>
/// Reached through the static Get property, which returns the instance held by EodGameManager, so
/// that manager must be set up before any call here.
/// </summary>
public sealed class EodRegistManager : MonoBehaviour
{
	public static class GameObjectName
	{
		public const string	Owner = "RegistManager";
	}

	/// <summary>
	/// Keys are written by member name through ToString, not by number, so inserting or reordering
	/// members keeps stored data readable, but renaming a member orphans whatever was saved under
	/// the old name. Numbering starts at 1 for eNone and rises by one per member.
	/// </summary>
	public enum ERegID
	{
		eNone = 1,
		eAccountClass,					// 계정 정보
		eAutoLogin,						// 플랫폼 자동 로그인 체크
		eAutoLoginAccount,				// 플랫폼 계정 정보
		eLoginAccount,					// 로그인 계정 정보

		#region Last PlayStage Class
		eLastPlayNormalStageSlot0_Class,
		eLastPlayNormalStageSlot1_Class,
		eLastPlayNormalStageSlot2_Class,
		eLastPlayNormalStageSlot3_Class,
		eLastPlayNormalStageSlot4_Class,
		eLastPlayNormalStageSlot5_Class,

		eLastPlayEliteStageSlot0_Class,	
		eLastPlayEliteStageSlot1_Class,
		eLastPlayEliteStageSlot2_Class,
		eLastPlayEliteStageSlot3_Class,
		eLastPlayEliteStageSlot4_Class,
		eLastPlayEliteStageSlot5_Class,
		#endregion

		#region
		eLastPlayStageType,
		#endregion

		#region 자동전투
		eAutoPlayClass,				// 자동전투 옵션 정보
		#endregion

		#region 스테이지 바로 이어하기 아이템
		eNormalStageIncreaseItemSlot0_Class,
		eNormalStageIncreaseItemSlot1_Class,
		eNormalStageIncreaseItemSlot2_Class,
		eNormalStageIncreaseItemSlot3_Class,
		eNormalStageIncreaseItemSlot4_Class,
		eNormalStageIncreaseItemSlot5_Class,

		eEliteStageIncreaseItemSlot0_Class,
		eEliteStageIncreaseItemSlot1_Class,
		eEliteStageIncreaseItemSlot2_Class,
		eEliteStageIncreaseItemSlot3_Class,
		eEliteStageIncreaseItemSlot4_Class,
		eEliteStageIncreaseItemSlot5_Class,

		eWeeklyStageIncreaseItemSlot0_Class,
		eWeeklyStageIncreaseItemSlot1_Class,
		eWeeklyStageIncreaseItemSlot2_Class,
		eWeeklyStageIncreaseItemSlot3_Class,
		eWeeklyStageIncreaseItemSlot4_Class,
		eWeeklyStageIncreaseItemSlot5_Class,

		eRiftStageIncreaseItemSlot0_Class,
		eRiftStageIncreaseItemSlot1_Class,
		eRiftStageIncreaseItemSlot2_Class,
		eRiftStageIncreaseItemSlot3_Class,
		eRiftStageIncreaseItemSlot4_Class,
		eRiftStageIncreaseItemSlot5_Class,
		#endregion

		#region 초월던전 마지막 진행 스테이지
		eTranscendentLastPlayStageClass_1,
		eTranscendentLastPlayStageClass_2,
		eTranscendentLastPlayStageClass_3,
		eTranscendentLastPlayStageClass_4,
		eTranscendentLastPlayStageClass_5,
		#endregion

		#region 스토리 컷신 실행 액트번호 정보 저장
		eStoryCutsceneActNumberClass_1,
		eStoryCutsceneActNumberClass_2,
		eStoryCutsceneActNumberClass_3,
		eStoryCutsceneActNumberClass_4,
		eStoryCutsceneActNumberClass_5,
		#endregion

		#region 오늘 하루 그만보기
		eTodayStopShowEventPackage,
		eTodayStopShowLimitedPackage,
		#endregion

		#region Extra Setting
		eSoundState,
		#endregion
		
		#region Transcendence Party Play Data
		eTranscendencePartyPlayData,
		#endregion
		
		#region Main Player Last Life
		eMainPlayerLastLife,
		eMainPlayerLastReviveCount,
		#endregion
		
		#region Occupation War Entered
		eOccupationTeamData,
		#endregion
		
		#region Setting 공지사항 clear date data
		eNotice,
		#endregion

		eGraphicQuality,
		
		eSettingQualityMain,
		eSettingQuality0,
		eSettingQuality1,
		eSettingQuality2,
		eSettingQuality3,

		eLobbyUserCount,
		
		eAccessTermsCheck, // 다시 보지 않기
		
		eTooltipState,
		
		eAutoConsumeClass, // 자동 소모품 정보

		ePVPFirstClearLog,

		eNoticeSettings,
		eCameraOptionInfo,

		eInApppurchaseClassType,
		eInappPurchase,

		#region Auto Connecting Skill
		eNormalStageAutoConnectiongSkillSlot0_Class,
		eNormalStageAutoConnectiongSkillSlot1_Class,
		eNormalStageAutoConnectiongSkillSlot2_Class,
		eNormalStageAutoConnectiongSkillSlot3_Class,
		eNormalStageAutoConnectiongSkillSlot4_Class,
		eNormalStageAutoConnectiongSkillSlot5_Class,

		eEliteStageAutoConnectiongSkillSlot0_Class,
		eEliteStageAutoConnectiongSkillSlot1_Class,
		eEliteStageAutoConnectiongSkillSlot2_Class,
		eEliteStageAutoConnectiongSkillSlot3_Class,
		eEliteStageAutoConnectiongSkillSlot4_Class,
		eEliteStageAutoConnectiongSkillSlot5_Class,

		eWeeklyStageAutoConnectiongSkillSlot0_Class,
		eWeeklyStageAutoConnectiongSkillSlot1_Class,
		eWeeklyStageAutoConnectiongSkillSlot2_Class,
		eWeeklyStageAutoConnectiongSkillSlot3_Class,
		eWeeklyStageAutoConnectiongSkillSlot4_Class,
		eWeeklyStageAutoConnectiongSkillSlot5_Class,

		eRiftStageAutoConnectiongSkillSlot0_Class,
		eRiftStageAutoConnectiongSkillSlot1_Class,
		eRiftStageAutoConnectiongSkillSlot2_Class,
		eRiftStageAutoConnectiongSkillSlot3_Class,
		eRiftStageAutoConnectiongSkillSlot4_Class,
		eRiftStageAutoConnectiongSkillSlot5_Class,

		eTranscendenceStageAutoConnectiongSkillSlot0_Class,
		eTranscendenceStageAutoConnectiongSkillSlot1_Class,
		eTranscendenceStageAutoConnectiongSkillSlot2_Class,
		eTranscendenceStageAutoConnectiongSkillSlot3_Class,
		eTranscendenceStageAutoConnectiongSkillSlot4_Class,
		eTranscendenceStageAutoConnectiongSkillSlot5_Class,

		eGuardianRaidAutoConnectingSkillSlot0__Class,
		eGuardianRaidAutoConnectingSkillSlot1__Class,
		eGuardianRaidAutoConnectingSkillSlot2__Class,
		eGuardianRaidAutoConnectingSkillSlot3__Class,
		eGuardianRaidAutoConnectingSkillSlot4__Class,
		eGuardianRaidAutoConnectingSkillSlot5__Class,
		#endregion

		#region MessageMacro Input
		eInputMacroMessage1,
		eInputMacroMessage2,
		eInputMacroMessage3,
		eInputMacroMessage4,
		eInputMacroMessage5,
		#endregion
		
		#region 랭킹 보상 기록 확인
		ePvPRankUserNotice,
		eTranscendenceRankUserNotice,
		#endregion
		
		#region 초월전 연전 설정
		eTranscendenceContinueBattleSetting,
		#endregion

		eLastLoginServer,
		eEliteStageAutoSkillFighter_Class,
		eEliteStageAutoSkillLancer_Class,
		eEliteStageAutoSkillSorceress_Class,
		eEliteStageAutoSkillWarrior_Class,
		eEliteStageIncreaseItemFighter_Class,
		eEliteStageIncreaseItemLancer_Class,
		eEliteStageIncreaseItemSorceress_Class,
		eEliteStageIncreaseItemWarrior_Class,
		eGuardianRaidStAutoSkillFighter_Class,
		eGuardianRaidStAutoSkillLancer_Class,
		eGuardianRaidStAutoSkillSorceress_Class,
		eGuardianRaidStAutoSkillWarrior_Class,
		eNormalStageAutoSkillFighter_Class,
		eNormalStageAutoSkillLancer_Class,
		eNormalStageAutoSkillSorceress_Class,
		eNormalStageAutoSkillWarrior_Class,
		eNormalStageIncreaseItemFighter_Class,
		eNormalStageIncreaseItemLancer_Class,
		eNormalStageIncreaseItemSorceress_Class,
		eNormalStageIncreaseItemWarrior_Class,
		eRiftStAutoSkillFighter_Class,
		eRiftStAutoSkillLancer_Class,
		eRiftStAutoSkillSorceress_Class,
		eRiftStAutoSkillWarrior_Class,
		eRiftStageIncreaseItemFighter_Class,
		eRiftStageIncreaseItemLancer_Class,
		eRiftStageIncreaseItemSorceress_Class,
		eRiftStageIncreaseItemWarrior_Class,
		eTranscendenceStAutoSkillFighter_Class,
		eTranscendenceStAutoSkillLancer_Class,
		eTranscendenceStAutoSkillSorceress_Class,
		eTranscendenceStAutoSkillWarrior_Class,
		eWeeklyStAutoSkillFighter_Class,
		eWeeklyStAutoSkillLancer_Class,
		eWeeklyStAutoSkillSorceress_Class,
		eWeeklyStAutoSkillWarrior_Class,
		eWeeklyStageIncreaseItemFighter_Class,
		eWeeklyStageIncreaseItemLancer_Class,
		eWeeklyStageIncreaseItemSorceress_Class,
		eWeeklyStageIncreaseItemWarrior_Class,
	}

	/// <summary>
	/// Public, so Unity serializes it and it can be set from outside, for example in the Inspector;
	/// Update polls it every frame.
	/// </summary>
	public bool m_checkDeleteAll;

	public static EodRegistManager Get
	{
		get
		{
			return EodGameManager.Get.RegistManager;
		}
	}

	void Awake()
	{
	}

	public void Update()
	{
		if(m_checkDeleteAll)
		{
			// Cleared before the wipe so that one request deletes once, instead of wiping again on
			// every following frame.
			m_checkDeleteAll = false;

			DeleteAllReg();
		}
	}

	// int 타입 값 저장
	public void SaveReg_Value(ERegID eID, int value)
	{
		// 데이터 키 - 밸류
		string strValue = value.ToString();
		
		// 레지스트리 기록할 키
		string strKey = eID.ToString();

		// All four scalar overloads store plain text under the bare enum name, and the type is not
		// recorded. A value must be read back with the LoadReg_ method of the type it was saved
		// as, or parsing can throw; for example, 2.5 saved as a float and read by LoadReg_Int
		// fails in int.Parse.
		PlayerPrefs.SetString(strKey, strValue);
	}

	// float 타입 값 저장
	public void SaveReg_Value(ERegID eID, float value)
	{
		// 데이터 키 - 밸류
		string strValue = value.ToString();
		
		// 레지스트리 기록할 키
		string strKey = eID.ToString();
		
		PlayerPrefs.SetString(strKey, strValue);
	}

	// string 타입 값 저장
	public void SaveReg_Value(ERegID eID, string value)
	{
		// 데이터 키 - 밸류
		string strValue = value;

		// 레지스트리 기록할 키
		string strKey = eID.ToString();

		// An empty string cannot be told apart from a key that was never saved, because
		// LoadReg_String returns empty for both.
		PlayerPrefs.SetString(strKey, strValue);
	}

	// bool 타입 값 저장
	public void SaveReg_Value(ERegID eID, bool value)
	{
		// 데이터 키 - 밸류
		string strValue = value.ToString();

		// 레지스트리 기록할 키
		string strKey = eID.ToString();

		// bool.ToString writes "True" or "False", which is the text bool.Parse in LoadReg_Bool
		// reads back.
		PlayerPrefs.SetString(strKey, strValue);
	}

	// Class 값 저장
	public void SaveReg_Class(ERegID eID, object value, eClass characterClassType = eClass.None)
	{
		// 데이터 키 - 밸류
		string strValue = string.Empty;
		string strDelimiter = ";"; // 구분자

		// GetType().ToString() gives the runtime type's full name, including its namespace, so the
		// key depends on the concrete type passed, and renaming or moving that type orphans its
		// saved records.
		string strClassName = value.GetType().ToString();
		// The suffix is left out only when the class value casts to -1. Any other value appends
		// "_" and its name, so one record type can be stored once per character class, each under
		// its own key.
		string strCharacterClassType = (int)characterClassType == -1 ? string.Empty : "_" + characterClassType.ToString();

		// 레지스트리 기록할 키
		string strKey = eID.ToString() + "_" + strClassName + strCharacterClassType;

		int nIndex = 0;
		int nLength = 0;

		// GetFields() with no arguments returns the public fields. Saving and loading both depend
		// on it giving the same fields in the same order, so that each stored part lines up with
		// its field.
		var aryFileds = value.GetType().GetFields();
		
		nLength = aryFileds.Length;
		// A type with no public fields writes nothing, so no key is created and a later
		// LoadReg_Class finds no record.
		if(nLength == 0)
		{
			return;
		}

		foreach(var field in aryFileds)
		{
			// The last field gets no trailing ';', so n fields produce exactly n parts when
			// LoadReg_Class splits on ';'.
			if((nIndex + 1) == nLength)
			{
				strDelimiter = string.Empty;
			}
			// Dispatch is on the field type's full name. Only int arrays need special handling
			// when writing, but every type written here needs a matching case in LoadReg_Class to
			// load again.
			switch(field.FieldType.ToString())
			{
				case "System.Int32[]" :
					{
						int[] aryInt = (int[])field.GetValue(value);
						// A null array writes an empty part, which loads back as an empty array
						// rather than null: "" splits into one empty piece, and LoadReg_Class
						// drops it.
						if(aryInt != null)
						{
							for(int i = 0; i < aryInt.Length; ++ i)
							{
								strValue += aryInt[i];
								// Every element, the last one included, is followed by a comma,
								// because the check always passes inside the loop; {0,4} is
								// written as "0,4,".
								if(i < aryInt.Length)
								{
									strValue += ",";
								}
							}
						}

						// The field delimiter comes after the array's own commas, so an int array
						// in a middle field is stored as "0,4,;".
						strValue += strDelimiter;
						nIndex++;

					}
					break;
				default :
					{
						// Fields not handled above are written with ToString(). A null field is
						// written as an empty string.
						strValue += (field.GetValue(value) ?? string.Empty).ToString() + strDelimiter;
						nIndex++;
					}
					break;
			}
		}

		// A string field containing ';' would split into extra parts on load; the part count then
		// no longer matches the field count, and LoadReg_Class returns false.
		PlayerPrefs.SetString(strKey, strValue);
	}

	// int 타입 값 로드
	public int LoadReg_Int(ERegID eID)
	{
		// GetString returns an empty string for a missing key, so this returns 0 without parsing.
		// Text that is not an integer makes int.Parse throw a FormatException.
		int nValue = 0;
		string strValue = string.Empty;

		strValue = PlayerPrefs.GetString(eID.ToString());
		if(strValue == string.Empty)
		{
			return nValue;
		}

		nValue = int.Parse(strValue);

		return nValue;
	}

	// float 타입 값 로드
	public float LoadReg_Float(ERegID eID)
	{
		// Returns 0 for a missing or empty key; otherwise float.Parse must accept the stored text
		// or it throws.
		float fValue = 0f;
		string strValue = string.Empty;
		
		strValue = PlayerPrefs.GetString(eID.ToString());
		if(strValue == string.Empty)
		{
			return fValue;
		}
		
		fValue = float.Parse(strValue);
		
		return fValue;
	}

	// string 타입 값 로드
	public string LoadReg_String(ERegID eID)
	{
		// A missing key and a saved empty string both come back as an empty string, never null.
		string str = string.Empty;
		string strValue = string.Empty;

		strValue = PlayerPrefs.GetString(eID.ToString());
		if(strValue == string.Empty)
		{
			return str;
		}

		str = strValue;

		return str;
	}

	/// <summary>
	/// Returns false for a missing key; bool.Parse accepts "True" or "False" in any letter case and
	/// throws on any other text.
	/// </summary>
	public bool LoadReg_Bool(ERegID eID)
	{
		bool bValue = false;
		string strValue = string.Empty;

		strValue = PlayerPrefs.GetString(eID.ToString());
		if(strValue == string.Empty)
		{
			return bValue;
		}

		bValue = bool.Parse(strValue);

		return bValue;
	}

	// Class 값 로드
	public bool LoadReg_Class(ERegID eID, object classObject, eClass characterClassType = eClass.None)
	{
		string strValue = string.Empty;

		// The key is built the same way as in SaveReg_Class, so the instance must be of the same
		// concrete type, and the same class value must be passed as when the record was saved.
		string strClassName = classObject.GetType().ToString();
		string strCharacterClassType = (int)characterClassType == -1 ? string.Empty : "_" + characterClassType.ToString();
		
		// 레지스트리 기록할 키
		string strKey = eID.ToString() + "_" + strClassName + strCharacterClassType;

		int nIndex = 0;
		
		strValue = PlayerPrefs.GetString(strKey);
		if(strValue == string.Empty)
		{
			return false;
		}

		string[] aryValue = strValue.Split(';');
		if(aryValue.Length < 1)
		{
			return false;
		}

		var aryFileds = classObject.GetType().GetFields();
		// A mismatch between stored parts and public fields, for example after a field was added
		// to the type, returns false before any field is changed.
		if(aryFileds.Length != aryValue.Length)
		{
			return false;
		}

		foreach(var field in aryFileds)
		{
			object objectValue;

			// Fields are filled in GetFields order, and nIndex picks the matching part. Only int,
			// float, string, bool and int array fields can be read.
			switch(field.FieldType.ToString())
			{
				case "System.Int32" :
					{
						// int.Parse, float.Parse and bool.Parse throw on malformed parts instead
						// of returning false.
						objectValue = int.Parse(aryValue[nIndex]);
					}
					break;
				case "System.Single" :
					{
						objectValue = float.Parse(aryValue[nIndex]);
					}
					break;
				case "System.String" :
					{
						objectValue = aryValue[nIndex];
					}
					break;
				case "System.Boolean" :
					{
						objectValue = bool.Parse(aryValue[nIndex]);
					}
					break;
				case "System.Int32[]" :
					{
						string[] aryString = aryValue[nIndex].Split(',');
						int[] aryInt = new int[aryString.Length];

						for(int i = 0; i < aryString.Length; ++ i)
						{
							// A piece that does not parse becomes 0 through TryParse, without
							// failing the load.
							int.TryParse(aryString[i], out aryInt[i]);
						}

						List<int> builder = aryInt.ToList();
						// Only the empty piece after the trailing comma is removed, so zero entries
						// are kept. For example, "0,4," loads as {0,4}.
						if(aryString[aryString.Length - 1] == string.Empty)
						{
							builder.RemoveAt(builder.Count - 1);
						}
						aryInt = builder.ToArray();

						objectValue = aryInt;
						break;
					}
				default :
					{
						// An unsupported field type returns false, but the fields before it have
						// already been assigned, so the instance can be left partly updated.
						return false;
					}
			}

			field.SetValue(classObject, objectValue);
			
			nIndex ++;
		}
		
		// True means every public field was assigned from the stored record.
		return true;
	}

	// 기록 삭제
	public void DeleteReg(ERegID eID)
	{
		// Removes only keys written by the scalar SaveReg_Value overloads; records from
		// SaveReg_Class live under longer keys and need DeleteReg_Class.
		PlayerPrefs.DeleteKey(eID.ToString());
	}

	// class 기록 삭제
	public void DeleteReg_Class(ERegID eID, object classObject, eClass characterClassType = eClass.None)
	{
		string strClassName = classObject.GetType().ToString();
		string strCharacterClassType = (int)characterClassType == -1 ? string.Empty : "_" + characterClassType.ToString();

		// 레지스트리 기록할 키
		string strKey = eID.ToString() + "_" + strClassName + strCharacterClassType;

		// The same concrete type and class value used when saving must be passed, or the key
		// differs and nothing is removed.
		PlayerPrefs.DeleteKey(strKey);
	}

	public void DeleteAllReg()
	{
		// Removes every PlayerPrefs key the application has, not only the keys built from ERegID.
		PlayerPrefs.DeleteAll();
	}
}
