using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\SkillLevelUseDataLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class SkillLevelUseDataLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<SkillLevelUseData> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public SkillLevelUseDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		
		/// <summary>
		/// 텍스트 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='text'>텍스트</param>
		protected override void Parse(string text)
		{
			// Null or empty text returns without invoking the callback.
			if (string.IsNullOrEmpty(text))
				return;
			
			// Capacity is the row count, though rows merge into one group for each
			// generalTypeCode.
			string[] rows = text.Trim().Split('\n');
			List<SkillLevelUseData> container = new List<SkillLevelUseData>(rows.Length);
			foreach (var row in rows)
			{
				this.ParseRow(container, row.Trim());
			}
			
			if (postCallback != null)
				postCallback(container);
		}
		/// <summary>
		/// 줄 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		/// <param name='text'>텍스트</param>
		private void ParseRow(List<SkillLevelUseData> container, string text)
		{
			// Blank rows are skipped.
			if (string.IsNullOrEmpty(text))
				return;
			
			string[] cols = text.Split(';');
			
			int col = 0;
			// generalTypeCode is the grouping key; every other column goes into a level entry.
			int generalTypeCode = this.ParseInt(cols[col++]);
			int skillLevel = this.ParseInt(cols[col++]);
			float skillCoolTimeMin = this.ParseSingle(cols[col++]);
			float skillCoolTime = this.ParseSingle(cols[col++]);
			float useStamina = this.ParseSingle(cols[col++]);
			
			// This is a linear search for each row, so loading is quadratic in the number of
			// distinct codes.
			var group = container.FirstOrDefault((target) =>
			{
				var result = target.generalTypeCode == generalTypeCode ? true : false;
				return result ? true : false;
			}
			);
			if (group == null)
			{
				group = new SkillLevelUseData();
				group.generalTypeCode = generalTypeCode;
				container.Add(group);
			}
			
			// The list is created lazily, so every group has a non-null levelDataList.
			if (group.levelDataList == null)
				group.levelDataList = new List<SkillLevelUseData.LevelData>();
			// Only fully identical rows are merged; two rows for the same skillLevel with
			// different values both remain, and levels are not sorted.
			var groupData = group.levelDataList.FirstOrDefault((target) =>
			{
				var sameSkillLevel = target.skillLevel == skillLevel ? true : false;
				var sameCoolTimeMin = target.skillCoolTimeMin == skillCoolTimeMin ? true : false;
				var sameCoolTime = target.skillCoolTime == skillCoolTime ? true : false;
				var sameUseStamina = target.useStamina == useStamina ? true : false;
				return sameSkillLevel && sameCoolTimeMin && sameCoolTime && sameUseStamina ? true : false;
			}
			);
			// Entries keep file order, so any lookup by level must not assume that the list
			// position equals level.
			if (groupData == null)
			{
				groupData = new SkillLevelUseData.LevelData();
				groupData.skillLevel = skillLevel;
				groupData.skillCoolTimeMin = skillCoolTimeMin;
				groupData.skillCoolTime = skillCoolTime;
				groupData.useStamina = useStamina;
				group.levelDataList.Add(groupData);
			}
		}
	}
}
