/*
 * Holds one skill event record: a packed skill code and a list of event units. Each unit pairs its
 * int index and float start time and duration with DataPacking companions, which its getters check
 * through DataPacking.IsHacking before returning. Each unit also keeps an event type enum, three
 * string parameters and a socket string as plain fields. The list itself is not packed, so reading
 * unitList runs no check on the list or on the units inside it.
 */
using UnityEngine;
using System.Collections.Generic;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// SkillEventTableData
    /// </summary>
    [System.Serializable]
	public sealed class SkillEvent
	{
		/// <summary>
		/// Nine is one more than the eight public properties of Unit. It must be edited by hand
		/// when properties change.
		/// </summary>
		public const int MemberCount = 9;

		/// <summary>
		/// 编号
		/// </summary>
		private int     skillCode_Original;
		private int     skillCode_Packing;

		/// <summary>
		/// 编号
		/// </summary>		
		public  int     skillCode
		{
			// Reads check the skillCode pair first, then return the stored code. The setter stores
			// the code, then packs it.
			get { if( DataPacking.IsHacking( skillCode_Original, skillCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillCode_Original ;}
			set { skillCode_Original = value ; skillCode_Packing = DataPacking.Packing( skillCode_Original );}
		}

		/// <summary>
		/// 技能事件列表
		/// </summary>
		private List<Unit>  unitList_Original;

		/// <summary>
		/// 技能事件列表
		/// </summary>
		public  List<Unit>  unitList
		{
			get
			{
				// The list is returned by reference, so callers that add or remove units change
				// this record's list. The list is null until set.
				return unitList_Original;
			}
			
			set
            {
                // Keeps the caller's list object itself, not a copy. Null is accepted.
                unitList_Original = value;

            }
		}

		/// <summary>
		/// 技能事件
		/// </summary>
		[System.Serializable]
		public sealed class Unit
		{
			/// <summary>
			/// index
			/// </summary>
			private int     index_Original;
			/// <summary>
			/// Companion of index_Original inside each Unit. Every unit carries its own pairs, so a
			/// check on one unit says nothing about the others.
			/// </summary>
			private int     index_Packing;
			/// <summary>
			/// index
			/// </summary>		
			public  int     index
			{
				get { if( DataPacking.IsHacking( index_Original, index_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return index_Original ;}
				set { index_Original = value ; index_Packing = DataPacking.Packing( index_Original );}
			}

			/// <summary>
			/// eventType
			/// </summary>
			private TableEnum.eSkillEventType  eventType_Original;
			/// <summary>
			/// eventType
			/// </summary>		
			public  TableEnum.eSkillEventType  eventType
			{
				get
				{
					// Returned as stored with no companion. The enum's default value applies until
					// set.
					return eventType_Original;
				}
				
				set
                {
                    eventType_Original = value;

                }
			}

			/// <summary>
			/// 技能事件开始时间
			/// </summary>
			private float   skillEventStartTime_Original;
			private float   skillEventStartTime_Packing;

			/// <summary>
			/// 技能事件开始时间
			/// </summary>		
			public  float   skillEventStartTime
			{
				// Store, then pack, as in the outer class. Setting 0.5f keeps 0.5f and
				// Packing(0.5f).
				get { if( DataPacking.IsHacking( skillEventStartTime_Original, skillEventStartTime_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return skillEventStartTime_Original ;}
				set { skillEventStartTime_Original = value ; skillEventStartTime_Packing = DataPacking.Packing( skillEventStartTime_Original );}
			}

			/// <summary>
			/// duration
			/// </summary>
			private float   duration_Original;
			private float   duration_Packing;

			/// <summary>
			/// duration
			/// </summary>		
			public  float   duration
			{
				// The duration is stored without validation, and nothing here relates it to
				// skillEventStartTime.
				get { if( DataPacking.IsHacking( duration_Original, duration_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return duration_Original ;}
				set { duration_Original = value ; duration_Packing = DataPacking.Packing( duration_Original );}
			}

			/// <summary>
			/// param1
			/// </summary>
			private string  param1_Original;

			/// <summary>
			/// param1
			/// </summary>		
			public  string  param1
			{
				get
				{
					// The parameters are unparsed strings. This class neither converts nor
					// validates them, and each is null until set.
					return param1_Original;
				}
				
				set
                {
                    param1_Original = value;

                }
			}

			/// <summary>
			/// param2
			/// </summary>
			private string  param2_Original;

			/// <summary>
			/// param2
			/// </summary>		
			public  string  param2
			{
				get
				{
					return param2_Original;
				}
				
				set
                {
                    param2_Original = value;

                }
			}

			/// <summary>
			/// param3
			/// </summary>
			private string  param3_Original;

			/// <summary>
			/// param3
			/// </summary>		
			public  string  param3
			{
				get
				{
					return param3_Original;
				}
				
				set
                {
                    param3_Original = value;

                }
			}

			/// <summary>
			/// socket
			/// </summary>
			private string  socket_Original;

			/// <summary>
			/// socket
			/// </summary>		
			public  string  socket
			{
				get
				{
					// A plain string that is returned as stored, null until set.
					return socket_Original;
				}
				
				set
                {
                    socket_Original = value;

                }
			}

		}

	}
}
