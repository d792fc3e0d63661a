/*
 * Parses semicolon-separated skill event text into SkillEvent groups, one per skill code, each
 * holding a list of event units. Parse splits the text into trimmed lines and hands each to
 * ParseRow, which reads nine columns by position, finds or creates the group for that skill code
 * and adds the unit unless an identical one is already there. The finished list goes to the
 * constructor's callback once per non-empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\SkillEventLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class SkillEventLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<SkillEvent> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public SkillEventLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		
		/// <summary>
		/// 텍스트 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='text'>텍스트</param>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			
			string[] rows = text.Trim().Split('\n');
			// Row count is only an upper bound for the capacity, since rows sharing a skill code
			// collapse into one group.
			List<SkillEvent> container = new List<SkillEvent>(rows.Length);
			foreach (var row in rows)
			{
				this.ParseRow(container, row.Trim());
			}
			
			// A null or empty input returns early, so the callback is not invoked at all;
			// whitespace-only text trims to one empty row and yields an empty list.
			if (postCallback != null)
				postCallback(container);
		}
		/// <summary>
		/// 줄 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		/// <param name='text'>텍스트</param>
		private void ParseRow(List<SkillEvent> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			
			// Fields are read by position, so a row with fewer than nine fields throws
			// IndexOutOfRangeException, and extra fields are ignored.
			string[] cols = text.Split(';');
			
			int col = 0;
			int skillCode = this.ParseInt(cols[col++]);
			int index = this.ParseInt(cols[col++]);
			TableEnum.eSkillEventType eventType = (TableEnum.eSkillEventType)(object)this.ParseEnum(cols[col++], typeof(TableEnum.eSkillEventType));
			float skillEventStartTime = this.ParseSingle(cols[col++]);
			float duration = this.ParseSingle(cols[col++]);
			string param1 = this.ParseString(cols[col++]);
			string param2 = this.ParseString(cols[col++]);
			string param3 = this.ParseString(cols[col++]);
			string socket = this.ParseString(cols[col++]);
			
			// Groups keep the order in which each skill code first appears: rows for codes 10, 20,
			// 10 give groups [10, 20], with the third row's unit added to group 10.
			var group = container.FirstOrDefault((target) =>
			{
				var result = target.skillCode == skillCode ? true : false;
				return result ? true : false;
			}
			);
			if (group == null)
			{
				group = new SkillEvent();
				group.skillCode = skillCode;
				container.Add(group);
			}
			
			if (group.unitList == null)
				group.unitList = new List<SkillEvent.Unit>();
			// A unit is a duplicate only when all eight fields match, floats compared exactly, so
			// a repeated row adds nothing but rows differing only in duration stay separate.
			var groupData = group.unitList.FirstOrDefault((target) =>
			{
				var sameIndex = target.index == index ? true : false;
				var sameEventType = target.eventType == eventType ? true : false;
				var sameStartTime = target.skillEventStartTime == skillEventStartTime ? true : false;
				var sameDuration = target.duration == duration ? true : false;
				var sameParam1 = target.param1 == param1 ? true : false;
				var sameParam2 = target.param2 == param2 ? true : false;
				var sameParam3 = target.param3 == param3 ? true : false;
				var sameSocket = target.socket == socket ? true : false;
				return sameIndex && sameEventType && sameStartTime && sameDuration && sameParam1 && sameParam2 && sameParam3 && sameSocket ? true : false;
			}
			);
			if (groupData == null)
			{
				groupData = new SkillEvent.Unit();
				groupData.index = index;
				groupData.eventType = eventType;
				groupData.skillEventStartTime = skillEventStartTime;
				groupData.duration = duration;
				groupData.param1 = param1;
				groupData.param2 = param2;
				groupData.param3 = param3;
				groupData.socket = socket;
				group.unitList.Add(groupData);
			}
		}
	}
}
