/*
 * Holds one skill record: int codes for the skill, its group, its name and description texts, a
 * character code, an icon, an open level and a sort index, plus floats for action time, sub-skill
 * start time, range and combo reset delay. Every int and float is a value/companion pair. The
 * setter stores the value and then its DataPacking.Packing result, and the getter runs
 * DataPacking.IsHacking on the pair, calling HackingQuitApplication on true, before returning. The
 * open state, the two enums, the action name, the combo and facing flags and the camera trigger
 * are plain fields without that check.
 */
using UnityEngine;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// SkillTableData
    /// </summary>
    [System.Serializable]
	public sealed class Skill
	{
		/// <summary>
		/// Equals the nineteen public properties declared below. It must be edited by hand when
		/// that list changes.
		/// </summary>
		public const int MemberCount = 19;

		/// <summary>
		/// 编号
		/// </summary>
		private int     generalTypeCode_Original;
		/// <summary>
		/// Companion of generalTypeCode_Original, written only by the setter. A new instance starts
		/// with both fields at 0.
		/// </summary>
		private int     generalTypeCode_Packing;

		/// <summary>
		/// 编号
		/// </summary>		
		public  int     generalTypeCode
		{
			// Every read calls IsHacking on this pair. The stored value is returned after any
			// HackingQuitApplication call.
			get { if( DataPacking.IsHacking( generalTypeCode_Original, generalTypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return generalTypeCode_Original ;}
			// Packing is computed from the field after it is stored, so the pair always comes from
			// the same value when set through here.
			set { generalTypeCode_Original = value ; generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );}
		}

		/// <summary>
		/// 技能组编号 （编号+级别构造）
		/// </summary>
		private int     skillGroupCode_Original;
		private int     skillGroupCode_Packing;

		/// <summary>
		/// 技能组编号 （编号+级别构造）
		/// </summary>		
		public  int     skillGroupCode
		{
			get { if( DataPacking.IsHacking( skillGroupCode_Original, skillGroupCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillGroupCode_Original ;}
			// The note says the group code is built from a number and a level, but this setter
			// composes nothing. It stores and packs whatever int it is given.
			set { skillGroupCode_Original = value ; skillGroupCode_Packing = DataPacking.Packing( skillGroupCode_Original );}
		}

		/// <summary>
		/// 技能名称文字编号
		/// </summary>
		private int     skillNameTextCode_Original;
		private int     skillNameTextCode_Packing;

		/// <summary>
		/// 技能名称文字编号
		/// </summary>		
		public  int     skillNameTextCode
		{
			get { if( DataPacking.IsHacking( skillNameTextCode_Original, skillNameTextCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillNameTextCode_Original ;}
			set { skillNameTextCode_Original = value ; skillNameTextCode_Packing = DataPacking.Packing( skillNameTextCode_Original );}
		}

		/// <summary>
		/// 技能说明文字编号
		/// </summary>
		private int     skillDescTextCode_Original;
		private int     skillDescTextCode_Packing;

		/// <summary>
		/// 技能说明文字编号
		/// </summary>		
		public  int     skillDescTextCode
		{
			get { if( DataPacking.IsHacking( skillDescTextCode_Original, skillDescTextCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillDescTextCode_Original ;}
			set { skillDescTextCode_Original = value ; skillDescTextCode_Packing = DataPacking.Packing( skillDescTextCode_Original );}
		}

		/// <summary>
		/// 职业编号（0 全体 ? 玩家职业 ? 敌人职业）
		/// </summary>
		private int     characterCode_Original;
		private int     characterCode_Packing;

		/// <summary>
		/// 职业编号（0 全体 ? 玩家职业 ? 敌人职业）
		/// </summary>		
		public  int     characterCode
		{
			get { if( DataPacking.IsHacking( characterCode_Original, characterCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return characterCode_Original ;}
			// Per the note, 0 stands for all characters. The setter accepts any int without
			// checking ranges.
			set { characterCode_Original = value ; characterCode_Packing = DataPacking.Packing( characterCode_Original );}
		}

		/// <summary>
		/// 技能按钮的图片编号
		/// </summary>
		private int     iconImageCode_Original;
		private int     iconImageCode_Packing;

		/// <summary>
		/// 技能按钮的图片编号
		/// </summary>		
		public  int     iconImageCode
		{
			get { if( DataPacking.IsHacking( iconImageCode_Original, iconImageCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return iconImageCode_Original ;}
			set { iconImageCode_Original = value ; iconImageCode_Packing = DataPacking.Packing( iconImageCode_Original );}
		}

		/// <summary>
		/// 开放状态 （true 开放/false 锁定)
		/// </summary>
		private bool    openState_Original;

		/// <summary>
		/// 开放状态 （true 开放/false 锁定)
		/// </summary>		
		public  bool    openState
		{
			get
			{
				// The open state is a plain bool with no companion. It is read without a check and
				// is false until set.
				return openState_Original;
			}
			
			set
            {
                openState_Original = value;

            }
		}

		/// <summary>
		/// 开放角色等级
		/// </summary>
		private int     openLevel_Original;
		private int     openLevel_Packing;

		/// <summary>
		/// 开放角色等级
		/// </summary>		
		public  int     openLevel
		{
			get { if( DataPacking.IsHacking( openLevel_Original, openLevel_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return openLevel_Original ;}
			// Kept separately from openState. Nothing here keeps the level and the state
			// consistent with each other.
			set { openLevel_Original = value ; openLevel_Packing = DataPacking.Packing( openLevel_Original );}
		}

		/// <summary>
		/// 排序
		/// </summary>
		private int     index_Original;
		private int     index_Packing;
		/// <summary>
		/// 排序
		/// </summary>		
		public  int     index
		{
			get { if( DataPacking.IsHacking( index_Original, index_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return index_Original ;}
			// The sort position is stored as given. Duplicates and negatives are not rejected
			// here.
			set { index_Original = value ; index_Packing = DataPacking.Packing( index_Original );}
		}

		/// <summary>
		/// 技能归属
		/// </summary>
		private eSkillAffiliation  skillAffiliation_Original;

		/// <summary>
		/// 技能归属
		/// </summary>		
		public  eSkillAffiliation  skillAffiliation
		{
			get
			{
				// The enum is returned as stored. No packing applies to enum members.
				return skillAffiliation_Original;
			}
			
			set
            {
                skillAffiliation_Original = value;

            }
		}

		/// <summary>
		/// 技能类型
		/// </summary>
		private TableEnum.eSkillType  skillType_Original;

		/// <summary>
		/// 技能类型
		/// </summary>		
		public  TableEnum.eSkillType  skillType
		{
			get
			{
				// TableEnum.eSkillType is a different enum from eSkillAffiliation above. Neither
				// is checked on read.
				return skillType_Original;
			}
			
			set
            {
                skillType_Original = value;

            }
		}

		/// <summary>
		/// 动作名称
		/// </summary>
		private string  actionName_Original;

		/// <summary>
		/// 动作名称
		/// </summary>		
		public  string  actionName
		{
			get
			{
				// The animation name is a plain string that is null until set and returned without
				// a check.
				return actionName_Original;
			}
			
			set
            {
                actionName_Original = value;

            }
		}

		/// <summary>
		/// 技能动作时间
		/// </summary>
		private float   skillActionTime_Original;
		private float   skillActionTime_Packing;

		/// <summary>
		/// 技能动作时间
		/// </summary>		
		public  float   skillActionTime
		{
			// These float pairs use the float forms of Packing and IsHacking. For example, setting
			// 1.2f stores 1.2f and Packing(1.2f).
			get { if( DataPacking.IsHacking( skillActionTime_Original, skillActionTime_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillActionTime_Original ;}
			set { skillActionTime_Original = value ; skillActionTime_Packing = DataPacking.Packing( skillActionTime_Original );}
		}

		/// <summary>
		/// 子技能开始时间
		/// </summary>
		private float   subSkillStartTime_Original;
		private float   subSkillStartTime_Packing;

		/// <summary>
		/// 子技能开始时间
		/// </summary>		
		public  float   subSkillStartTime
		{
			// This class does not relate the start time to skillActionTime. Either value can be
			// larger than the other.
			get { if( DataPacking.IsHacking( subSkillStartTime_Original, subSkillStartTime_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return subSkillStartTime_Original ;}
			set { subSkillStartTime_Original = value ; subSkillStartTime_Packing = DataPacking.Packing( subSkillStartTime_Original );}
		}

		/// <summary>
		/// 范围
		/// </summary>
		private float   range_Original;
		private float   range_Packing;
		/// <summary>
		/// 范围
		/// </summary>		
		public  float   range
		{
			get { if( DataPacking.IsHacking( range_Original, range_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return range_Original ;}
			// The range is stored unchanged. No clamp or sign check is applied.
			set { range_Original = value ; range_Packing = DataPacking.Packing( range_Original );}
		}

		/// <summary>
		/// 是否为连击
		/// </summary>
		private bool    isCombo_Original;

		/// <summary>
		/// 是否为连击
		/// </summary>		
		public  bool    isCombo
		{
			get
			{
				// A plain bool with no companion. It is false until set.
				return isCombo_Original;
			}
			
			set
            {
                isCombo_Original = value;

            }
		}

		/// <summary>
		/// 连击重置延迟
		/// </summary>
		private float   comboResetDelay_Original;
		private float   comboResetDelay_Packing;

		/// <summary>
		/// 连击重置延迟
		/// </summary>		
		public  float   comboResetDelay
		{
			get { if( DataPacking.IsHacking( comboResetDelay_Original, comboResetDelay_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return comboResetDelay_Original ;}
			// Stored and packed regardless of isCombo. The delay keeps its value even when isCombo
			// is false.
			set { comboResetDelay_Original = value ; comboResetDelay_Packing = DataPacking.Packing( comboResetDelay_Original );}
		}

		/// <summary>
		/// 是否朝向近敌
		/// </summary>
		private bool    rotateToNearEnemy_Original;

		/// <summary>
		/// 是否朝向近敌
		/// </summary>		
		public  bool    rotateToNearEnemy
		{
			get
			{
				// Read directly without a check. It is false until set.
				return rotateToNearEnemy_Original;
			}
			
			set
            {
                rotateToNearEnemy_Original = value;

            }
		}

		/// <summary>
		/// 相机触发器
		/// </summary>
		private string  cameraTrigger_Original;

		/// <summary>
		/// 相机触发器
		/// </summary>		
		public  string  cameraTrigger
		{
			get
			{
				// Returned as stored, so null when never set.
				return cameraTrigger_Original;
			}
			
			set
            {
                cameraTrigger_Original = value;

            }
		}

	}
}
